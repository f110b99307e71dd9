// Stands in for WPF's System.Windows.Media.Color, ColorConverter and Colors (PresentationCore), which Mono lacks.
// GalsavanIwwIndicationMolecule holds a Color (without the type, no type of the DalteRen assembly can be listed,
// and Entity Framework lists them when it builds the user-management model); ProEntityConverter reads the
// molecule colours of the IWW tree with ColorConverter.ConvertFromString("#RRGGBB") and Colors.Black.
using System.Globalization;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class ColorConverter
    {
        /// <summary>
        /// Reads "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static object ConvertFromString(string value)
        {
            var hex = value?.Trim().TrimStart('#');
            if (hex == null || (hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                throw new FormatException($"Token is not valid: {value}");
            if (hex.Length == 6)
                argb |= 0xFF000000;
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(0xFF, 0, 0, 0);
    }
}
