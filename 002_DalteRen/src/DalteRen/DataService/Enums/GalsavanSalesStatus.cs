/*
 * Names a package's sales status, each member tagged with its German label through a Description
 * attribute.
 */
using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// sales status of a packages
    /// </summary>
    public enum GalsavanSalesStatus {
        [Description("Im Vertrieb")]
        OnMarket,
        [Description("Außer Vertrieb")]
        OffMarket,
        [Description("Rückruf")]
        Recalled,
        [Description("Zurückgezogen")]
        Withdrawn,
        [Description("Eingestellt")]
        Discontinued,
        /// <summary>
        /// Unknown has an empty Description and, with implicit numbering, the value 5.
        /// </summary>
        [Description("")]
        Unknown
    }
}
