/*
 * Typed GalsavanProduct collection over DataServiceEntityCollection. It can start empty, take a
 * sequence, or take a sequence plus a totalCount, each passed to the base unchanged.
 */
using System.Collections.Generic;


namespace DalteRen.DataService.Entities
{
    public sealed class GalsavanProductCollection : DataServiceEntityCollection<GalsavanProduct>
    {
        public GalsavanProductCollection()
        {
        }


        public GalsavanProductCollection(IEnumerable<GalsavanProduct> products)
            : base(products)
        {
        }


        public GalsavanProductCollection(IEnumerable<GalsavanProduct> products, int totalCount)
            : base(products, totalCount)
        {
        }
    }
}
