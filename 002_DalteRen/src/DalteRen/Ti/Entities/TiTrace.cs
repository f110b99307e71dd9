/*
 * Describes a trace entry with code, component type, detail, error text and type, event id,
 * instance, log reference and severity.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiTrace
    {
        /// <summary>
        /// Integer, unlike the string code in TiSoapTraceInfo; a non-numeric JSON value makes
        /// Json.NET throw while deserializing.
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("compType")]
        public string CompType { get; set; }

        /// <summary>
        /// Nested object; it is null when absent.
        /// </summary>
        [JsonProperty("detail")]
        public TiTraceDetail Detail { get; set; }

        [JsonProperty("errorText")]
        public string ErrorText { get; set; }

        [JsonProperty("errorType")]
        public string ErrorType { get; set; }

        [JsonProperty("eventID")]
        public string EventID { get; set; }

        [JsonProperty("instance")]
        public string Instance { get; set; }

        [JsonProperty("logReference")]
        public string LogReference { get; set; }

        [JsonProperty("severity")]
        public string Severity { get; set; }
    }
}
