using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// dispensing type of the package (from PZNAK)
    /// </summary>
    public enum GalsavanDispensingType {
        /// <summary>
        /// Nicht ApoPfl.
        /// </summary>
        [Description("Nicht ApoPfl.")]
        Free,
        /// <summary>
        /// ApoPfl.
        /// </summary>
        [Description("ApoPfl.")]
        Pharmacy,
        /// <summary>
        /// Rezeptpfl.
        /// </summary>
        [Description("Rezeptpfl.")]
        Prescription,
        /// <summary>
        /// BTM
        /// </summary>
        [Description("BtM")]
        Narcotic,
        /// <summary>
        /// unknown
        /// </summary>
        [Description("")]
        Unknown
    }
}
