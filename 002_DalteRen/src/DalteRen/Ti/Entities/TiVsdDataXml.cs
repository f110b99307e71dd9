/*
 * Holds each data section as an unparsed string. The keys match the parsed sections in
 * TiReadVsdResponse, plus "statusVd".
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiVsdDataXml
    {
        [JsonProperty("gvd")]
        public string Gvd { get; set; }

        [JsonProperty("pd")]
        public string Pd { get; set; }

        [JsonProperty("pn")]
        public string Pn { get; set; }

        [JsonProperty("statusVd")]
        public string StatusVd { get; set; }

        [JsonProperty("vd")]
        public string Vd { get; set; }
    }
}
