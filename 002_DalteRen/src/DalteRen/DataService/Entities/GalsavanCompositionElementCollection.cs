/*
 * Holds composition elements on the shared data-service collection base. It can be built empty,
 * from a sequence, or from a sequence plus a total count, and each form passes straight to the
 * base.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanCompositionElementCollection :
        DataServiceEntityCollection<GalsavanCompositionElement>
    {
        #region constructors
        public GalsavanCompositionElementCollection()
        {
        }

        public GalsavanCompositionElementCollection(IEnumerable<GalsavanCompositionElement> compositionElements)
            : base(compositionElements)
        {
        }

        public GalsavanCompositionElementCollection(IEnumerable<GalsavanCompositionElement> compositionElements, int totalCount)
            : base(compositionElements, totalCount)
        {
        }
        #endregion
    }
}
