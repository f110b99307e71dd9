/*
 * Holds a bundle's composition: received profile, accident place and date, a flag state, an entry
 * component's full URL and a collection of codings. Static URL and section-code values sit
 * alongside these fields. The start-up context code is not stored but derived from the codings on
 * each read.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosComposition : VosEntity
  {
    public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Composition";

    public static string ExtensionUrlPrivateInsuredTariff => "https://fhir.kbv.de/StructureDefinition/KBV_EX_FOR_PKV_Tariff";
    public static string ExtensionUrlStartUpContext => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_StartUp_Context";
    public static string SystemUrlStartUpContext => "https://fhir.kbv.de/CodeSystem/KBV_CS_VoS_StartUp_Context";

    public static string TypeAutorAnwender => "Practitioner";
    public static string TypeAutorDevice => "Device";
    public static string TypeAutorPractitionerRole => "PractitionerRole";

    public static string SystemUrlSectionType => "https://fhir.kbv.de/CodeSystem/KBV_CS_VoS_SectionType";

    public static string CodeSectionAdditionalPatientInformation => "Additional patient information";
    public static string CodeSectionMedications => "Medications";
    public static string CodeSectionDocuments => "Documents";

    /// <summary>
    /// These aliases return the same strings as the section-type system and the section codes
    /// above, so a change to a code carries over to its alias.
    /// </summary>
    public static string SystemUrlSection => SystemUrlSectionType;
    public static string CodingUrlSectionAllergien => CodeSectionAdditionalPatientInformation;
    public static string CodingUrlSectionMedikationVerordnung => CodeSectionDocuments;
    public static string CodingUrlSectionMedikationsliste => CodeSectionMedications;

    public string RecievedProfile { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public ObservableCollection<VosCoding> Codings { get; set; }

    public string AccidentPlace { get; set; }

    public string AccidentDate { get; set; }

    public VosFlagState FlagState { get; set; }

    public string EntryComponentFullUrl { get; set; }
   

    /// <summary>
    /// Returns the first coding whose ExtensionUrl is the start-up context extension and whose code
    /// is non-empty. It is null when Codings is null or nothing matches; the bundle's
    /// FhirCallContext maps this value to an enum.
    /// </summary>
    public string FhirStartUpContext => Codings?.FirstOrDefault(elem => elem.ExtensionUrl == ExtensionUrlStartUpContext && !elem.Code.IsNullOrEmpty())?.Code;

    public VosComposition()
    {
      // Starting with no flag and an empty collection gives FhirStartUpContext and the bundle's
      // Asv view defined values.
      FlagState = VosFlagState.None;
      Codings = new ObservableCollection<VosCoding>();
    }
  }
}
