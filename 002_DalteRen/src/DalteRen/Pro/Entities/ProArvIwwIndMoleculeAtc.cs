/*
 * One ATC code entry of a ProArvIwwIndMolecule with a text comment and a PRESCRIPTIONDRUGFLAG held
 * as int?, so null stays distinct from any flag value.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndMoleculeAtc : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndMoleculeAtc>("");

        public string ATCCODE { get; set; }
        public string TEXTCOMMENT { get; set; }
        public int? PRESCRIPTIONDRUGFLAG { get; set; }
    }
}
