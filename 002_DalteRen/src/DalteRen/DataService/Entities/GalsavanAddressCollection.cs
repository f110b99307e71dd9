/*
 * Typed collection of GalsavanAddress items whose three constructors forward unchanged to the
 * base: empty, from a sequence, or from a sequence plus a separate totalCount value.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanAddressCollection : DataServiceEntityCollection<GalsavanAddress>
    {
        public GalsavanAddressCollection()
        {
        }

        public GalsavanAddressCollection(IEnumerable<GalsavanAddress> addresses) : base(addresses)
        {
        }

        public GalsavanAddressCollection(IEnumerable<GalsavanAddress> addresses, Int32 totalCount) : base(addresses, totalCount)
        {
        }
    }
}
