/*
 * Describes one validation error with a title, a pointer and a type.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;

namespace DalteRen.Ti.Entities
{
    public sealed class TiValidationError
    {
        [JsonProperty("title")]
        public string Title { get; set; }


        [JsonProperty("pointer")]
        public string Pointer { get; set; }


        /// <summary>
        /// The enum is read with Json.NET's default handling, since no converter attribute is set.
        /// </summary>
        [JsonProperty("type")]
        public TiValidationErrorType Type { get; set; }
    }
}
