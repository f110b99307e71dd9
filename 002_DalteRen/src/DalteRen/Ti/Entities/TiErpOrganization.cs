/*
 * Describes an organization and inherits Identifier and Guid from TiErpObject. It adds contact
 * details, an address and an identifier type parsed from a string.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiErpOrganization : TiErpObject
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("fax")]
        public string Fax { get; set; }

        /// <summary>
        /// Converted through StringToEnumSerializer, unlike the plain string fields around it.
        /// </summary>
        [JsonProperty("identifierType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiOrganizationIdentifierType>))]
        public TiOrganizationIdentifierType IdentifierType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Address is read from key "streetAddress" and Phone from key "telephone".
        /// </summary>
        [JsonProperty("streetAddress")]
        public TiAddress Address { get; set; }

        [JsonProperty("telephone")]
        public string Phone { get; set; }
    }
}
