/*
 * Carries a connection status string and its DateTime timestamp, each mapped from the named JSON
 * key.
 */
using System;
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities;

public class TiConnectionStatus
{
    [JsonProperty("connectionStatus")]
    public string ConnectionStatus { get; set; }

    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; }
}
