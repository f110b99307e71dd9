/*
 * Maps the JSON error body the Dalverex API returns on failure; the client reads ErrorCode to
 * choose results and logs the status, property and code.
 */
using Newtonsoft.Json;

namespace DalteRen.Dalverex.Entities
{
    internal sealed class DalverexErrorResponse
    {
        [JsonProperty("status")]
        public int ResponseStatusCode { get; set; }

        [JsonProperty("property")]
        public string Property { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("devMessage")]
        public string DevMessage { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }
    }
}
