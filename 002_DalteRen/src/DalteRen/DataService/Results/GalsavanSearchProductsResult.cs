/*
 * Pairs the products found by a search with the filters returned alongside them; the constructor
 * stores both references as given.
 */
using DalteRen.DataService.Entities;
using GalsavanFramework;

namespace DalteRen.DataService.Results
{
	public sealed class GalsavanSearchProductsResult
	{
		public GalsavanProductMinCollection Products { get; set; }
		public GalsavanFilterCollection Filters { get; set; }

		public GalsavanSearchProductsResult(GalsavanProductMinCollection products, GalsavanFilterCollection filters)
		{
			Products = products;
			Filters = filters;
		}
	}
}
