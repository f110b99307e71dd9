/*
 * Describes incident coverage: the provider type, parsed from a string, plus an alternative
 * insurance id and a name.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public sealed class TiIncidentCoverage
    {
        /// <summary>
        /// The property Type holds a TiInsuranceProvider converted from its string form.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(StringToEnumSerializer<TiInsuranceProvider>))]
        public TiInsuranceProvider Type { get; set; }

        [JsonProperty("alternativeInsuranceId")]
        public string AlternativeInsuranceId { get; set; }

        [JsonProperty("insuranceName")]
        public string InsuranceName { get; set; }
    }
}
