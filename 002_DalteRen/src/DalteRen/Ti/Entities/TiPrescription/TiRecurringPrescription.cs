/*
 * Pairs a repetition ratio with its validity period for a recurring prescription.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiRecurringPrescription
    {
        /// <summary>
        /// Property names differ from the keys "valueRatio" and "valuePeriod".
        /// </summary>
        [JsonProperty("valueRatio")]
        public TiRecurringPrescriptionRatio Ratio { get; set; }

        [JsonProperty("valuePeriod")]
        public TiPeriod Period { get; set; }
    }
}
