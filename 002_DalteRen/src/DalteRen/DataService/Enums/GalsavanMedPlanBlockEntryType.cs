using GalsavanFramework.Data;
using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// enum for available types of a MedPlan block entry
    /// => (SELECT * FROM medplanblockentrytypes ORDER BY type_id)
    /// </summary>
    public enum GalsavanMedPlanBlockEntryType {
        /// <summary>
        /// Members are numbered 0 to 5 in declaration order, which the summary ties to type_id
        /// order. Reordering them changes that mapping.
        /// </summary>
        [Description("Fertigarzneimittel")]
        [Description2("LABELEDDRUG")]
        LabeledDrug,
        [Description("Wirkstoffverordnung")]
        [Description2("ACTIVESUBSTANCE")]
        ActiveSubstance,
        [Description("Rezeptur")]
        [Description2("PRESCRIPTION")]
        Prescription,
        [Description("Überschrift")]
        [Description2("HEADING")]
        Header,
        [Description("Freitextzeile")]
        [Description2("FREETEXT")]
        FreeText,
        /// <summary>
        /// Drug and Pzn below alias LabeledDrug (0), so ToString on 0 may return any of the three
        /// names.
        /// </summary>
        [Description("")]
        [Description2("")]
        Unknown,
        /// <summary>
        /// drug entry (with or without PZN), same as LabeledDrug
        /// </summary>
        [Description("Fertigarzneimittel")]
        [Description2("LABELEDDRUG")]
        Drug = LabeledDrug,
        /// <summary>
        /// drug entry identified by its PZN, same as LabeledDrug
        /// </summary>
        [Description("Fertigarzneimittel")]
        [Description2("LABELEDDRUG")]
        Pzn = LabeledDrug
    }
}
