/*
 * Typed collection of GalsavanHouseList items that only forwards its constructor arguments,
 * including an optional totalCount, to the base collection.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanHouseListCollection : DataServiceEntityCollection<GalsavanHouseList>
    {
        public GalsavanHouseListCollection()
        {
        }

        public GalsavanHouseListCollection(IEnumerable<GalsavanHouseList> houseLists) : base(houseLists)
        {
        }

        public GalsavanHouseListCollection(IEnumerable<GalsavanHouseList> houseLists, Int32 totalCount) : base(houseLists, totalCount)
        {
        }
    }
}
