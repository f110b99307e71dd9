/*
 * Abstract base that carries medication type, category and vaccine flag. Json.NET cannot create it
 * directly, so JSON is read into a derived class such as TiPznMedication or TiFreeTextMedication.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public abstract class TiMedication
    {
        /// <summary>
        /// The property Type is read from the key "medicationType" through the string-to-enum
        /// converter.
        /// </summary>
        [JsonProperty("medicationType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiMedicationType>))]
        public TiMedicationType Type { get; set; }

        [JsonProperty("category")]
        [JsonConverter(typeof(StringToEnumSerializer<TiMedicationCategory>))]
        public TiMedicationCategory Category { get; set; }

        /// <summary>
        /// Defaults to false when the key is absent.
        /// </summary>
        [JsonProperty("vaccine")]
        public bool Vaccine { get; set; }
    }
}
