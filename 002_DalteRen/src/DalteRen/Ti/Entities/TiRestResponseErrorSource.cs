/*
 * Points to the error's source as a parameter name or a pointer string.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiRestResponseErrorSource
    {
        [JsonProperty("parameter")]
        public string Parameter { get; set; }

        [JsonProperty("pointer")]
        public string Pointer { get; set; }
    }
}
