/*
 * Holds the PIN status and the number of tries left for one PIN.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiPinStatus
    {
        [JsonProperty("leftTries")]
        public int LeftTries { get; set; }

        /// <summary>
        /// Fully qualified to pick the enum over this entity class.
        /// </summary>
        [JsonProperty("status")]
        public DalteRen.Ti.Enums.TiPinStatus Status { get; set; }
    }
}
