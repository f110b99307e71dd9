using Newtonsoft.Json;
using DalteRen.Ti.Enums;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Anschrift einer Entität.
    /// </summary>
    public sealed class TiAddress
    {
        /// <summary>
        ///     Straße.
        /// </summary>
        [JsonProperty("street")]
        public string Street { get; set; }

        /// <summary>
        ///     Hausnummer.
        /// </summary>
        [JsonProperty("houseNumber")]
        public string HouseNumber { get; set; }

        /// <summary>
        ///     Adresszusatz.
        /// </summary>
        [JsonProperty("additionalAddress")]
        public string AddressSuffix { get; set; }

        /// <summary>
        ///     Postzahl.
        /// </summary>
        [JsonProperty("postcode")]
        public string ZipCode { get; set; }

        /// <summary>
        ///     Ort.
        /// </summary>
        [JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        ///     Ländercode.
        /// </summary>
        [JsonProperty("landCode")]
        public string LandCode { get; set; }
    }
}
