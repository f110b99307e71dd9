/*
 * Groups the packages, category, ATC codes, documents, pharmaceutical forms and hints of a
 * molecule under one ID and NAME. ProArvPackage and ProArvIwwCategory are shared with the ProArv
 * tree, while the other element types are specific to this branch. Each array may be null.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndMolecule : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndMolecule>("");

        public int? ID { get; set; }
        public string NAME { get; set; }
        public ProArvPackage[] PACKAGES { get; set; }
        public ProArvIwwCategory CATEGORY { get; set; }
        public ProArvIwwIndMoleculeAtc[] ATCS { get; set; }
        public ProArvIwwIndDocument[] DOCUMENT_MOLECULE_LIST { get; set; }
        public ProArvIwwIndMoleculePharmForm[] PHARMFORMS { get; set; }
        public ProArvIwwIndMoleculeHint[] HINTS { get; set; }
    }
}
