/*
 * Holds the carrier segments, the bmpPdfXml strings and the decoded plan returned by the
 * EMedicationPlan encode and decode calls.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProEmpMedicationPlanResult : ProResult
	{
		[JsonProperty("CARRIERSEGMENTS")]
		public string[] CarrierSegments { get; set; }

		[JsonProperty("bmpPdfXml")]
		public string[] bmpPdfXml { get; set; }

		[JsonProperty("EMEDICATIONPLAN")]
		public ProEmpMedicationPlan EMedicationPlan { get; set; }
	}

    /// <summary>
    /// Public plain holder of the same two string arrays, without JSON mapping or the plan object.
    /// </summary>
    public sealed class ProEmpMedicationPlanResultAdapter
    {
        public string[] CarrierSegments { get; set; }
        public string[] bmpPdfXml { get; set; }
    }
}
