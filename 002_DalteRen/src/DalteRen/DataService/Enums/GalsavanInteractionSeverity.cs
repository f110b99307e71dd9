using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// interaction seriousnesses for drug interactions
    /// </summary>
    public enum GalsavanInteractionSeverity {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member. Severe through
        /// Therapeutical follow as 2 to 6.
        /// </summary>
        [Description("kontraindiziert")]
        Contraindicated = 1,
        /// <summary>
        /// severe / strong
        /// </summary>
        [Description("schwerwiegend")]
        Severe,
        /// <summary>
        /// moderate / medium
        /// </summary>
        [Description("moderat")]
        Moderate,
        [Description("gering")]
        Minimal,
        /// <summary>
        /// None is fixed at 999, so adding members here does not change its value.
        /// </summary>
        [Description("widersprüchlich")]
        Contradictory,
        /// <summary>
        /// therapeutically intended - deliberately -, no interactions
        /// </summary>
        [Description("therapeutisch")]
        Therapeutical,
        /// <summary>
        /// no interaction present
        /// </summary>
        [Description("keine Einschränkung")]
        None = 999
    }
}
