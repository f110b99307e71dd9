/*
 * Holds insurance company groups on the shared data-service collection base. It can be created
 * empty, from a sequence of groups, or from a sequence plus a total count that the base receives
 * with it.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanInsuranceCompanyGroupCollection :
        DataServiceEntityCollection<GalsavanInsuranceCompanyGroup>
    {
        #region constructors
        public GalsavanInsuranceCompanyGroupCollection()
        {
        }

        public GalsavanInsuranceCompanyGroupCollection(IEnumerable<GalsavanInsuranceCompanyGroup> insuranceCompanyGroups)
            : base(insuranceCompanyGroups)
        {
        }

        public GalsavanInsuranceCompanyGroupCollection(IEnumerable<GalsavanInsuranceCompanyGroup> insuranceCompanyGroups, int totalCount)
            : base(insuranceCompanyGroups, totalCount)
        {
        }
        #endregion
    }
}
