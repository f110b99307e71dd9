using System;
using ValbeRia.Data;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Prüft Befunde (VoS-Entities) auf inhaltliche Validität
    /// </summary>
    public static class DataValidation
    {
        #region Methods
        //---------------------------------------------------------------------------------------------
        // Methods
        //---------------------------------------------------------------------------------------------

        /// <summary>
        /// Erforderliches Datenelement ist angegeben?
        /// Flagge: early-termination (Wenn nicht angegeben, dann ist der Befund ungueltig)
        /// </summary>
        /// <param name="obj">Datenelement</param>
        /// <returns>True, wenn Datenelement angegeben ist</returns>
        public static bool Mandatory<T>(T obj)
        {
            return obj != null;
        }

        /// <summary>
        /// Erforderliches String-Datenelement ist angegeben?
        /// Flagge: early-termination (Wenn nicht angegeben, dann ist der Befund ungueltig)
        /// </summary>
        /// <param name="str">Datenelement</param>
        /// <returns>True, wenn Datenelement angegeben ist</returns>
        public static bool Mandatory(string str)
        {
            // A string argument binds to this overload, so an empty string counts as missing here,
            // unlike with Mandatory<T>.
            return str.IsNullOrEmpty() == false;
        }

        //---------------------------------------------------------------------------------------------

        /// <summary>
        /// Wenn LANR angegeben wurde...
        /// Flagge: Anzahl Ziffern <= 9 ?
        /// </summary>
        /// <param name="str">Datenelement</param>
        /// <returns>... dann True, wenn Daten valide sind</returns>
        public static bool Lanr(string str)
        {
            // Null or empty passes. Otherwise only the length in characters is checked:
            // "123456789" passes and "1234567890" fails.
            return ValidateResult(str, str?.Length <= 9);
        }

        /// <summary>
        /// Wenn Bsnr angegeben wurde...
        /// Flagge: Anzahl Ziffern <= 9 ?
        /// </summary>
        /// <param name="str">Datenelement</param>
        /// <returns>... dann True, wenn Daten valide sind</returns>
        public static bool Bsnr(string str)
        {
            return ValidateResult(str, str?.Length <= 9);
        }

        /// <summary>
        /// Wenn Von- und Bis-Datum angegeben wurden...
        /// Flagge: (Fall: Datumsbereich [von, bis]) Von <= Bis ?
        /// Flagge: (Fall: Zeitpunkt) Von == Bis ?
        /// </summary>
        /// <param name="from">Von</param>
        /// <param name="to">Bis</param>
        /// <param name="allowSameValues">True, Wenn man Requirement "von <= bis" auslegen will. True bei Datumsbereichen, False bei Zeitpunkten</param>
        /// <returns>... dann True, wenn Daten valide sind</returns>
        public static bool DateTimeRange(DateTime? from, DateTime? to, bool allowSameValues)
        {
            if (from != null && to != null)
            {
                // With allowSameValues false, to must lie strictly after from. For example, equal
                // values return false.
                return allowSameValues ? (to >= from) : (to > from);
            }

            // With a bound missing there is nothing to compare, so the check passes.
            return true;
        }

        /// <summary>
        /// Optionale Datenelemente: Wenn Attribut Wert zugewiesen wurde, ist der Wert in diesem Fall denn auch valide?
        /// </summary>
        private static bool ValidateResult<TValue>(TValue value, bool valid)
        {
            // Unset values are valid and valid is ignored then. This covers str?.Length <= 9 being
            // false for null.
            if (value == null) return true;

            return value is string s && s.IsNullOrEmpty()
                ? true
                : valid;
        }

        /// <summary>
        /// Partielle Angabe ist fuer bestimmte Kombinationen erlaubt:
        /// Jahr, Monat und Tag; Jahr und Monat; nur Jahr.
        /// </summary>
        public static bool Birthday(PartialDate birthday)
        {
            // A missing birthday is invalid. So is a Day without a Month, or any part without a
            // Year; Year 1980 with only Day 5 returns false.
            if (birthday == null)
                return false;

            if (birthday.Year != null && birthday.Month != null && birthday.Day != null) // YYYYMMDD
                return true;

            if (birthday.Year != null && birthday.Month != null && birthday.Day == null) // YYYYMM
                return true;

            if (birthday.Year != null && birthday.Month == null && birthday.Day == null) // YYYY
                return true;

            return false;
        }
        #endregion
    }
}
