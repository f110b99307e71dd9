/*
 * Describes a medication identified by code, with a norm size, text, form and amount.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    /// Medication identified by its PZN
    /// </summary>
    public sealed class TiPznMedication : TiMedication
    {
        /// <summary>
        /// The key "normgroesse" maps to NormSize through the enum converter.
        /// </summary>
        [JsonProperty("normgroesse")]
        [JsonConverter(typeof(StringToEnumSerializer<TiNormSize>))]
        public TiNormSize NormSize { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("form")]
        public string Form { get; set; }

        /// <summary>
        /// A nested TiRatio object; it is null when absent.
        /// </summary>
        [JsonProperty("amount")]
        public TiRatio Amount { get; set; }
    }
}
