/*
 * Holds a named list of GalsavanHouseListEntry items. The constructor creates the empty Entries
 * collection, and both properties are stored via the inherited Set helper.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanHouseList : Entity
    {
        private string _Name;
        private GalsavanHouseListEntryCollection _Entries;

        /// <summary>
        /// Shows the quoted Name and Entries.Count, so Entries must not be null when the debugger
        /// evaluates it; a fresh list shows Entries: 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanHouseList>("Name = {0}, Entries: {1}", new QuotedString(Name), Entries.Count);

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                Set(ref _Name, value);
            }
        }

        public GalsavanHouseListEntryCollection Entries
        {
            get
            {
                return _Entries;
            }
            set
            {
                Set(ref _Entries, value);
            }
        }

        public GalsavanHouseList()
        {
            Entries = new GalsavanHouseListEntryCollection();
        }
    }
}
