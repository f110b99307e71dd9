/*
 * Holds one SOAP trace entry: a string code, a message and a nested TiTrace.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiSoapTraceInfo
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("errorTrace")]
        public TiTrace ErrorTrace { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
