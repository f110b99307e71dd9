using System;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation des Unfallschein in der Telematik-Infrastruktur.
    /// </summary>
    public sealed class TiAccident
    {
        /// <summary>
        ///     Der erlaubte Wert für diese Eigenschaft.
        /// </summary>
        [JsonProperty("unfallkennzeichen")]
        [JsonConverter(typeof(StringToEnumSerializer<TiAccidentType>))]
        public TiAccidentType Type { get; set; }

        /// <summary>
        ///     Ort des Unfalls. Straße, Postleitzahl, Stadt
        /// </summary>
        [JsonProperty("unfallbetrieb")]
        public string AccidentPlace { get; set; }

        /// <summary>
        ///     Unfalldatum.
        /// </summary>
        [JsonProperty("unfalltag")]
        [JsonConverter(typeof(StringToDateYmdDashSerializer))]
        public DateTime? AccidentDate { get; set; }
    }
}
