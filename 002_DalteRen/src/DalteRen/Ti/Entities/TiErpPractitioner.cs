using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation eines TI-Mitarbeiters.
    /// </summary>
    public class TiErpPractitioner : TiErpObject
    {
        /// <summary>
        ///     Nummer des ASV-Teams.
        /// </summary>
        [JsonProperty("asvTeamnumber")]
        public string AsvTeamnumber { get; set; }

        /// <summary>
        ///     Vorname des Arztes.
        /// </summary>
        [JsonProperty("givenName")]
        public string FirstName { get; set; }

        /// <summary>
        ///     Bezeichnung der Ident-Nr.
        /// </summary>
        [JsonProperty("identifierType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiPractitionerIdentifierType>))]
        public TiPractitionerIdentifierType IdentifierType { get; set; }

        /// <summary>
        ///     Fachliche Bezeichnung des Arztes.
        /// </summary>
        [JsonProperty("qualificationJobTitle")]
        public string QualificationJobTitle { get; set; }

        /// <summary>
        ///     Art der Facharztbestimmung durch das Ministerium.
        /// </summary>
        [JsonProperty("qualificationType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiQualificationType>))]
        public TiQualificationType QualificationType { get; set; }

        /// <summary>
        ///     Nachname des Arztes.
        /// </summary>
        [JsonProperty("surname")]
        public string LastName { get; set; }

        /// <summary>
        ///     Namenszusatz des Arztes.
        /// </summary>
        [JsonProperty("surnamePrefix")]
        public string NamePrefixWord { get; set; }

        /// <summary>
        ///     Namenszusatz des Arztes.
        /// </summary>
        [JsonProperty("surnameSuffix")]
        public string NameSuffix { get; set; }

        /// <summary>
        ///     Akademischer Grad.
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
