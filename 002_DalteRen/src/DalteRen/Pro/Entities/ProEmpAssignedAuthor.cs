/*
 * Maps the author block of a medication plan from upper-case JSON keys to a name, contact and
 * address fields, and three identifier strings. Every field is a plain string, so identifiers keep
 * any leading zeros and nothing here validates them.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProEmpAssignedAuthor : ProEntity
    {
        [JsonProperty("NAME")]
        public string Name { get; set; }
        [JsonProperty("EMAIL")]
        public string Email { get; set; }
        [JsonProperty("PHONE")]
        public string Phone { get; set; }
        [JsonProperty("STREET")]
        public string Street { get; set; }
        [JsonProperty("ZIP")]
        public string Zip { get; set; }
        [JsonProperty("CITY")]
        public string City { get; set; }
        /// <summary>
        /// Lanr, PharmacyIdf and ClinicIk are separate fields, and nothing requires any one of them
        /// to be filled.
        /// </summary>
        [JsonProperty("LANR")]
        public string Lanr { get; set; }
        [JsonProperty("PHARMACYIDF")]
        public string PharmacyIdf { get; set; }
        [JsonProperty("CLINICIK")]
        public string ClinicIk { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpAssignedAuthor>("");
    }
}
