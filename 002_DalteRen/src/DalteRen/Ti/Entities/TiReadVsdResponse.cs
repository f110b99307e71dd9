/*
 * Combines the parsed insurance sections, the insurant id, the status and the raw XML strings from
 * one read.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiReadVsdResponse
    {
        [JsonProperty("gvd")]
        public TiUCGeschuetzteVersichertendatenXML Gvd { get; set; }

        [JsonProperty("insurantId")]
        public string InsurantId { get; set; }

        /// <summary>
        /// Pd and Vd share the type TiVersicherterDaten.
        /// </summary>
        [JsonProperty("pd")]
        public TiVersicherterDaten Pd { get; set; }

        [JsonProperty("pn")]
        public TiEvidenceResult Pn { get; set; }

        [JsonProperty("vd")]
        public TiVersicherterDaten Vd { get; set; }

        [JsonProperty("vsdmStatus")]
        public TiVsdmStatus VsdmStatus { get; set; }

        /// <summary>
        /// Holds the same sections as strings in TiVsdDataXml, alongside the parsed objects above.
        /// </summary>
        [JsonProperty("xml")]
        public TiVsdDataXml Xml { get; set; }
    }
}
