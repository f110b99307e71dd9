/*
 * Holds a date whose day, month or year may be unknown, and converts it to and from an eight-digit
 * text in day-month-year or year-month-day order. Unknown parts are written as zeros and parsed
 * back as null, so AsString and TryParse with the same format round-trip. For example, day unknown
 * in May 1980 gives "00.05.1980" and parses back to the same value.
 */
using System;
using System.Linq;

namespace ValbeRia.Data
{
    /// <summary>
    /// Format eines Teildatums; unbekannte Teile werden als Nullen geschrieben.
    /// </summary>
    public enum PartialDateFormat
    {
        /// <summary>dd.MM.yyyy</summary>
        Dmy,
        /// <summary>
        /// Has the same value as Dmy, so every comparison with Dmy treats the two alike, and
        /// AsString writes dots for both.
        /// </summary>
        DmyShort = Dmy,
        /// <summary>yyyyMMdd</summary>
        YMD
    }

    /// <summary>
    /// Ein Datum, dessen Tag, Monat oder Jahr unbekannt sein können (z. B. ein Geburtsdatum).
    /// </summary>
    public class PartialDate
    {
        public int? Year { get; set; }

        public int? Month { get; set; }

        public int? Day { get; set; }

        /// <summary>
        /// Das vollständige Datum, wenn alle Teile bekannt sind.
        /// </summary>
        public DateTime? AsDate() => Year is { } year && Month is { } month && Day is { } day && day <= DateTime.DaysInMonth(year, month) ? new DateTime(year, month, day) : (DateTime?)null;

        public string AsString(PartialDateFormat format)
        {
            var day = (Day ?? 0).ToString("00");
            var month = (Month ?? 0).ToString("00");
            var year = (Year ?? 0).ToString("0000");
            // Every value other than Dmy writes the compact form: with YMD, 5 May 1980 becomes
            // "19800505".
            return format == PartialDateFormat.Dmy ? $"{day}.{month}.{year}" : $"{year}{month}{day}";
        }

        public override string ToString() => AsString(PartialDateFormat.Dmy);

        public static bool TryParse(string value, PartialDateFormat format, out PartialDate partialDate)
        {
            // partialDate is null on every false return.
            partialDate = null;
            // Dots are removed wherever they stand, so "05.05.1980" and "05051980" give the same
            // eight digits. "5.5.1980" leaves six digits and fails.
            var digits = value?.Replace(".", string.Empty);
            if (digits == null || digits.Length != 8 || !digits.All(char.IsDigit))
                return false;
            int day, month, year;
            if (format == PartialDateFormat.Dmy)
            {
                day = int.Parse(digits.Substring(0, 2));
                month = int.Parse(digits.Substring(2, 2));
                year = int.Parse(digits.Substring(4, 4));
            }
            else
            {
                year = int.Parse(digits.Substring(0, 4));
                month = int.Parse(digits.Substring(4, 2));
                day = int.Parse(digits.Substring(6, 2));
            }
            // Rejects impossible or inconsistent parts: a known month or day with year 0, or a
            // known day with month 0. Day is only capped at 31, so "31.02.2020" parses, and AsDate
            // later returns null for it because February 2020 has 29 days.
            if (month > 12 || day > 31 || (year == 0 && (month != 0 || day != 0)) || (month == 0 && day != 0))
                return false;
            // "00000000" yields a PartialDate with every part null. AsDate turns that into null,
            // and AsString writes it back as zeros.
            partialDate = new PartialDate
            {
                Year = year == 0 ? null : year,
                Month = month == 0 ? null : month,
                Day = day == 0 ? null : day
            };
            return true;
        }
    }
}
