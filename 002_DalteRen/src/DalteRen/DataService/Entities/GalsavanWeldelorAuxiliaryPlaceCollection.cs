/*
 * Typed collection of GalsavanWeldelorAuxiliaryPlace. The constructors forward the places, and in
 * the last overload a total count, to DataServiceEntityCollection unchanged.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanWeldelorAuxiliaryPlaceCollection : DataServiceEntityCollection<GalsavanWeldelorAuxiliaryPlace>
	{
		public GalsavanWeldelorAuxiliaryPlaceCollection()
		{
		}

		public GalsavanWeldelorAuxiliaryPlaceCollection(IEnumerable<GalsavanWeldelorAuxiliaryPlace> groups)
			: base(groups)
		{
		}

		public GalsavanWeldelorAuxiliaryPlaceCollection(IEnumerable<GalsavanWeldelorAuxiliaryPlace> groups, int totalCount)
			: base(groups, totalCount)
		{
		}
	}
}
