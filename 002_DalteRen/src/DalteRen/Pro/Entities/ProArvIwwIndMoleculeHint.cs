/*
 * One hint of a ProArvIwwIndMolecule: a nullable ID, a description and its links, each of which
 * carries an ATC code, a category, forms and packages.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndMoleculeHint : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndMoleculeHint>("");

        public int? ID { get; set; }
        public string DESCRIPTION { get; set; }
        public ProArvIwwIndMoleculeHintLink[] LINKS { get; set; }
    }
}
