/*
 * Holds insured-person fields read from German JSON keys, all as plain strings.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiVersicherter
    {
        /// <summary>
        /// The birth date stays a string here, unlike TiErpPatient.DateOfBirth, which goes through
        /// a date converter.
        /// </summary>
        [JsonProperty("geburtsdatum")]
        public string Geburtsdatum { get; set; }

        [JsonProperty("geschlecht")]
        public string Geschlecht { get; set; }

        [JsonProperty("nachname")]
        public string Nachname { get; set; }

        [JsonProperty("namenszusatz")]
        public string Namenszusatz { get; set; }

        [JsonProperty("titel")]
        public string Titel { get; set; }

        [JsonProperty("versichertenID")]
        public string VersichertenID { get; set; }

        [JsonProperty("vorname")]
        public string Vorname { get; set; }

        [JsonProperty("vorsatzwort")]
        public string Vorsatzwort { get; set; }
    }
}
