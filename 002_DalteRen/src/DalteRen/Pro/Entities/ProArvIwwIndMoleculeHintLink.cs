/*
 * Defines the links of a molecule hint and the form entries they carry. ProArvIwwHintLinkPharmForm
 * names its flag INCLUSIONFLAG, whereas ProArvHintLinkPharmForm uses INCLUSION_FLAG, so the two
 * form types differ in property name as well as in type.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwHintLinkPharmForm : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwHintLinkPharmForm>("");

        public string PHARMACEUTICALFORM { get; set; }
        public int? INCLUSIONFLAG { get; set; }
    }

    /// <summary>
    /// Has the shape of ProArvHintLink, but holds full ProArvPackage entries instead of
    /// ProArvHintLinkPackages, and ProArvIwwHintLinkPharmForm entries for its forms.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndMoleculeHintLink : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndMoleculeHintLink>("");

        public string ATCCODE { get; set; }
        public string DESCRIPTION { get; set; }
        public ProArvIwwCategory CATEGORY { get; set; }
        public ProArvIwwHintLinkPharmForm[] PHARMFORMS { get; set; }
        public ProArvPackage[] PACKAGES { get; set; }
    }
}
