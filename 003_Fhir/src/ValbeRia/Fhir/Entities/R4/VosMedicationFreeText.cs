/*
 * Base medication entry for prescriptions or packages outside the specifications. It holds general
 * data (category, vaccine and over-the-counter flags, description, form) and aid directory (HMV)
 * fields. Its extension and system URLs are static, so derived classes such as VosMedicationPZN
 * and, through it, VosMedicationDiga use them unqualified. Profile and CodeDescription are virtual
 * for subclasses to replace. GetHashCode covers only the instance fields declared here.
 */
using Newtonsoft.Json;

using GalsavanFramework;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// This entry is mainly used for prescriptions or packages outside the specifications
    /// </summary>
    public class VosMedicationFreeText : VosEntry
    {
        /// <summary>
        /// Virtual so each subclass reports its own profile; VosMedicationPZN and VosMedicationDiga
        /// both override it.
        /// </summary>
        public virtual string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Medication_FreeText";

        
        #region General
        /// <summary>
        /// Extension carrying MedicationCategoryCode, whose documented codes run from "00" to "04".
        /// </summary>
        public static string ExtensionUrlMedicationCategory => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_Medication_Category";
        /// <summary>
        /// Only: "00", "01", "02", "03", "04"
        /// </summary>
        public static string SystemUrlMedicationCategory => "https://fhir.kbv.de/CodeSystem/KBV_CS_ERP_Medication_Category";
        /// <summary>
        /// Extension URLs for IsMedicationVaccine and IsOverTheCounter; both flags are nullable, so
        /// an absent value stays distinct from false.
        /// </summary>
        public static string ExtensionUrlMedicationVaccine => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_Medication_Vaccine";
        public static string ExtensionUrlIsOverTheCounter => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_Medication_isOverTheCounter";
        public static string SystemUrlDescription => "https://fhir.kbv.de/CodeSystem/KBV_CS_ERP_Medication_Type";
        /// <summary>
        /// Base code value; it is virtual so a subclass can return a different code, though none of
        /// the shown subclasses does.
        /// </summary>
        public virtual string CodeDescription => "freitext";


        /// <summary>
        /// "00", "01", "02" ,"03" or "04"
        /// </summary>
        public VosMedicationCategoryCode? MedicationCategoryCode { get; set; }
        public bool? IsMedicationVaccine { get; set; }
        public bool? IsOverTheCounter { get; set; }
        /// <summary>
        /// Is used as the DisplayText/Name in the Medication element
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Art des Arzneimittels (z. B. flüssiger Arzneistoff)
        /// </summary>
        public string Form { get; set; }
        #endregion

        #region HMV / Hilfsmittelverzeichnis
        /// <summary>
        /// A full extension URL, unlike the five names after it, which are bare keys rather than
        /// URLs.
        /// </summary>
        public static string ExtensionUrlNormSize => "http://fhir.de/StructureDefinition/normgroesse";
        public static string SystemUrlHmvProductCode => "HmvProductCode";
        public static string SystemUrlHmvClassificationCode => "HmvClassificationCode";
        public static string ExtensionUrlHmvPeriod => "HmvPeriod";
        public static string ExtensionUrlHmvCondition => "HmvCondition";
        public static string ExtensionUrlHmvJustification => "HmvJustification";

        /// <summary>
        /// Nur relevant, wenn VosMedicationRequest.Hmv == true gesetzt ist
        /// </summary>
        public int? HmvProductCode { get; set; }
        /// <summary>
        /// Nur relevant, wenn VosMedicationRequest.Hmv == true gesetzt ist
        /// </summary>
        public string HmvClassificationCode { get; set; }
        /// <summary>
        /// Specific to Exports for the HMV
        /// </summary>
        public string HmvProductName { get; set; }
        /// <summary>
        /// Manche Hilfsmittel haben besondere Angaben für die Nutzungszeit
        /// </summary>
        public string HmvPeriod { get; set; }
        /// <summary>
        /// Schluesseldatei.htm to Item 46a,b ... etc
        /// </summary>
        public string HmvCondition { get; set; }
        /// <summary>
        /// Anwendungsbegründungen sind (manchmal) verpflichtend. Details in der Schluesseldatei.htm unter "Begründungspflicht"
        /// </summary>
        public string HmvJustification { get; set; }
        #endregion

        #region DiGA - Extension URLs (Unterelemente von ExtensionUrlMedicationPZNDiGA)
        /// <summary>
        /// Extension URLs for the DiGA data that VosMedicationDiga carries; declaring them on this
        /// base makes them reachable from any medication subtype.
        /// </summary>
        public static string ExtensionUrlDigaCode => "http://solnorex.de/fhir/StructureDefinition/diga-code";
        public static string ExtensionUrlDigaExpectedStartOfReimbursementFrom => "http://solnorex.de/fhir/StructureDefinition/diga-expected-start-of-reimbursement-from";
        public static string ExtensionUrlDigaExpectedStartOfReimbursementTo => "http://solnorex.de/fhir/StructureDefinition/diga-expected-start-of-reimbursement-to";
        public static string ExtensionUrlDigaDispensable => "http://solnorex.de/fhir/StructureDefinition/diga-dispensable";
        public static string ExtensionUrlDigaAdditionalInformation => "http://solnorex.de/fhir/StructureDefinition/diga-additional-information";
        public static string ExtensionUrlDigaBillableContents => "http://solnorex.de/fhir/StructureDefinition/diga-billable-contents";
        public static string ExtensionUrlDigaVersions => "http://solnorex.de/fhir/StructureDefinition/diga-versions";
        /// <summary>
        /// The status URL groups the permanent and temporary markers, which line up with the two
        /// flags of VosMedicationDigaStatus.
        /// </summary>
        public static string ExtensionUrlDigaelementStatus => "http://solnorex.de/fhir/StructureDefinition/digaelement-status";
        public static string ExtensionUrlDigaelementStatusStatusPermanent => "http://solnorex.de/fhir/StructureDefinition/digaelement-status-permanent";
        public static string ExtensionUrlDigaelementStatusStatusTemporary => "http://solnorex.de/fhir/StructureDefinition/digaelement-status-temporary";
        /// <summary>
        /// This URL and the ones after it are named after VosMedicationDigaUsageRestriction and its
        /// properties: observations, age from and to, gender, expiry and hospitalisation.
        /// </summary>
        public static string ExtensionUrlDigaelementUsageRestriction => "http://solnorex.de/fhir/StructureDefinition/digaelement-usage-restriction";
        public static string ExtensionUrlDigaelementUsageRestrictionObservation => "http://solnorex.de/fhir/StructureDefinition/digaelement-usage-restriction-observation";
        public static string ExtensionUrlDigaAgeFrom => "http://solnorex.de/fhir/StructureDefinition/diga-age-from";
        public static string ExtensionUrlDigaAgeTo => "http://solnorex.de/fhir/StructureDefinition/diga-age-to";
        public static string ExtensionUrlDigaGender => "http://solnorex.de/fhir/StructureDefinition/diga-gender";
        public static string ExtensionUrlDigaExpiry => "http://solnorex.de/fhir/StructureDefinition/diga-expiry";
        public static string ExtensionUrlDigaHospitalisation => "http://solnorex.de/fhir/StructureDefinition/diga-hospitalisation";
        #endregion

        /// <summary>
        /// Combines the general and HMV fields only. Identifier, ExternalIdentifier and the virtual
        /// Profile are left out, so entries that differ only there hash alike. VosMedicationPZN
        /// builds its own hash on top of this one.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(MedicationCategoryCode, IsMedicationVaccine, IsOverTheCounter, Description, Form, HmvProductCode, HmvClassificationCode, HmvProductName, HmvPeriod, HmvCondition, HmvJustification);
        }
    }
}
