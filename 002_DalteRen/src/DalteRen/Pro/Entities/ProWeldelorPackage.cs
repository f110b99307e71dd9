/*
 * Maps one package from JSON with lower-case keys: name, PZN, category, manufacturer, size,
 * prices, strength, sort order, nested notifications and several bool flags. Prices stay strings,
 * so any arithmetic must parse them first.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProWeldelorPackage : ProEntity
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("pzn")]
        public string Pzn { get; set; }

        /// <summary>
        /// The bool flags are not nullable: a missing key leaves false, and a JSON null fails
        /// conversion in Json.NET by default.
        /// </summary>
        [JsonProperty("istnegativliste")]
        public bool IsNegative { get; set; }

        [JsonProperty("arzneimittelkategorie")]
        public string WeldelorCategoryName { get; set; }

        [JsonProperty("herstellername")]
        public string CompanyName { get; set; }

        [JsonProperty("ausservertrieb")]
        public bool IsExceptDistribution { get; set; }

        [JsonProperty("packungsgroesse")]
        public string PackageSize { get; set; }

        [JsonProperty("istotc")]
        public bool IsOtc { get; set; }

        /// <summary>
        /// Nullable, so a missing sort key leaves null rather than zero.
        /// </summary>
        [JsonProperty("sortierung")]
        public int? Sorting { get; set; }

        [JsonProperty("preis")]
        public string Price { get; set; }

        [JsonProperty("wirkstaerke")]
        public string Efficacy { get; set; }

        /// <summary>
        /// The nested object's own key is meldung, singular, while this key is meldungen.
        /// </summary>
        [JsonProperty("meldungen")]
        public ProWeldelorNotification Notification { get; set; }

        [JsonProperty("festbetrag")]
        public string PriceFixed { get; set; }

        [JsonProperty("istbtm")]
        public bool IsBtm { get; set; }

        [JsonProperty("istlifestyle")]
        public bool IsLifestyle { get; set; }

        [JsonProperty("zuzahlung")]
        public string PricePatientPayment { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProWeldelorPackage>("pzn = {0}", Pzn);
    }
}
