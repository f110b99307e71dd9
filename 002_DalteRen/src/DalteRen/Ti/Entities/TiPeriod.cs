using System;
using Newtonsoft.Json;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Zeitspanne, z.B. Gültigkeitsdauer des Rezepts.
    /// </summary>
    public sealed class TiPeriod
    {
        /// <summary>
        ///     Beginn.
        /// </summary>
        [JsonProperty("start")]
        [JsonConverter(typeof(StringToDateYmdDashSerializer))]
        public DateTime? Start { get; set; }

        /// <summary>
        ///     Ende.
        /// </summary>
        [JsonProperty("end")]
        [JsonConverter(typeof(StringToDateYmdDashSerializer))]
        public DateTime? End { get; set; }
    }
}
