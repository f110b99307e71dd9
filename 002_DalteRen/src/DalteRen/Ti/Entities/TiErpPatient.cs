/*
 * Describes a patient in a prescription. It maps JSON keys onto names that differ from the keys,
 * such as givenName to FirstName, surname to LastName and surnamePrefix to NamePrefixWord. The
 * birth date and the enums pass through custom converters. The class does not derive from
 * TiErpObject, so its identifier comes from "easytiUUID" instead.
 */
using System;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiErpPatient
    {
        /// <summary>
        /// StringToDateYmdDashSerializer handles this value in place of Json.NET's default date
        /// parsing.
        /// </summary>
        [JsonProperty("dateOfBirth")]
        [JsonConverter(typeof(StringToDateYmdDashSerializer))]
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Read from "easytiUUID", not from the "uuid" key used by TiErpObject.Guid.
        /// </summary>
        [JsonProperty("easytiUUID")]
        public string Guid { get; set; }

        [JsonProperty("gender")]
        [JsonConverter(typeof(StringToEnumSerializer<TiGender>))]
        public TiGender Gender { get; set; }

        [JsonProperty("givenName")]
        public string FirstName { get; set; }

        [JsonProperty("identifierType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiIdentifierType>))]
        public TiIdentifierType IdentifierType { get; set; }

        /// <summary>
        /// The JSON key is plural, but the property holds a single object.
        /// </summary>
        [JsonProperty("insuranceInformations")]
        public TiInsuranceInformation InsuranceInformation { get; set; }

        [JsonProperty("insurantId")]
        public string InsurantId { get; set; }

        [JsonProperty("streetAddress")]
        public TiAddress Address { get; set; }

        [JsonProperty("surname")]
        public string LastName { get; set; }

        [JsonProperty("surnamePrefix")]
        public string NamePrefixWord { get; set; }

        [JsonProperty("surnameSuffix")]
        public string NameSuffix { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
