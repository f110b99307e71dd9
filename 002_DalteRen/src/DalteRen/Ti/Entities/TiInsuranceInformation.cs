using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation der elektronischen Versicherungsbescheinigungen der Telematik-Infrastruktur (Krankenversicherung,
    ///     Unfallversicherung, BVG-Anspruchsbestimmung.
    /// </summary>
    public sealed class TiInsuranceInformation
    {
        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("besonderePersonengruppe")]
        public string Bpg { get; set; }

        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("billingInsuranceId")]
        public string BillingInsuranceId { get; set; }

        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("billingInsuranceName")]
        public string BillingInsuranceName { get; set; }

        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("dmpKennzeichen")]
        public string Dmp { get; set; }

        /// <summary>
        ///     Wert für die Krankenversicherungsinformationen des E-Rezepts: Krankenversicherungskennung.
        /// </summary>
        [JsonProperty("insuranceId")]
        public string Iknr { get; set; }

        /// <summary>
        ///     Krankenversicherungsname wird für die Zuordnung des Rezepts benötigt.
        /// </summary>
        [JsonProperty("insuranceName")]
        public string InsuranceName { get; set; }

        /// <summary>
        ///     GKV (public) / PKV (private) - muss gemäß Abrechnungs-Standard übergeben werden.
        /// </summary>
        [JsonProperty("insuranceType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiInsuranceProvider>))]
        public TiInsuranceProvider InsuranceProvider { get; set; }

        /// <summary>
        ///     Gültigkeitsdauer der Versicherung.
        /// </summary>
        [JsonProperty("period")]
        public TiPeriod InsuranceDate { get; set; }

        /// <summary>
        ///     Versichertenart.
        /// </summary>
        [JsonProperty("versichertenart")]
        [JsonConverter(typeof(StringToEnumSerializer<TiInsuranceType>))]
        public TiInsuranceType InsuranceType { get; set; }

        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("zuzahlungsBefreit")]
        public bool Payment { get; set; }

        /// <summary>
        ///     Wert für die Abrechnung
        /// </summary>
        [JsonProperty("wop")]
        [JsonConverter(typeof(StringToEnumSerializer<TiWop>))]
        public TiWop Wop { get; set; }
    }
}
