/*
 * Base class for the R4 entities here. It fixes the profile version at 2.1.0 for every class that
 * derives from it, unless that class overrides it again. It also holds shared URLs for the
 * accident extension, its accident-type value set and the legal-basis status flag, so subclasses
 * and mappers read one copy.
 */
namespace ValbeRia.Fhir.Entities.R4.Base
{
    public class VosEntity : ValbeRia.Fhir.Entities.Base.VosEntity
    {
        public override string ProfileVersion => "2.1.0";

        public static string ExtensionUrlAccident => "https://fhir.kbv.de/StructureDefinition/KBV_EX_FOR_Accident";
        public static string SystemUrlAccidentType => "https://fhir.kbv.de/ValueSet/KBV_VS_ERP_Accident_Type";
        /// <summary>
        /// Unlike the constants around them, these three are plain names rather than absolute URLs.
        /// </summary>
        public static string ExtensionUrlAccidentFlag => "Unfallkennzeichen";
        public static string ExtensionUrlAccidentPlace => "Unfallbetrieb";
        public static string ExtensionUrlAccidentDate => "Unfalltag";
        public static string ExtensionUrlFlagState => "https://fhir.kbv.de/StructureDefinition/KBV_EX_FOR_Legal_basis";
        public static string SystemUrlFlagState => "https://fhir.kbv.de/CodeSystem/KBV_CS_SFHIR_KBV_STATUSKENNZEICHEN";
    }
}
