/*
 * Wraps one nested connection status object found under the VPN status JSON key.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities;

public class TiConnectorStatus
{
    [JsonProperty("vpnTiStatus")]
    public TiConnectionStatus VpnTiStatus { get; set; }
}
