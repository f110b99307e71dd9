/*
 * Typed collection of GalsavanMedPlanAuthor items; each constructor forwards to the base
 * collection, and the last one also passes a separate totalCount without checking it.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanMedPlanAuthorCollection : DataServiceEntityCollection<GalsavanMedPlanAuthor>
    {
        public GalsavanMedPlanAuthorCollection()
        {
        }

        public GalsavanMedPlanAuthorCollection(IEnumerable<GalsavanMedPlanAuthor> medPlanAuthors) : base(medPlanAuthors)
        {
        }

        public GalsavanMedPlanAuthorCollection(IEnumerable<GalsavanMedPlanAuthor> medPlanAuthors, Int32 totalCount) : base(medPlanAuthors, totalCount)
        {
        }
    }
}
