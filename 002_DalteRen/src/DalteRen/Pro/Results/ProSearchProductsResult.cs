/*
 * Holds search hits and filters from the camel-case products and filters keys. Both start as empty
 * arrays, so an omitted key gives zero items rather than null.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Results
{
    internal sealed class ProSearchProductsResult : ProResult
    {
        [JsonProperty("products")]
        public Entities.ProProductMin[] Products { get; set; }

        [JsonProperty("filters")]
        public Entities.ProFilter[] Filters { get; set; }

        public ProSearchProductsResult()
        {
            Products = new Entities.ProProductMin[0];
            Filters = new Entities.ProFilter[0];
        }
    }
}
