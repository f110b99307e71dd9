/*
 * Organization entity that extends TiErpOrganization with a Telematik ID and can be built by
 * copying an existing TiErpOrganization.
 */
using Newtonsoft.Json;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation einer Einrichtung in der Telematik-Infrastruktur.
    /// </summary>
    public sealed class TiOrganization : TiErpOrganization
    {
        /// <summary>
        ///     Telematik-ID der Einrichtung.
        /// </summary>
        [JsonProperty("telematikID")]
        public string TelematikId { get; set; }

        public TiOrganization()
        {

        }

        /// <summary>
        /// Copies the identifier, type, name and contact fields from the source and leaves
        /// TelematikId unset; a null source throws at the first property read.
        /// </summary>
        public TiOrganization(TiErpOrganization tiErpOrganization)
        {
            Identifier = tiErpOrganization.Identifier;
            IdentifierType = tiErpOrganization.IdentifierType;
            Name = tiErpOrganization.Name;
            Phone = tiErpOrganization.Phone;
            Fax = tiErpOrganization.Fax;
            Email = tiErpOrganization.Email;
            // The address is rebuilt as a new TiAddress, so the copy does not share the source's
            // address object; a null source address leaves Address unset.
            if (tiErpOrganization.Address != null)
            {
                Address = new TiAddress
                {
                    Street = tiErpOrganization.Address.Street,
                    HouseNumber = tiErpOrganization.Address.HouseNumber,
                    AddressSuffix = tiErpOrganization.Address.AddressSuffix,
                    ZipCode = tiErpOrganization.Address.ZipCode,
                    City = tiErpOrganization.Address.City,
                    LandCode = tiErpOrganization.Address.LandCode
                };
            }
        }
    }
}
