/*
 * Reads thin products from the camel-case key products, starting empty so that a missing key gives
 * no products rather than null.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Results
{
    internal sealed class ProGetThinProductsResult : ProResult
    {
        [JsonProperty("products")]
        public Entities.ProProductThin[] Products { get; set; }

        public ProGetThinProductsResult()
        {
            Products = new Entities.ProProductThin[0];
        }
    }
}
