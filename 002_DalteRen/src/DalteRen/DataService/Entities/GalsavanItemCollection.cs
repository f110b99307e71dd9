/*
 * Holds items on the shared data-service collection base, with empty, sequence and
 * sequence-plus-total-count constructors that pass their arguments straight to the base.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanItemCollection :
        DataServiceEntityCollection<GalsavanItem>
    {
        #region constructors
        public GalsavanItemCollection()
        {
        }

        public GalsavanItemCollection(IEnumerable<GalsavanItem> items)
            : base(items)
        {
        }

        public GalsavanItemCollection(IEnumerable<GalsavanItem> items, int totalCount)
            : base(items, totalCount)
        {
        }
        #endregion
    }
}
