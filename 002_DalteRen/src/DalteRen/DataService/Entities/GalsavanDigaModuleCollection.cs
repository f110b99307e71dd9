/*
 * Typed collection of GalsavanDigaModule whose constructors only hand the modules, and optionally
 * a total count, to DataServiceEntityCollection.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDigaModuleCollection : DataServiceEntityCollection<GalsavanDigaModule>
	{
		public GalsavanDigaModuleCollection()
		{
		}

		public GalsavanDigaModuleCollection(IEnumerable<GalsavanDigaModule> modules)
			: base(modules)
		{
		}

		public GalsavanDigaModuleCollection(IEnumerable<GalsavanDigaModule> modules, int totalCount)
			: base(modules, totalCount)
		{
		}
	}
}
