/*
 * Holds the access token read from the JSON key "Access_token".
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public sealed class TiAccess
    {
        [JsonProperty("Access_token")]
        public string AccessToken { get; set; }
    }
}
