/*
 * Typed collection of GalsavanCompany items; each constructor forwards its arguments to the base
 * unchanged, and the last one also passes a separate totalCount.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanCompanyCollection : DataServiceEntityCollection<GalsavanCompany>
    {
        public GalsavanCompanyCollection()
        {
        }

        public GalsavanCompanyCollection(IEnumerable<GalsavanCompany> companies) : base(companies)
        {
        }

        public GalsavanCompanyCollection(IEnumerable<GalsavanCompany> companies, Int32 totalCount) : base(companies, totalCount)
        {
        }
    }
}
