/*
 * Extension methods that turn raw data-service values into typed values: booleans from ints or
 * strings, dates from millisecond Unix timestamps or formatted strings, partial dates, prices with
 * a -1 fallback, and four-part dosage schemas. The nested Back class converts typed values back
 * into service form. GetDateTimeFormat maps DateTimeFormat to one pattern table that both
 * directions share. EscapeTilde and UnescapeTilde are a pair that stores CRLF line breaks as
 * tildes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.Mathematics;
using ValbeRia.Data;
using DalteRen.Data;


namespace DalteRen.DataService.Converters
{
    internal static class ProValueConverter
    {
        public enum DateTimeFormat
        {
            /// <summary>
            /// Format yyyy-MM-dd
            /// </summary>
            Ymd,

            /// <summary>
            /// Format dd.MM.yyyy HH:mm:ss
            /// </summary>
            YmdHms,

            /// <summary>
            /// Format dd.MM.yyyy
            /// </summary>
            Dmy
        }


        /// <summary>
        /// Null and every value of zero or below give false. Only positive values are true.
        /// </summary>
        public static bool Boolean(this int? value)
        {
            return value > 0;
        }


        /// <summary>
        /// Null, empty and exactly "0" give false. Any other text, including "false" or "00", gives
        /// true.
        /// </summary>
        public static bool Boolean([CanBeNull] this string value)
        {
            return !value.IsNullOrEmpty() && value != "0";
        }


        /// <summary>
        /// Positive gives true and zero gives false. A negative value or null gives null.
        /// </summary>
        public static bool? NullableBoolean(this int? value)
        {
            if (value > 0)
                return true;

            if (value == 0)
                return false;

            return null;
        }


        /// <summary>
        /// The input is in milliseconds. It is divided by 1000 with truncation, converted from Unix
        /// seconds, then moved to local time. For example, 1388534400000 becomes 1388534400
        /// seconds.
        /// </summary>
        public static DateTime? DateTime(this long? value)
        {
            if (value.HasValue)
                return DateTimeEx.ConvertUnixTimeStamp((uint)(value.Value / 1000)).ToLocalTime();

            return null;
        }


        public static DateTime? DateTime([CanBeNull] this string value, DateTimeFormat format)
        {
            // ProValueConverter seriell - DATETIME_S als Unix Timestamp
            // Product.d3.json - z. B. "deletion_date":"1388534400000"
            // LastChangedType.d3.json - z. B. "time":"1388534400000"

            long i;
            // A string that parses as a whole number is read as a millisecond timestamp and routed
            // through the long? overload. Any other string is parsed with the pattern chosen by
            // format.
            var ts = value.ToInt64OrNull();
            if (ts != null)
            {
                i = ts.GetValueOrDefault();
                return DateTime(i);
            }

            // GetDateTimeFormat runs before parsing, so an undefined format value throws
            // InvalidEnumArgumentException.
            return value.ToDateTime(GetDateTimeFormat(format));
        }


        public static PartialDate PartialDate([CanBeNull] this string value, PartialDateFormat format)
        {
            // If TryParse fails, a new default PartialDate is returned, so this method never
            // returns null.
            return ValbeRia.Data.PartialDate.TryParse(value, format, out var result)
                ? result
                : new PartialDate();
        }


        /// <summary>
        /// Für Produkte gibt es kein bekannten Fallback Wert. Dieser muss für eine UvP Anzeige entsprechend behädelt werden.
        /// </summary>
        /// <param name="value">Besonderer Preis</param>
        /// <returns>Besonderer Preis oder null</returns>
        public static decimal? Price(this decimal? value)
        {
            // -1 marks a missing price and becomes null. Every other value, including null, passes
            // through unchanged.
            const int fallbackValue = -1;
            return value == fallbackValue ? default : value;
        }


        [CanBeNull]
        public static Dosage Dosage([CanBeNull] this string value)
        {
            // A schema needs exactly four dash-separated tokens. Each token is either a number,
            // with a comma allowed as the decimal separator, or a DosageFraction found by its
            // description. A token of zero becomes a null Number. For example, "1-0-0,5-0" gives
            // 1, null, 0.5, null.
            var tokens = value?.Split('-');
            if (tokens is { Length: 4 })
            {
                var dosageValues =
                    tokens.Select(part =>
                                  {
                                      var number = part.Replace(',', '.').ToDecimalOrNull();
                                      if (number is { } n)
                                          return new DosageValue { Number = n.ToNullIfDefault() };

                                      var fraction = EnumEx.FindValueByDescription<DosageFraction>(part);
                                      if (fraction is { } f)
                                          return new DosageValue { Fraction = f };

                                      // A token that is neither a number nor a fraction puts null
                                      // into the array, which rejects the whole schema.
                                      return null;
                                  })
                          .ToArray();

                if (!dosageValues.Contains(null))
                {
                    return new Dosage(DosageMode.Schema)
                           {
                               Dosage1 = dosageValues[0],
                               Dosage2 = dosageValues[1],
                               Dosage3 = dosageValues[2],
                               Dosage4 = dosageValues[3]
                           };
                }
            }

            // Null or empty input gives DosageMode.None. Any other string that is not a valid
            // four-part schema is kept verbatim in Text mode.
            return !value.IsNullOrEmpty()
                 ? new Dosage(DosageMode.Text) { Text = value }
                 : new Dosage(DosageMode.None);
        }


        public static string? EscapeTilde([CanBeNull] string? value)
        {
            // Literal tildes are escaped first, so the tildes then written for CRLF can still be
            // told apart. For example, "a~b\r\nc" becomes "a\~b~c". Only "\r\n" is replaced; a
            // lone "\n" stays as it is.
            return value?.Replace("~", "\\~").Replace("\r\n", "~");
        }


        public static string? UnescapeTilde([CanBeNull] this string? value)
        {
            // A random eight-character placeholder hides the escaped tildes while bare tildes
            // become CRLF, and is then swapped back. For example, "a\~b~c" returns "a~b\r\nc".
            var placeholder = Create.Guid().Left(8);
            return value?.Replace("\\~", placeholder).Replace("~", "\r\n").Replace(placeholder, "~");
        }


        /// <summary>
        /// Parsing and Back.DateTimeToString both use this method, so a pattern changed here
        /// changes both directions. An undefined value throws InvalidEnumArgumentException.
        /// </summary>
        private static string GetDateTimeFormat(DateTimeFormat format)
        {
            switch (format)
            {
                case DateTimeFormat.Ymd:
                    return "yyyy-MM-dd";

                case DateTimeFormat.YmdHms:
                    return "dd.MM.yyyy HH:mm:ss";

                case DateTimeFormat.Dmy:
                    return "dd.MM.yyyy";

                default:
                    throw new InvalidEnumArgumentException();
            }
        }


        public static class Back
        {
            /// <summary>
            /// The value is converted to UTC before the Unix conversion, and the seconds are
            /// multiplied by 1000. This gives the millisecond form that the long? DateTime overload
            /// reads back.
            /// </summary>
            public static long? DateTimeToInt64(DateTime? value)
            {
                if (value.HasValue)
                {
                    var timeStamp = DateTimeEx.ConvertUnixTimeStamp(value.Value.ToUniversalTime());
                    return timeStamp * 1000L;
                }

                return null;
            }


            public static string? DateTimeToString(DateTime? value, DateTimeFormat format)
            {
                // Formats with the invariant culture and the shared pattern table. Null stays
                // null.
                return value != null 
                     ? value.GetValueOrDefault().ToStringInvariant(GetDateTimeFormat(format)) 
                     : null;
            }


            public static string PartialDateToString(PartialDate value, PartialDateFormat format = PartialDateFormat.YMD)
            {
                // A null PartialDate gives null. Otherwise it is written in the given format,
                // which defaults to YMD.
                return value?.AsString(format);
            }


            public static string? DosageToString(Dosage value)
            {
                // A null Dosage gives null. Otherwise its MedPlan string form is returned.
                return value?.ToMedPlanString();
            }
        }
    }
}
