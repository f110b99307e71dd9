/*
 * Holds insurance companies on the shared data-service collection base. The three constructors
 * give an empty list, a list from a sequence, or a list from a sequence with a total count, and
 * all hand their arguments to the base unchanged.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanInsuranceCompanyCollection :
        DataServiceEntityCollection<GalsavanInsuranceCompany>
    {
        #region constructors
        public GalsavanInsuranceCompanyCollection()
        {
        }

        public GalsavanInsuranceCompanyCollection(IEnumerable<GalsavanInsuranceCompany> insuranceCompanies)
            : base(insuranceCompanies)
        {
        }

        public GalsavanInsuranceCompanyCollection(IEnumerable<GalsavanInsuranceCompany> insuranceCompanies, int totalCount)
            : base(insuranceCompanies, totalCount)
        {
        }
        #endregion
    }
}
