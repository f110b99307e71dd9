/*
 * Typed GalsavanProductMin collection over DataServiceEntityCollection. It can start empty, wrap a
 * sequence, or wrap a sequence with a totalCount, each passed unchanged to the base.
 */
using System.Collections.Generic;


namespace DalteRen.DataService.Entities
{
    public sealed class GalsavanProductMinCollection : DataServiceEntityCollection<GalsavanProductMin>
    {
        public GalsavanProductMinCollection()
        {
        }


        public GalsavanProductMinCollection(IEnumerable<GalsavanProductMin> products)
            : base(products)
        {
        }


        public GalsavanProductMinCollection(IEnumerable<GalsavanProductMin> products, int totalCount)
            : base(products, totalCount)
        {
        }
    }
}
