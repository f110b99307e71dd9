/*
 * Holds an archived product as its id, name and array of archived packages, and gives the debugger
 * a one-line summary of the id and quoted name.
 */
using System.Diagnostics;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArchivedProduct : ProEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public ProArchivedProductPackage[] packages { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProProductThin>("Id = {0}, Name = {1}",
            id,
            new GalsavanFramework.Text.QuotedString(name));
    }
}
