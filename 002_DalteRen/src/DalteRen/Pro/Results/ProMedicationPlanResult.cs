/*
 * Holds the carrier segments and the MEDICATIONPLAN object returned by the medication plan encode
 * and decode calls; neither property has a default.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProMedicationPlanResult : ProResult
    {
        [JsonProperty("CARRIERSEGMENTS")]
        public string[] CarrierSegments { get; set; }

        [JsonProperty("MEDICATIONPLAN")]
        public ProMedicationPlan MedicationPlan { get; set; }
    }
}
