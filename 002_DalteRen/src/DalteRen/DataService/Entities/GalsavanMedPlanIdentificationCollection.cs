/*
 * Typed collection of GalsavanMedPlanIdentification items. Its three constructors add no logic and
 * forward to the base, giving an empty list, a list from a sequence, or a sequence together with a
 * totalCount value passed on unchanged.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanMedPlanIdentificationCollection : DataServiceEntityCollection<GalsavanMedPlanIdentification>
    {
        public GalsavanMedPlanIdentificationCollection()
        {
        }

        public GalsavanMedPlanIdentificationCollection(IEnumerable<GalsavanMedPlanIdentification> medPlanIdentifications) : base(medPlanIdentifications)
        {
        }

        public GalsavanMedPlanIdentificationCollection(IEnumerable<GalsavanMedPlanIdentification> medPlanIdentifications, Int32 totalCount) : base(medPlanIdentifications, totalCount)
        {
        }
    }
}
