/*
 * Reads a proof result: the quarter flag, the error code and text, a receipt, numeric and enum
 * results, a timestamp and a validity flag.
 */
using System;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiEvidenceResult
    {
        [JsonProperty("currentQuartal")]
        public bool CurrentQuartal { get; set; }

        /// <summary>
        /// Integer; it is 0 when the key is absent.
        /// </summary>
        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; }

        [JsonProperty("errorText")]
        public string ErrorText { get; set; }

        [JsonProperty("receipt")]
        public string Receipt { get; set; }

        [JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// No converter attribute is set, so Json.NET's default enum handling applies.
        /// </summary>
        [JsonProperty("resultStatus")]
        public TiEvidenceResultStatus ResultStatus { get; set; }

        /// <summary>
        /// A missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonProperty("valid")]
        public bool Valid { get; set; }
    }
}
