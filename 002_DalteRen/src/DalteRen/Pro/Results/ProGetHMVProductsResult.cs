/*
 * Maps HMVPRODUCT to HmvProducts, which starts empty so an absent key yields none.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetHMVProductsResult : ProResult
	{
		[JsonProperty("HMVPRODUCT")]
		public ProHmvProduct[] HmvProducts { get; set; }

		public ProGetHMVProductsResult()
		{
			HmvProducts = new ProHmvProduct[] { };
		}
	}
}
