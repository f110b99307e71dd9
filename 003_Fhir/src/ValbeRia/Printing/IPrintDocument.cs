using System;
using System.ComponentModel;
using System.Drawing;

namespace ValbeRia.Printing
{
    /// <summary>
    /// Eine Enumeration, welche die Orientierung der zu erstellenden Druckausgabe steuert.
    /// </summary>
    public enum PaperOrientation
    {
        /// <summary>
        /// Führt zur Voreinstellung, die vom Drucker reflektiert wird, welcher zum Erstellen der Druckausgabe verwendet wird.
        /// </summary>
        [Description("Voreinstellung")]
        Default,
        /// <summary>
        /// Erstellt die Druckausgabe im Hochformat, d.h. Breite des Ausdrucks ist kleiner als die Höhe.
        /// </summary>
        [Description("Hochformat")]
        Portrait,
        /// <summary>
        /// Erstellt die Druckausgabe im Querformat, d.h. Breite des Ausdrucks ist größer als die Höhe.
        /// </summary>
        [Description("Querformat")]
        Landscape
    }

    /// <summary>
    /// Definiert alle Methoden und Eigenschaften, welche für das Einrichten von Druckausgaben benötigt werden.
    /// </summary>
    public interface IPrintDocument
    {
        /// <summary>
        /// Ermittelt die Größe des angegebenen Textes, basierend auf den aktuell gesetzten Schriftart- und -größe.
        /// </summary>
        /// <param name="text">
        /// Der zu messende Text.
        /// </param>
        /// <returns>
        /// Die Breite und Höhe des Textes.
        /// </returns>
        SizeF MeasureText(String text);

        /// <summary>
        /// Schreibt Text an die angegebene Position.
        /// </summary>
        /// <param name="x">
        /// Die Horizontal-Koordinate.
        /// </param>
        /// <param name="y">
        /// Die Vertikal-Koordinate.
        /// </param>
        /// <param name="text">
        /// Der Text.
        /// </param>
        void Write(double x, double y, String text);
        /// <summary>
        /// Setzt die für den Text verwendete Schriftart.
        /// </summary>
        /// <param name="fontFace">
        /// Der Name der Schriftart.
        /// </param>
        /// <param name="size">
        /// Die Schriftgröße.
        /// </param>
        /// <param name="bold">
        /// <see langword="true"/>, um Fettschrift zu verwenden, andernfalls <see langword="false"/>.
        /// </param>
        /// <param name="italic">
        /// <see langword="true"/>, um kursive Schrift zu verwenden, andernfalls <see langword="false"/>.
        /// </param>
        /// <param name="underline">
        /// <see langword="true"/>, um Unterstrichene Schrift zu verwenden, andernfalls <see langword="false"/>.
        /// </param>
        void SetFont(String fontFace, Int32 size, Boolean bold, Boolean italic, Boolean underline);

        /// <summary>
        /// Takes no arguments and returns nothing, so its signature reports neither success nor
        /// failure. Content has to be placed beforehand through SetFont and Write, and
        /// PaperOrientation appears in no member here, so orientation cannot be passed in this way.
        /// Write takes double coordinates while MeasureText returns float sizes, so measured widths
        /// widen without loss. SetFont accepts only whole-number sizes.
        /// </summary>
        void Print();
    }
}
