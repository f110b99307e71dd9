using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// molecule types for product molecule
    /// </summary>
    public enum GalsavanMoleculeType {
        /// <summary>
        /// Wirkstoff
        /// </summary>
        [Description("Wirkstoff")]
        Active,
        /// <summary>
        /// BE
        /// </summary>
        [Description("BE")]
        BE,
        /// <summary>
        /// Farbstoff
        /// </summary>
        [Description("Farbstoff")]
        Color,
        /// <summary>
        /// Äquivalenzbestandteil
        /// </summary>
        [Description("Äquivalenz")]
        Equivalence,
        /// <summary>
        /// Nicht Wirkstoff (Hilfsstoff)
        /// </summary>
        [Description("Hilfsstoff")]
        Inactive,
        /// <summary>
        /// Inhaltsstoff/Zutat
        /// </summary>
        [Description("Inhaltsstoff/Zutaten")]
        Ingredient,
        /// <summary>
        /// Konservierungsmittel
        /// </summary>
        [Description("Konservierungsmittel")]
        Conservation,
        /// <summary>
        /// Ist entsprechend
        /// </summary>
        [Description("Entsprechend")]
        Corresponding,
        /// <summary>
        /// Extraktionsmittel
        /// </summary>
        [Description("Extraktionsmittel")]
        Extract,
        /// <summary>
        /// n/a
        /// </summary>
        [Description("")]
        Unknown
    }
}
