/*
 * Holds the kind of suspension as an integer, with begin and end kept as unparsed strings.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiRuhenderLeistungsanspruch
    {
        [JsonProperty("artDesRuhens")]
        public int ArtDesRuhens { get; set; }

        [JsonProperty("beginn")]
        public string Beginn { get; set; }

        [JsonProperty("ende")]
        public string Ende { get; set; }
    }
}
