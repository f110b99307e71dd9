/*
 * Holds product packages on the shared data-service collection base. It can be built empty, from a
 * sequence, or from a sequence together with a total count handed to the base.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanProductPackageCollection :
        DataServiceEntityCollection<GalsavanProductPackage>
    {
        #region constructors
        public GalsavanProductPackageCollection()
        {
        }

        public GalsavanProductPackageCollection(IEnumerable<GalsavanProductPackage> packages)
            : base(packages)
        {
        }

        public GalsavanProductPackageCollection(IEnumerable<GalsavanProductPackage> packages, int totalCount)
            : base(packages, totalCount)
        {
        }
        #endregion
    }
}
