using System;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation eines TI E-Rezepts.
    /// </summary>
    public sealed class TiErpPrescription
    {
        /// <summary>
        ///     Erstellungsdatum.
        /// </summary>
        [JsonProperty("authoredOn")]
        [JsonConverter(typeof(StringToDateYmdDashSerializer))]
        public DateTime AuthoredOn { get; set; }

        /// <summary>
        ///     Gebühreneinzug.
        /// </summary>
        [JsonProperty("statusCoPayment")]
        [JsonConverter(typeof(StringToEnumSerializer<TiPayment>))]
        public TiPayment Payment { get; set; }

        /// <summary>
        ///     Notfall.
        /// </summary>
        [JsonProperty("noctu")]
        public bool Emergency { get; set; }

        /// <summary>
        ///     Begünstigung Wehrdienst, Zivildienst, Sozialdienst und Gewaltopferentschädigung (§ 25, § 26 BVG).
        /// </summary>
        [JsonProperty("bvg")]
        public bool Bvg { get; set; }

        /// <summary>
        ///     Informationen zum Unfall.
        /// </summary>
        [JsonProperty("accident")]
        public TiAccident Accident { get; set; }

        /// <summary>
        ///     Informationen zu den zusätzlichen Rezepten bei einer Mehrfachverordnung.
        /// </summary>
        [JsonProperty("mehrfachverordnung")]
        public TiRecurringPrescription RecurringPrescription { get; set; }

        /// <summary>
        ///     Verordnetes Medikament.
        /// </summary>
        [JsonProperty("medication")]
        public TiMedication Medication { get; set; }

        /// <summary>
        ///     Versicherungsdaten.
        /// </summary>
        [JsonProperty("insurance")]
        public TiIncidentCoverage Insurance { get; set; }

        /// <summary>
        ///     Notiz.
        /// </summary>
        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        ///     Einnahmehinweis.
        /// </summary>
        [JsonProperty("dosageInstruction")]
        public string DosageInstruction { get; set; }

        /// <summary>
        ///     Anwendungshinweise für den Patienten.
        /// </summary>
        [JsonProperty("patientInstruction")]
        public string PatientInstruction { get; set; }

        /// <summary>
        ///     Gültigkeitsdauer des Rezepts.
        /// </summary>
        [JsonProperty("validityPeriod")]
        public TiPeriod Validity { get; set; }

        /// <summary>
        ///     Packungsanzahl.
        /// </summary>
        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        /// <summary>
        ///     Ersatzverordnung.
        /// </summary>
        [JsonProperty("substitutionAllowed")]
        public bool SubstitutionAllowed { get; set; }
    }
}
