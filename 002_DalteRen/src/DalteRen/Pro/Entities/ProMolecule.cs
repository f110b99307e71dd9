/*
 * A molecule that links both ways: CHILD_LIST holds child molecules and PARENT holds one parent,
 * so instances can form a tree whose links are set independently. A recursive walk that follows
 * both links can revisit the same nodes endlessly. Numeric measures are nullable decimals, and the
 * flags are nullable ints.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProMolecule : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProMolecule>("NAME = {0}", new QuotedString(NAME));

        public int? ID { get; set; }
        /// <summary>
        /// Flags are int? rather than bool, so null stays distinct from any set value.
        /// </summary>
        public int? ANESTHETIC_FLAG { get; set; } 
        public string ASKNUMBER { get; set; }
        public string CASREGISTRATIONNUMBER { get; set; }
        public int? CUSTOM_FLAG { get; set; }

        public ProMolecule[] CHILD_LIST { get; set; }
        public string NAME { get; set; }
        public string NAME_SORT { get; set; }
        public string NAME_CHEMICAL {  get; set; }
        public string MOLECULENATURECODE { get; set; }
        public decimal? MOLWEIGHT { get; set; }
        public int? IONICSTRENGTH { get; set; }
        public decimal? Q0VALUE { get; set; }
        public decimal? HALFLIFE { get; set; }
        /// <summary>
        /// A separate string from HALFLIFE; nothing here combines the two.
        /// </summary>
        public string HALFLIFETIMEUNITCODE { get; set; }
        public int? PRODUCTEXISTSINASSORTMENT_FLAG { get; set; }
        /// <summary>
        /// Not kept in sync with the parent's CHILD_LIST by this class.
        /// </summary>
        public ProMolecule PARENT { get; set; }
    }


}
