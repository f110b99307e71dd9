/*
 * Adds free text and a form description to the shared medication fields.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    /// Free text medication
    /// </summary>
    public sealed class TiFreeTextMedication : TiMedication
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("form")]
        public string Form { get; set; }
    }
}
