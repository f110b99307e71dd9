/*
 * Base for entities that carry an identifier and a UUID string.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiErpObject
    {
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Property Guid is a string read from key "uuid".
        /// </summary>
        [JsonProperty("uuid")]
        public string Guid { get; set; }
    }
}
