/*
 * Maps the products array of the archived-product response, which stays empty when the key is
 * missing.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetArchivedProductsResult : ProResult
	{
		[JsonProperty("products")]
		public ProArchivedProduct[] Products { get; set; }

		public ProGetArchivedProductsResult()
		{
			Products = new ProArchivedProduct[] { };
		}
	}
}
