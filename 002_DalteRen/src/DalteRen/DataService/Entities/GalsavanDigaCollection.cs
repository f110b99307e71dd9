/*
 * Typed collection of GalsavanDiga whose constructors pass the items, and optionally a total
 * count, straight to DataServiceEntityCollection with no extra logic.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDigaCollection : DataServiceEntityCollection<GalsavanDiga>
	{
		public GalsavanDigaCollection()
		{
		}

		public GalsavanDigaCollection(IEnumerable<GalsavanDiga> digas)
			: base(digas)
		{
		}

		public GalsavanDigaCollection(IEnumerable<GalsavanDiga> digas, int totalCount)
			: base(digas, totalCount)
		{
		}
	}
}
