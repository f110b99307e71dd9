/*
 * Pairs a version string with the nested person record.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiVersicherterDaten
    {
        [JsonProperty("cdmversion")]
        public string Cdmversion { get; set; }

        [JsonProperty("versicherter")]
        public TiVersicherter Versicherter { get; set; }
    }
}
