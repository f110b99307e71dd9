/*
 * Adds string extension methods that pull a resource id out of a FHIR reference path and parse a
 * FHIR date string into a PartialDate.
 */
namespace ValbeRia.Fhir.Helper
{
    using System;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;

    public static class VosEntityHelper
    {
        /// <summary>
        /// Gets the id from a string like 'Patient/25' or '/Patient/25/_history/1
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string? GetIdFromString(this string? value)
        {
            // Null or empty input yields null, unlike the "0" returned for other unusable input
            // below.
            if (value.IsNullOrEmpty())
            {
                return null;
            }

            // The input needs at least one slash and must not end in one; "Patient/" or a bare
            // "25" falls through to "0".
            if (value.IndexOf("/", StringComparison.Ordinal) > -1 && !value.EndsWith("/"))
            {
                var parts = value!.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Empty segments are dropped, so "/Patient/25/_history/1" splits into Patient, 25,
                // _history, 1 and returns "25"; "Patient/25" also gives "25".
                return parts.Length > 1 ? parts[1] : parts[0];
            }

            return "0";
        }
        /// <summary>
        /// Converts a FHIR date string into a partial date object.
        /// </summary>
        /// <param name="fhirPatientBirtDate"></param>
        /// <returns>a partial date object.</returns>
        public static PartialDate StringToPartialDate(this string? fhirPatientBirtDate)
        {
            var partialDate = new PartialDate();

            // Null or empty input returns a PartialDate with no parts set.
            if (!fhirPatientBirtDate.IsNullOrEmpty())
            {
                if (fhirPatientBirtDate.Length >= 4)
                {
                    var year = fhirPatientBirtDate!.Left(4).ToInt32OrNull();
                    if (year is { } yearValue)
                    {
                        partialDate.Year = yearValue;
                    }
                }

                if (fhirPatientBirtDate.Length >= 7)
                {
                    // Reads the month at index 5, so the year must be four digits followed by one
                    // separator; "2019-05" gives month 5.
                    var month = fhirPatientBirtDate.Substring(5, 2).ToInt32OrNull();
                    if (month is { } monthValue && monthValue >= 1 && monthValue <= 12)
                    {
                        partialDate.Month = monthValue;
                    }
                }

                // Day is read only for exactly ten characters, as in "2019-05-17" giving 17; it is
                // checked against 1 to 31 only, not against the month.
                if (fhirPatientBirtDate.Length == 10)
                {
                    var day = fhirPatientBirtDate.Substring(8, 2).ToInt32OrNull();
                    if (day is { } dayValue && dayValue >= 1 && dayValue <= 31)
                    {
                        partialDate.Day = dayValue;
                    }
                }
            }

            return partialDate;
        }
    }
}
