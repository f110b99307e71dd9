/*
 * Describes package notifications in two classes: ProWeldelorNotification wraps the meldung array,
 * and each entry in it holds nullable type, logic and content strings.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProWeldelorNotificationData : ProEntity
    {
        [JsonProperty("typ")]
        public string? Typ { get; set; }

        [JsonProperty("logik")]
        public string? Logic { get; set; }

        [JsonProperty("inhalt")]
        public string? Content { get; set; }
    }
    internal sealed class ProWeldelorNotification : ProEntity
    {
        [JsonProperty("meldung")]
        public ProWeldelorNotificationData[] NotificationDataCollection { get; set; }
    }
}
