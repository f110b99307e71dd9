/*
 * Typed collection of GalsavanWeldelorAuxiliarySubGroup on DataServiceEntityCollection. The three
 * constructors build it empty, from items, or from items plus a total count, and all of them call
 * the base.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanWeldelorAuxiliarySubGroupCollection : DataServiceEntityCollection<GalsavanWeldelorAuxiliarySubGroup>
	{
		public GalsavanWeldelorAuxiliarySubGroupCollection()
		{
		}

		public GalsavanWeldelorAuxiliarySubGroupCollection(IEnumerable<GalsavanWeldelorAuxiliarySubGroup> subGroups)
			: base(subGroups)
		{
		}

		public GalsavanWeldelorAuxiliarySubGroupCollection(IEnumerable<GalsavanWeldelorAuxiliarySubGroup> subGroups, int totalCount)
			: base(subGroups, totalCount)
		{
		}
	}
}
