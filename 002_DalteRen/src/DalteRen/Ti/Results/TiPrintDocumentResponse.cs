/*
 * Maps a print-document reply in which the HTML and data matrix arrive as string arrays and the
 * print value as one string.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Results;

internal sealed class TiPrintDocumentResponse
{
    [JsonProperty("html")]
    public string[] Html { get; set; }

    [JsonProperty("datamatrix")]
    public string[] DataMatrix { get; set; }

    [JsonProperty("print")]
    public string Print { get; set; }
}
