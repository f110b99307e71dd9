/*
 * Holds status text, a timestamp and a version string for one read.
 */
using System;
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiVsdmStatus
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// A missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
