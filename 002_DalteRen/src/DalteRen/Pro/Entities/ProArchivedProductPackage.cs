/*
 * Holds one package of an archived product by id, pzn and name; the debugger summary built below
 * shows the id and quoted name but not the pzn.
 */
using System.Diagnostics;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArchivedProductPackage : ProEntity
    {
        public int? id { get; set; }
        public string pzn { get; set; }
        public string name { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArchivedProductPackage>("Id = {0}, Name = {1}",
            id,
            new GalsavanFramework.Text.QuotedString(name));
    }
}
