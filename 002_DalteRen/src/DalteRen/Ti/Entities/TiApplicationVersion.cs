/*
 * Holds the architecture, build timestamp and version strings, each read from the JSON key named
 * in its attribute.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities;

public class TiApplicationVersion
{
    [JsonProperty("architecture")]
    public string Architecture { get; set; }

    [JsonProperty("buildtimestamp")]
    public string Buildtimestamp { get; set; }

    [JsonProperty("version")]
    public string Version { get; set; }
}
