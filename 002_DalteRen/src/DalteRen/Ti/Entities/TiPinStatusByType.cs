/*
 * Maps each PIN type key to its own TiPinStatus. Any key that is absent leaves its property null.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiPinStatusByType
    {
        /// <summary>
        /// These upper-case keys break from the camel case used elsewhere, so they must match the
        /// JSON exactly.
        /// </summary>
        [JsonProperty("MRPIN_AMTS")]
        public TiPinStatus MrPinAmts { get; set; }

        [JsonProperty("MRPIN_DPE")]
        public TiPinStatus MrPinDpe { get; set; }

        [JsonProperty("MRPIN_GDD")]
        public TiPinStatus MrPinGdd { get; set; }

        [JsonProperty("MRPIN_NFD")]
        public TiPinStatus MrPinNfd { get; set; }

        [JsonProperty("PIN_AMTS_REP")]
        public TiPinStatus PinAmtsRep { get; set; }

        [JsonProperty("PIN_CH")]
        public TiPinStatus PinCh { get; set; }

        [JsonProperty("PIN_QES")]
        public TiPinStatus PinQes { get; set; }

        [JsonProperty("PIN_SMC")]
        public TiPinStatus PinSmc { get; set; }
    }
}
