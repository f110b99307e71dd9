/*
 * Reports the outcome of a PIN operation along with the number of tries left.
 */
using Newtonsoft.Json;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiPinOperationResult
    {
        [JsonProperty("leftTries")]
        public int LeftTries { get; set; }

        /// <summary>
        /// Fully qualified because an entity class has the same name as the enum.
        /// </summary>
        [JsonProperty("result")]
        [JsonConverter(typeof(StringToEnumSerializer<DalteRen.Ti.Enums.TiPinOperationResult>))]
        public DalteRen.Ti.Enums.TiPinOperationResult Result { get; set; }
    }
}
