/*
 * Typed collection of GalsavanContact items, created empty by each GalsavanAddress; its
 * constructors only forward to the base, passing totalCount through when it is given.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanContactCollection : DataServiceEntityCollection<GalsavanContact>
    {
        public GalsavanContactCollection()
        {
        }

        public GalsavanContactCollection(IEnumerable<GalsavanContact> contacts) : base(contacts)
        {
        }

        public GalsavanContactCollection(IEnumerable<GalsavanContact> contacts, Int32 totalCount) : base(contacts, totalCount)
        {
        }
    }
}
