/*
 * Supplies a list type for GalsavanMedPlan entities with three constructors that forward nothing,
 * a sequence, or a sequence with totalCount to DataServiceEntityCollection.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
    public sealed class GalsavanMedPlanCollection : DataServiceEntityCollection<GalsavanMedPlan>
    {
        public GalsavanMedPlanCollection()
        {
        }

        public GalsavanMedPlanCollection(IEnumerable<GalsavanMedPlan> medPlans)
            : base(medPlans)
        {
        }

        public GalsavanMedPlanCollection(IEnumerable<GalsavanMedPlan> medPlans, int totalCount)
            : base(medPlans, totalCount)
        {
        }
    }
}
