/*
 * Holds two integer flags and a kind string read from German keys.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiSelektivvertraege
    {
        [JsonProperty("aerztlich")]
        public int Aerztlich { get; set; }

        [JsonProperty("art")]
        public string Art { get; set; }

        [JsonProperty("zahnaerztlich")]
        public int Zahnaerztlich { get; set; }
    }
}
