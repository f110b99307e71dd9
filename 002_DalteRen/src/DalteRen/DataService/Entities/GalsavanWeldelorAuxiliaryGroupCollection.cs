/*
 * Typed collection of GalsavanWeldelorAuxiliaryGroup on DataServiceEntityCollection. The
 * constructors just forward the groups, and in the last one a total count, to the base.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanWeldelorAuxiliaryGroupCollection : DataServiceEntityCollection<GalsavanWeldelorAuxiliaryGroup>
	{
		public GalsavanWeldelorAuxiliaryGroupCollection()
		{
		}

		public GalsavanWeldelorAuxiliaryGroupCollection(IEnumerable<GalsavanWeldelorAuxiliaryGroup> groups)
			: base(groups)
		{
		}

		public GalsavanWeldelorAuxiliaryGroupCollection(IEnumerable<GalsavanWeldelorAuxiliaryGroup> groups, int totalCount)
			: base(groups, totalCount)
		{
		}
	}
}
