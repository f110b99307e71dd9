/*
 * Holds one document and its content, with state and type converted from strings to enums.
 * Metadata and content travel together in one JSON object.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiDocumentWithContent
    {
        /// <summary>
        /// Holds the content text exactly as received; nothing here decodes it.
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// Attribute order does not matter, and the converter maps the JSON string onto TiDocState.
        /// </summary>
        [JsonConverter(typeof(StringToEnumSerializer<TiDocState>))]
        [JsonProperty("docState")]
        public TiDocState DocState { get; set; }

        [JsonConverter(typeof(StringToEnumSerializer<TiDocType>))]
        [JsonProperty("docType")]
        public TiDocType DocType { get; set; }

        [JsonProperty("easytiDocumentUUID")]
        public string EasytiDocumentUUID { get; set; }

        [JsonProperty("filename")]
        public string Filename { get; set; }
    }
}
