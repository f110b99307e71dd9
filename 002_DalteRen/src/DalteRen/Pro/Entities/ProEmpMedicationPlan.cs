/*
 * Root of a deserialized medication plan: an identification header, a patient, an optional author,
 * carrier blocks holding the medication entries, and optional allergies. The Allergies key is
 * mixed-case, unlike its upper-case siblings, and is written out exactly as given.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProEmpMedicationPlan : ProEntity
    {
        [JsonProperty("IDENTIFICATION")]
        public ProEmpIdentification Identification { get; set; }
        [JsonProperty("PATIENT")]
        public ProEmpPatient Patient { get; set; }
        [JsonProperty("AUTHOR")]
        public ProEmpAssignedAuthor? Author { get; set; }
        [JsonProperty("CARRIERBLOCKS")]
        public ProEmpCarrierBlock[] Carrierblocks { get; set; }
        [JsonProperty("Allergies")]
        public ProEmpAllergy[]? Allergies { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpMedicationPlan>("");
    }
}
