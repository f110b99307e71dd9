/*
 * Lists the amr types for annotations, each member carrying its German display label in a
 * Description attribute.
 */
using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// available amr types for annotations (dalteren.ts_annotations)
    /// </summary>
    public enum GalsavanAmrType {
        /// <summary>
        /// With no explicit values, members count from 0 in declaration order, so Amr1 is 0 and
        /// Unknown is 7, apart from the digits in the names.
        /// </summary>
        [Description("Anlage I")]
        Amr1,
        [Description("Anlage III")]
        Amr3,
        [Description("Therapiehinweise des G-BA")]
        Amr4,
        [Description("Verordnungsfähiges Medizinprodukt nach § 31 Abs. 1 Nr. 2 SGB V")]
        Amr5,
        [Description("Anlage VII Teil B Substitutionsausschluss")]
        Amr7,
        [Description("Anlage XII (Frühe) Nutzenbewertung nach § 35a SGB V")]
        Amr12,
        [Description("Praxisbesonderheiten")]
        PraxisBes,
        /// <summary>
        /// Unknown carries an empty Description, so it has no display label.
        /// </summary>
        [Description("")]
        Unknown
    }
}
