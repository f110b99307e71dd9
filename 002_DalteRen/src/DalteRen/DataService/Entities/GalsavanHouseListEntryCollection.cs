/*
 * Typed collection of GalsavanHouseListEntry items, created empty by each GalsavanHouseList for
 * its Entries; its constructors do nothing beyond forwarding their arguments, totalCount included,
 * to the base.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanHouseListEntryCollection : DataServiceEntityCollection<GalsavanHouseListEntry>
    {
        public GalsavanHouseListEntryCollection()
        {
        }

        public GalsavanHouseListEntryCollection(IEnumerable<GalsavanHouseListEntry> houseListEntries) : base(houseListEntries)
        {
        }

        public GalsavanHouseListEntryCollection(IEnumerable<GalsavanHouseListEntry> houseListEntries, Int32 totalCount) : base(houseListEntries, totalCount)
        {
        }
    }
}
