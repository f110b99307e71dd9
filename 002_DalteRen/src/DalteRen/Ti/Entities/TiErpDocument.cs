using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation eines TI E-Dokuments.
    /// </summary>
    public sealed class TiErpDocument
    {
        /// <summary>
        ///     Eindeutiger Bezeichner des Dokuments.
        /// </summary>
        [JsonProperty("uuid")]
        public string Guid { get; set; }

        /// <summary>
        ///     Erstellungsdatum des Dokuments.
        /// </summary>
        [JsonProperty("creationDate")]
        public string CreationDate { get; set; }

        /// <summary>
        ///     Gesetzliche Grundlage.
        /// </summary>
        [JsonProperty("legalBasis")]
        [JsonConverter(typeof(StringToEnumSerializer<TiAsv>))]
        public TiAsv Asv { get; set; }

        /// <summary>
        ///     Verantwortlicher Arzt.
        /// </summary>
        [JsonProperty("practitionerUuid")]
        public string PractitionerGuid { get; set; }

        /// <summary>
        ///     Informationen des Arztes.
        /// </summary>
        [JsonProperty("attesterUuid")]
        public string PractitionerResponsibleGuid { get; set; }

        /// <summary>
        ///     Informationen der Organisation eines Arztes.
        /// </summary>
        [JsonProperty("organizationUuid")]
        public string OrganizationGuid { get; set; }

        /// <summary>
        ///     Eigentliche Dokument-Angaben.
        /// </summary>
        [JsonProperty("medicationRequest")]
        public TiErpPrescription MedicationRequest { get; set; }
    }
}
