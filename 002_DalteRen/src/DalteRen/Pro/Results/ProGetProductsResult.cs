/*
 * Starts Products empty, so a response lacking PRODUCT gives an empty array, not null.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Results
{
    internal sealed class ProGetProductsResult : ProResult
    {
        [JsonProperty("PRODUCT")]
        public Entities.ProProduct[] Products { get; set; }

        public ProGetProductsResult()
        {
            Products = new Entities.ProProduct[0];
        }
    }
}
