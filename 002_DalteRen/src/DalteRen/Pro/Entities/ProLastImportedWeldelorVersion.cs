/*
 * Carries the last imported Weldelor version and a status code, both nullable strings read from
 * camel-case JSON keys.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProLastImportedWeldelorVersion : ProEntity
    {
        [JsonProperty("lastImportedWeldelorVersion")]
        public string? LastImportedWeldelorVersion { get; set; }
        [JsonProperty("statusCode")]
        public string? StatusCode { get; set; }
    }
}
