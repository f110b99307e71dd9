/*
 * Maps the identification header of a medication plan from upper-case JSON keys: versions,
 * language and country codes with their code systems, a plan id, an object name, a storage
 * location and a comment. Every property is nullable, so an absent key leaves null instead of
 * failing.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal class ProEmpIdentification : ProEntity
    {
        [JsonProperty("CERTIFICATIONSTATUS")]
        public string? CertificationStatus { get; set; }
        /// <summary>
        /// Nullable int, so a missing CODEPAGE leaves null rather than zero.
        /// </summary>
        [JsonProperty("CODEPAGE")]
        public int? CodePage { get; set; }
        [JsonProperty("COUNTRYCODE")]
        public string? CountryCode { get; set; }
        [JsonProperty("IDENTIFICATIONNAME")]
        public string? IdentificationName { get; set; }
        [JsonProperty("LANGUAGECODE")]
        public string? LanguageCode { get; set; }
        /// <summary>
        /// Kept as the raw JSON integer. No date conversion happens here, so callers must interpret
        /// its unit themselves.
        /// </summary>
        [JsonProperty("PRINTINGDATE")]
        public long? PrintingDate { get; set; }
        [JsonProperty("VERSION")]
        public string? Version { get; set; }
        [JsonProperty("LANGUAGECODESYSTEM")]
        public string? LanguageCodeSystem { get; set; }
        [JsonProperty("COUNTRYCODESYSTEM")]
        public string? CountryCodeSystem { get; set; }
        [JsonProperty("EMPVERSION")]
        public string? EmpVersion { get; set; }
        [JsonProperty("EMPID")]
        public string? EmpID { get; set; }
        [JsonProperty("OBJECTNAME")]
        public string? ObjectName { get; set; }
        [JsonProperty("STORAGELOCATION")]
        public string? StorageLocation { get; set; }
        [JsonProperty("EMPCOMMENT")]
        public string? EmpComment { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpIdentification>("");
    }
}
