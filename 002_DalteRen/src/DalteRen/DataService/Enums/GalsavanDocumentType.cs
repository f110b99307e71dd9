using GalsavanFramework.Data;
using System.ComponentModel;

namespace DalteRen.DataService.Enums {
    /// <summary>
    /// available document types for products of DB: dalteren
    /// </summary>
    public enum GalsavanDocumentType {
        /// <summary>
        /// basisinformation
        /// </summary>
        [Description("Basisinformation")]
        [Description2("BI")]
        BasicInformation,
        /// <summary>
        /// fachinformation (Arzneimittel, Hilfsmitteln, OTC, NemF, Nahrungsergänzung)
        /// </summary>
        [Description("Fachinformation")]
        [Description2("SPC")]
        ExtendedInformation,
        /// <summary>
        /// fachinformation (Hilfsmitteln)
        /// </summary>
        [Description("Fachinformation")]
        [Description2("SPC")]
        ExtendedInformationOriginal,
        /// <summary>
        /// document for benefit assessment of the G-BA
        /// </summary>
        [Description("Beschlüsse des G-BA")]
        [Description2("BENIFIT_ASSESSMENT")]
        BenefitAssessment
    }
}
