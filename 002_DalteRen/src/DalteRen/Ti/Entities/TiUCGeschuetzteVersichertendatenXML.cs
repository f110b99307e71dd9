/*
 * Holds protected insurance data: integer group and marker codes, a version string, and three
 * nested objects.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiUCGeschuetzteVersichertendatenXML
    {
        /// <summary>
        /// These integer codes default to 0 when missing.
        /// </summary>
        [JsonProperty("besonderePersonengruppe")]
        public int BesonderePersonengruppe { get; set; }

        [JsonProperty("cdmversion")]
        public string Cdmversion { get; set; }

        [JsonProperty("dmpKennzeichnung")]
        public int DmpKennzeichnung { get; set; }

        /// <summary>
        /// RuhenderLeistungsanspruch, Selektivvertraege and Zuzahlungsstatus are nested objects
        /// that stay null when absent.
        /// </summary>
        [JsonProperty("ruhenderLeistungsanspruch")]
        public TiRuhenderLeistungsanspruch RuhenderLeistungsanspruch { get; set; }

        [JsonProperty("selektivvertraege")]
        public TiSelektivvertraege Selektivvertraege { get; set; }

        [JsonProperty("zuzahlungsstatus")]
        public TiZuzahlungsstatus Zuzahlungsstatus { get; set; }
    }
}
