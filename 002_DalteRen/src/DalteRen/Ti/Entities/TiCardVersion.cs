/*
 * Groups eight version triples read from a card. Each triple is a TiVersionInfoType, and any of
 * them stays null when its key is missing.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiCardVersion
    {
        /// <summary>
        /// Each property here maps one camel-case JSON key to a major, minor and revision triple.
        /// </summary>
        [JsonProperty("atrVersion")]
        public TiVersionInfoType AtrVersion { get; set; }

        [JsonProperty("cardPTPersVersion")]
        public TiVersionInfoType CardPTPersVersion { get; set; }

        [JsonProperty("cosVersion")]
        public TiVersionInfoType CosVersion { get; set; }

        [JsonProperty("dataStructureVersion")]
        public TiVersionInfoType DataStructureVersion { get; set; }

        [JsonProperty("gdoVersion")]
        public TiVersionInfoType GdoVersion { get; set; }

        [JsonProperty("keyInfoVersion")]
        public TiVersionInfoType KeyInfoVersion { get; set; }

        [JsonProperty("loggingVersion")]
        public TiVersionInfoType LoggingVersion { get; set; }

        [JsonProperty("objectSystemVersion")]
        public TiVersionInfoType ObjectSystemVersion { get; set; }
    }
}
