/*
 * Holds an encoding name and its value string; neither is decoded here.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiTraceDetail
    {
        [JsonProperty("encoding")]
        public string Encoding { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
