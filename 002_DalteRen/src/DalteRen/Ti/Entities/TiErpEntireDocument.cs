/*
 * Holds a whole prescription document. It combines the attester, practitioner, organization,
 * patient and medication request with a creation date and an identifier. Only the legal basis goes
 * through a string-to-enum converter.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiErpEntireDocument
    {
        /// <summary>
        /// Attester and Practitioner share the type TiErpPractitioner.
        /// </summary>
        [JsonProperty("attester")]
        public TiErpPractitioner Attester { get; set; }

        [JsonProperty("creationDate")]
        public string CreationDate { get; set; }

        /// <summary>
        /// The C# name Asv differs from the JSON key "legalBasis".
        /// </summary>
        [JsonProperty("legalBasis")]
        [JsonConverter(typeof(StringToEnumSerializer<TiAsv>))]
        public TiAsv Asv { get; set; }

        [JsonProperty("medicationRequest")]
        public TiErpPrescription MedicationRequest { get; set; }

        [JsonProperty("organization")]
        public TiErpOrganization Organization { get; set; }

        [JsonProperty("patient")]
        public TiErpPatient Patient { get; set; }

        [JsonProperty("practitioner")]
        public TiErpPractitioner Practitioner { get; set; }

        /// <summary>
        /// Kept as a string, not as System.Guid.
        /// </summary>
        [JsonProperty("uuid")]
        public string Uuid { get; set; }
    }
}
