/*
 * Holds a validity end as text and an integer status.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    public class TiZuzahlungsstatus
    {
        [JsonProperty("gueltigBis")]
        public string GueltigBis { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
