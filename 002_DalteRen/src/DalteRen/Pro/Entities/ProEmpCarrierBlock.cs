/*
 * Holds a check field, a page number, a page count and medication entries. All are nullable, so a
 * missing key leaves null. Unlike most Emp types, it derives from no base type.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal class ProEmpCarrierBlock
    {
        [JsonProperty("CHECKFIELD")]
        public string? CheckField { get; set; }
        [JsonProperty("PAGECOUNT")]
        public int? PageCount { get; set; }
        [JsonProperty("PAGENUMBER")]
        public int? PageNumber { get; set; }
        [JsonProperty("MEDICATIONENTRIES")]
        public ProEmpMedicationEntry[]? MedicationEntries { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpCarrierBlock>("");
    }
}
