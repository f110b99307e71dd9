using GalsavanFramework.Data;
using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// patient gender
    /// </summary>
    public enum GalsavanMedPlanPatientGender {
        /// <summary>
        /// unassigned
        /// </summary>
        [Description("")]
        [Description2((string) null)]
        None,
        /// <summary>
        /// male
        /// </summary>
        [Description("M")]
        [Description2("M")]
        Male,
        /// <summary>
        /// female
        /// </summary>
        [Description("W")]
        [Description2("W")]
        Female,
        /// <summary>
        /// diverse
        /// </summary>
        [Description("divers")]
        [Description2("D")]
        Diverse,
        /// <summary>
        /// unknown
        /// </summary>
        [Description("unbestimmt")]
        [Description2("X")]
        Unknown
    }
}
