/*
 * Gives a category to a FHIR server base URL by looking up its host part in a fixed dictionary.
 * Anything not found yields Unknown and false.
 */
using System;
using System.Collections.Generic;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Whitelist contains any known value, that need to be maintained
    /// </summary>
    public static class KnownFhirServers
    {
        /// <summary>
        /// Keys must be lowercase bare host names, because the lookup key is lowercased and has no
        /// scheme or path.
        /// </summary>
        private static readonly Dictionary<string, KnownFhirServerCategory> Whitelist = new Dictionary<string, KnownFhirServerCategory>()
        {
            ["insurer-qa.portal.example"] = KnownFhirServerCategory.BelsalorJaldazo,
            ["app-uat.portal.example"] = KnownFhirServerCategory.BelsalorJaldazo,
            ["insurer.app.example"] = KnownFhirServerCategory.BelsalorJaldazo,
        };

        public static bool IsWhitelisted(string baseUrl, out KnownFhirServerCategory category)
        {
            // A null URL is rejected before it is lowercased.
            if (baseUrl == null)
            {
                category = KnownFhirServerCategory.Unknown;
                return false;
            }

            baseUrl = baseUrl.ToLower();

            // Only http and https URLs can match.
            if (!baseUrl.StartsWith("http://") && !baseUrl.StartsWith("https://"))
            {
                category = KnownFhirServerCategory.Unknown;
                return false;
            }

            string trimmedUrl = baseUrl.SubstringFrom("://").SubstringUntil("/");

            if (Whitelist.ContainsKey(trimmedUrl))
            {
                category = Whitelist[trimmedUrl];
                return true;
            }

            category = KnownFhirServerCategory.Unknown;
            return false;
        }
    }
}
