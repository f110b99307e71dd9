/*
 * String helpers for null checks, slicing, parsing and enum descriptions. The parsers use the
 * invariant culture and return null instead of throwing on bad input, and ToInt32OrDefault builds
 * on ToInt32OrNull. Enum lookups read DescriptionAttribute and Description2Attribute, falling back
 * from the second description to the first and then to the member name; FindValueByDescription
 * forwards to EnumEx.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace GalsavanFramework.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        public static string ToNullIfEmpty(this string value) => string.IsNullOrEmpty(value) ? null : value;

        public static string ToNullIfEmptyOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value) ? null : value;

        /// <summary>
        /// An empty part is found at index 0, so it always counts as contained.
        /// </summary>
        public static bool Contains(this string value, string part, StringComparison comparison) => value.IndexOf(part, comparison) >= 0;

        /// <summary>
        /// A negative length fails the first test and makes Substring throw.
        /// </summary>
        public static string Left(this string value, int length) => value.Length <= length ? value : value.Substring(0, length);

        /// <summary>
        /// string.EndsWith(string) compares with the current culture, unlike the ordinal checks in
        /// TrimEndString.
        /// </summary>
        public static string EnsureEndsWith(this string value, string end) => value.EndsWith(end) ? value : value + end;

        /// <summary>
        /// Entfernt die Zeichenfolge am Ende, auf Wunsch ohne Groß-/Kleinschreibung und wiederholt.
        /// </summary>
        public static string TrimEndString(this string value, string end, bool ignoreCase, bool repeat)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // The empty-string guard prevents an endless loop, since every string ends with "".
            // Example: "a.txt.TXT" with ".txt", ignoreCase and repeat gives "a"; without repeat it
            // gives "a.txt".
            while (!string.IsNullOrEmpty(end) && value.EndsWith(end, comparison))
            {
                value = value.Substring(0, value.Length - end.Length);
                if (!repeat)
                    break;
            }
            return value;
        }

        /// <summary>
        /// Der Teil nach dem ersten Vorkommen der Marke (die ganze Zeichenfolge, wenn sie fehlt).
        /// </summary>
        public static string SubstringFrom(this string value, string marker)
        {
            var index = value.IndexOf(marker, StringComparison.Ordinal);
            // Skips the marker itself: "key=value=x" with "=" gives "value=x". An empty marker is
            // found at 0, so the whole string is returned.
            return index < 0 ? value : value.Substring(index + marker.Length);
        }

        /// <summary>
        /// Der Teil vor dem ersten Vorkommen der Marke (die ganze Zeichenfolge, wenn sie fehlt).
        /// </summary>
        public static string SubstringUntil(this string value, string marker)
        {
            var index = value.IndexOf(marker, StringComparison.Ordinal);
            return index < 0 ? value : value.Substring(0, index);
        }

        /// <summary>
        /// Not an extension method. Replacements run in array order on the running result, so a
        /// later search sees earlier output; a null value stays null and a null replacement deletes
        /// matches. Example: "a-b_c" with " " and ["-", "_"] gives "a b c".
        /// </summary>
        public static string ReplaceMultiple(string value, string replacement, string[] values)
        {
            return values.Aggregate(value, (current, search) => current?.Replace(search, replacement ?? string.Empty));
        }

        public static DateTime? ToDateTime(this string value, string format)
        {
            // Null or non-matching input gives null; with DateTimeStyles.None the parsed value has
            // an unspecified Kind.
            return DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : (DateTime?)null;
        }

        public static T? FindValueByDescription<T>(this string description) where T : struct, Enum => EnumEx.FindValueByDescription<T>(description);
    }

    public static class StringConvertExtensions
    {
        public static int ToInt32OrDefault(this string value, int defaultValue = 0) => value.ToInt32OrNull() ?? defaultValue;

        /// <summary>
        /// NumberStyles.Integer allows surrounding whitespace and a sign, so " -42 " gives -42,
        /// while "4.2" gives null.
        /// </summary>
        public static int? ToInt32OrNull(this string value) => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : (int?)null;

        public static long? ToInt64OrNull(this string value) => long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : (long?)null;

        /// <summary>
        /// NumberStyles.Number also accepts thousands separators: "1,234.5" gives 1234.5.
        /// </summary>
        public static decimal? ToDecimalOrNull(this string value) => decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : (decimal?)null;

        /// <summary>
        /// Liest "true"/"false", "yes"/"no", "1"/"0" und "on"/"off".
        /// </summary>
        public static bool? ToBooleanOrNull(this string value)
        {
            // Trimming and lower-casing make " YES " true; null, "" or "2" reach the default
            // branch and give null.
            switch (value?.Trim().ToLowerInvariant())
            {
                case "true":
                case "yes":
                case "1":
                case "on":
                    return true;
                case "false":
                case "no":
                case "0":
                case "off":
                    return false;
                default:
                    return null;
            }
        }
    }

    public static class CharExtensions
    {
        public static bool IsDigit(this char c) => char.IsDigit(c);

        public static bool IsLetter(this char c) => char.IsLetter(c);
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// Die Beschreibung (<see cref="DescriptionAttribute"/>) des Wertes, sonst sein Name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            // Combined flags or undefined values turn into strings such as "A, B" or "3" that
            // match no field, so that string itself is returned.
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }

        /// <summary>
        /// Die zweite Beschreibung (<see cref="Data.Description2Attribute"/>) des Wertes, sonst die erste.
        /// </summary>
        public static string GetDescription2(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (Data.Description2Attribute)Attribute.GetCustomAttribute(field, typeof(Data.Description2Attribute));
            return attribute?.Description ?? value.GetDescription();
        }
    }
}
