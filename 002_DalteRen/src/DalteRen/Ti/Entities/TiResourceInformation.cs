/*
 * Wraps the connector status under key "connector".
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiResourceInformation
    {
        [JsonProperty("connector")]
        public TiConnectorStatus Connector { get; set; }
    }
}
