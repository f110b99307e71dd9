/*
 * Reads the state of a comfort signature: whether it is active, its maximum and remaining use
 * counts, and its time values.
 */
using System;
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiComfortSignatureStatus
    {
        [JsonProperty("active")]
        public bool Active { get; set; }

        [JsonProperty("countMax")]
        public int CountMax { get; set; }

        [JsonProperty("countRemaining")]
        public int CountRemaining { get; set; }

        /// <summary>
        /// TimeMax is an integer, but TimeRemaining below is read as a DateTime, not as a count.
        /// </summary>
        [JsonProperty("timeMax")]
        public int TimeMax { get; set; }

        [JsonProperty("timeRemaining")]
        public DateTime TimeRemaining { get; set; }
    }
}
