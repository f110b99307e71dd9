/*
 * A named list of ProHouseListEntry items; the summary uses ENTRIES?.Length, so a null array shows
 * a null count rather than throwing.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProHouseList : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProHouseList>("NAME = {0}, Entries: {1}", new QuotedString(NAME), ENTRIES?.Length);

        public string NAME { get; set; }
        public ProHouseListEntry[] ENTRIES { get; set; }
    }
}
