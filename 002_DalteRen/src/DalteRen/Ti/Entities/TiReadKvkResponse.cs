/*
 * Holds the card data under key "kvk" as a single string.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiReadKvkResponse
    {
        [JsonProperty("kvk")]
        public string Kvk { get; set; }
    }
}
