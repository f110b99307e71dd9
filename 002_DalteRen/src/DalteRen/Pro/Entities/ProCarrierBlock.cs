/*
 * Holds one page of medication entries. PAGENUMBER and PAGECOUNT are nullable ints and CHECKFIELD
 * is a string; nothing here compares PAGENUMBER with PAGECOUNT.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProCarrierBlock : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProCarrierBlock>("");

        public string CHECKFIELD { get; set; }
        public int? PAGECOUNT { get; set; }
        public int? PAGENUMBER { get; set; }
        public ProMedicationEntry[] MEDICATIONENTRIES { get; set; }
    }
}
