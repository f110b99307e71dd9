/*
 * Holds the numerator and denominator of a recurring prescription.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiRecurringPrescriptionRatio
    {
        [JsonProperty("numerator")]
        public int Numerator { get; set; }

        /// <summary>
        /// Defaults to 0 when the key is missing, so guard against it before dividing.
        /// </summary>
        [JsonProperty("denominator")]
        public int Denominator { get; set; }
    }
}
