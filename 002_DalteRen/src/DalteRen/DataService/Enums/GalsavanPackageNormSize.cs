using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// sizes according to the German law
    /// </summary>
    public enum GalsavanPackageNormSize {
        /// <summary>
        /// N1 - smallest sizes
        /// </summary>
        [GalsavanFramework.Data.Description2("N1")]
        [Description("N1")]
        N1,
        /// <summary>
        /// N2 - medium sizes
        /// </summary>
        [GalsavanFramework.Data.Description2("N2")]
        [Description("N2")]
        N2,
        /// <summary>
        /// N3 - largest sizes
        /// </summary>
        [GalsavanFramework.Data.Description2("N3")]
        [Description("N3")]
        N3,
        /// <summary>
        /// KP - clinic package
        /// </summary>
        [GalsavanFramework.Data.Description2("Klinikpackung")]
        [Description("KP")]
        ClinicalPackage,
        /// <summary>
        /// notP - no therapy conformity
        /// </summary>
        [GalsavanFramework.Data.Description2("Keine therapiegerechte Packungsgröße")]
        [Description("notP")]
        NoTherapeuticalConformity,
        /// <summary>
        /// KP and notP keep the short code in Description and the long text in Description2. N1 to
        /// N3 use the same code in both, and Unknown is empty in both.
        /// </summary>
        [Description("")]
        [GalsavanFramework.Data.Description2("")]
        Unknown
    }

}
