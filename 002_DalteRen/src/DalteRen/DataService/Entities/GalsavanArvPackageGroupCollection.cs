/*
 * Typed collection of GalsavanArvPackage built on DataServiceEntityCollection. Each constructor
 * only forwards its arguments, and the last one also passes a separate totalCount to the base
 * unchanged.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanArvPackageGroupCollection : DataServiceEntityCollection<GalsavanArvPackage>
	{
		public GalsavanArvPackageGroupCollection()
		{
		}

		public GalsavanArvPackageGroupCollection(IEnumerable<GalsavanArvPackage> arvPackageGroups)
			: base(arvPackageGroups)
		{
		}

		public GalsavanArvPackageGroupCollection(IEnumerable<GalsavanArvPackage> arvPackageGroups, int totalCount)
			: base(arvPackageGroups, totalCount)
		{
		}
	}
}
