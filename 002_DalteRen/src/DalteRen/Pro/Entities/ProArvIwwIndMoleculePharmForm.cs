/*
 * Has the same two properties as ProArvIwwHintLinkPharmForm but is a separate type used by
 * ProArvIwwIndMolecule.PHARMFORMS, so an instance of one cannot go into the other's array.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndMoleculePharmForm : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndMoleculePharmForm>("");

        public string PHARMACEUTICALFORM { get; set; }
        public int? INCLUSIONFLAG { get; set; }
    }
}
