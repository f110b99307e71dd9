/*
 * Maps the patient block of a medication plan: an id, name parts, a birthdate, a print gender and
 * a nested parameters object. FirstName and LastName carry no nullable annotation, unlike the
 * rest, and Birthdate is a raw string, not a parsed date.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProEmpPatient : ProEntity
    {
        [JsonProperty("PATIENTID")]
        public string? PatientId { get; set; }
        [JsonProperty("FIRSTNAME")]
        public string FirstName { get; set; }
        [JsonProperty("LASTNAME")]
        public string LastName { get; set; }
        [JsonProperty("TITLE")]
        public string? Title { get; set; }
        [JsonProperty("PREFIX")]
        public string? Prefix { get; set; }
        [JsonProperty("NAMEAFFIX")]
        public string? NameAffix { get; set; }
        [JsonProperty("BIRTHDATE")]
        public string? Birthdate { get; set; }
        /// <summary>
        /// Parameters may be null when the key is absent, so check it before reading gender or
        /// weight.
        /// </summary>
        [JsonProperty("PARAMETERS")]
        public ProEmpPatientParameters? Parameters { get; set; }
        [JsonProperty("PRINTGENDER")]
        public string? PrintGender { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpPatient>("");
    }
}
