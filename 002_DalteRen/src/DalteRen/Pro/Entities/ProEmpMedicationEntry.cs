/*
 * Maps one medication row of a carrier block from JSON: drug and active substance names, PZN,
 * dose, schedule, pharmaceutical form, code systems, free text, dates and flags. Every value is
 * kept as a string, so no number, date or flag is parsed or checked here; callers convert what
 * they need.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProEmpMedicationEntry : ProEntity
    {
        [JsonProperty("ACTIVESUBSTANCENAME")]
        public string? ActiveSubstanceName { get; set; }
        [JsonProperty("DOSAGESCHEDULE")]
        public string? DosageSchedule { get; set; }
        [JsonProperty("DOSEQUANTITY")]
        public string? DoseQuantity { get; set; }
        [JsonProperty("DOSEQUANTITYCODE")]
        public string? DoseQuantityCode { get; set; }
        [JsonProperty("DRUGNAME")]
        public string? DrugName { get; set; }
        /// <summary>
        /// Pzn and EntryType are the only properties here without a nullable annotation, which
        /// marks them as expected in every entry.
        /// </summary>
        [JsonProperty("PZN")]
        public string Pzn { get; set; }
        [JsonProperty("ENTRYTYPE")]
        public string EntryType { get; set; }
        [JsonProperty("FREETEXT")]
        public string? FreeText { get; set; }
        [JsonProperty("OBSERVATION")]
        public string? Observation { get; set; }
        [JsonProperty("PHARMFORM")]
        public string? Pharmform { get; set; }
        [JsonProperty("PHARMFORMCODE")]
        public string? PharmformCode { get; set; }
        [JsonProperty("REFERENCE")]
        public string? Reference { get; set; }
        [JsonProperty("STRENGTH")]
        public string? Strength { get; set; }
        [JsonProperty("SUBHEADING")]
        public string? SubHeading { get; set; }
        [JsonProperty("SUBHEADINGCODE")]
        public string? SubHeadingCode { get; set; }
        [JsonProperty("BINDTEXT")]
        public string? BindText { get; set; }
        [JsonProperty("PZNCODESYSTEM")]
        public string? PznCodeSystem { get; set; }
        [JsonProperty("APPLICATIONFORMCODESYSTEM")]
        public string? ApplicationFormCodeSystem { get; set; }
        [JsonProperty("DOSAGEUNITCODESYSTEM")]
        public string? DosageUnitCodeSystem { get; set; }
        [JsonProperty("PERMANENTMEDICATION")]
        public string? PermanentMedication { get; set; }
        /// <summary>
        /// The three date fields stay raw strings, so their format is whatever the JSON supplies.
        /// </summary>
        [JsonProperty("ENDOFMEDICATIONDATE")]
        public string? EndOfMedicationDate { get; set; }
        [JsonProperty("FIRSTENTRYDATE")]
        public string? FirstEntryDate { get; set; }
        [JsonProperty("LASTCHANGEDATE")]
        public string? LastChangeDate { get; set; }
        [JsonProperty("COMMENT")]
        public string? Comment { get; set; }
        /// <summary>
        /// PrintMedication and Historized are strings too, not bools, so a check must compare the
        /// text that arrives.
        /// </summary>
        [JsonProperty("PRINTMEDICATION")]
        public string? PrintMedication { get; set; }
        [JsonProperty("HISTORIZED")]
        public string? Historized { get; set; }
        /// <summary>
        /// This key is camel-case, unlike the upper-case keys above. Serialization writes the
        /// attribute text exactly, so it must not be changed to match the others.
        /// </summary>
        [JsonProperty("subheadingCodeSystem")]
        public string? SubheadingCodeSystem { get; set; }

        /// <summary>
        /// The debugger summary shows only the quoted entry type, not the drug or the PZN.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpMedicationEntry>("ENTRYTYPE = {0}",
            new GalsavanFramework.Text.QuotedString(EntryType));
    }
}
