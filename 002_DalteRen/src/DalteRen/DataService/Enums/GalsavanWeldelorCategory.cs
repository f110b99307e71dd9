using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// WELDELOR categories
    /// </summary>
    public enum GalsavanWeldelorCategory {
        /// <summary>
        /// Green is 0 and the default. NotDefined below aliases None (5), so both names share one
        /// value.
        /// </summary>
        [Description("Gruen")]
        Green,
        [Description("GruenBerechnet")]
        GreenCalculate,
        [Description("Blau")]
        Blue,
        [Description("Orange")]
        Orange,
        [Description("Rot")]
        Red,
        /// <summary>
        /// No category
        /// </summary>
        [Description("Keine")]
        None,
        /// <summary>
        /// No category, same as None
        /// </summary>
        [Description("Keine")]
        NotDefined = None
    }
}
