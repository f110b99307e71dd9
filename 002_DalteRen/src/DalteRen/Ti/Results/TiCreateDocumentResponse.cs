/*
 * Maps a create-document reply with an identifier string, a document type and a creation time kept
 * as a raw integer array.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Results;

internal sealed class TiCreateDocumentResponse
{
    [JsonProperty("uuid")]
    public string Guid { get; set; }

    [JsonProperty("docType")]
    public string Type { get; set; }

    [JsonProperty("creationTime")]
    public int[] CreationTime { get; set; }
}
