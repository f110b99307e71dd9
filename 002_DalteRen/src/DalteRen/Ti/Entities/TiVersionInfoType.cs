/*
 * Holds a major, minor and revision triple, each 0 when absent.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiVersionInfoType
    {
        [JsonProperty("major")]
        public int Major { get; set; }

        [JsonProperty("minor")]
        public int Minor { get; set; }

        [JsonProperty("revision")]
        public int Revision { get; set; }
    }
}
