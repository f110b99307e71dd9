using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    /// Ratio of medication, amount of medicaments in medicine
    /// </summary>
    public sealed class TiRatio : TiMedication
    {
        /// <summary>
        /// Value is an int, so only whole amounts can be held.
        /// </summary>
        [JsonProperty("value")]
        public int Value { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
