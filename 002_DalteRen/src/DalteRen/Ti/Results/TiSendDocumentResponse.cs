/*
 * Maps a send-document reply with a task id, an access code and HTML, data matrix, print and
 * bundle values, each held as a single string.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Results;

public sealed class TiSendDocumentResponse
{
    [JsonProperty("taskId")]
    public string TaskId { get; set; }

    [JsonProperty("accessCode")]
    public string AccessCode { get; set; }

    /// <summary>
    /// Unlike the print-document reply, the HTML and data matrix here are single strings, not
    /// arrays.
    /// </summary>
    [JsonProperty("html")]
    public string Html { get; set; }

    [JsonProperty("datamatrix")]
    public string DataMatrix { get; set; }

    [JsonProperty("print")]
    public string Print { get; set; }

    [JsonProperty("bundle")]
    public string Bundle { get; set; }
}
