/*
 * Root holder whose only property is the INDICATIONS array; a null array and an empty array remain
 * distinct states.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndicationTree : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndicationTree>("");

        public ProArvIwwIndication[] INDICATIONS { get; set; }
    }
}
