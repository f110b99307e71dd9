/*
 * Models a prescription as flat fields that map onto a FHIR MedicationRequest. The fields cover
 * the issue date and dispense quantity, the medication, patient, practitioner and organization it
 * refers to, and nullable flags for the prescription's additional-information extension. Reference
 * strings are computed from the stored identifiers and each target class's FhirObjectName, and are
 * kept out of JSON. The issue date is serialized only through a formatted string. Both
 * constructors store the resource name in fhirObjectName, so the inherited Reference works; the
 * identifier overload first chains to the parameterless one.
 */
using Newtonsoft.Json;
using System;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosMedicationRequest : VosEntry
  {
    #region MedicationRequest

    /// <summary>
    /// new hides an inherited member of the same name. The constructor copies this value into
    /// fhirObjectName.
    /// </summary>
    public static new string FhirObjectName => "MedicationRequest";

    #endregion

    #region MedicationRequest.dispenseRequest

    /// <summary>
    /// The raw date is excluded from JSON. The "Issuedate" property below replaces it with a
    /// day-month-year string with dashes and two-digit day and month, or null when no date is set.
    /// </summary>
    [JsonIgnore]
    public DateTime? Issuedate { get; set; }
    [JsonProperty("Issuedate")]
    public string IssueDateOutput => Issuedate?.ToString("dd-MM-yyyy");
    /// <summary>
    /// Null when MedicationIdentifier is empty. Otherwise it is VosMedication.FhirObjectName, a
    /// slash and the identifier. PatientIdentifierReference, PractiotionerIdentifierReference and
    /// OrganizationIdentifierReference follow the same pattern.
    /// </summary>
    [JsonIgnore]
    public string MedicationIdentifierReference => MedicationIdentifier.IsNullOrEmpty() ? null : $"{VosMedication.FhirObjectName}/{MedicationIdentifier}";
    public string MedicationIdentifier { get; set; }
    public string MedicationExternalIdentifier { get; set; }
    public string RecipeGrouping { get; set; }
    public VosMedicationRequestType Type { get; set; }

    #endregion

    #region MedicationRequest.extension

    public VosFlagState FlagState { get; set; }
    [JsonIgnore]
    public string PatientIdentifierReference => PatientIdentifier.IsNullOrEmpty() ? null : $"{VosPatient.FhirObjectName}/{PatientIdentifier}";
    public string PatientIdentifier { get; set; }

    /// <summary>
    /// URL of the additional-information extension. The short strings after it are the keys of its
    /// individual entries, paired with the nullable properties below.
    /// </summary>
    public static string ExtensionUrlAdditionalInformation => "http://fhir.de/StructureDefinition/rezept-zusatzinfos/0.2";
    public static string ExtensionUrlAdditionalInformationChargeFree => "gebuehrenfrei"; //1
    public static string ExtensionUrlAdditionalInformationAccident => "unfall"; //2
    public static string ExtensionUrlAdditionalInformationWorkAccidentDate => "unfalltag"; //3
    public static string ExtensionUrlAdditionalInformationWorkAccidentPlace => "unfallbetrieb"; //4
    public static string ExtensionUrlAdditionalInformationWorkAccident => "arbeitsunfall"; //5
    public static string ExtensionUrlAdditionalInformationBVG => "BVG"; //6
    public static string ExtensionUrlAdditionalInformationHmv => "Hilfsmittel"; //7
    public static string ExtensionUrlAdditionalInformationVaccine => "Impfstoff"; //8
    public static string ExtensionUrlAdditionalInformationNoctu => "Noctu"; //9
    public static string ExtensionUrlAdditionalInformationDutyToGiveReasons => "Begründungspflicht"; //10

    /// <summary>
    /// Nullable, so an unset flag can be told apart from an explicit false.
    /// </summary>
    public bool? ChargeFree { get; set; }
    public bool? Accident { get; set; }
    public DateTime? WorkAccidentDate { get; set; }
    public string WorkAccidentPlace { get; set; }
    public bool? WorkAccident { get; set; }
    public bool? SubstitutionAllowed { get; set; }
    public bool? MPFlag { get; set; }
    public bool? BVG { get; set; }
    public bool? Hmv { get; set; }
    public bool? Vaccine { get; set; }
    public bool? ConsultationHoursRequired { get; set; }
    public bool? Noctu { get; set; }
    public bool? DutyToGiveReasons { get; set; }

    #endregion

    #region MedicationRequest.dosageInstruction

    /// <summary>
    /// Extension and code-system URLs for the prescription type held in Type.
    /// </summary>
    public static string ExtensionUrlType => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_RezeptTyp";
    public static string SystemUrlType => "https://fhir.kbv.de/CodeSystem/74_CS_VoS_RezeptTyp";

    #endregion

    #region MedicationRequest.dispenseRequest

    public decimal? DispenseRequestQuantityValue { get; set; }
    public string DispenseRequestQuantityUnit { get; set; }

    #endregion

    #region MedicationRequest.requester

    [JsonIgnore]
    public string PractiotionerIdentifierReference => PractiotionerIdentifier.IsNullOrEmpty() ? null : $"{VosPractitioner.FhirObjectName}/{PractiotionerIdentifier}";

    [JsonIgnore]
    public string OrganizationIdentifierReference => OrganizationIdentifier.IsNullOrEmpty() ? null : $"{VosOrganization.FhirObjectName}/{OrganizationIdentifier}";

    public string PractiotionerIdentifier { get; set; }
    public string OrganizationIdentifier { get; set; }
    public string AsvNumber { get; set; }

    #endregion

    #region MedicationRequest.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Rezept";

    #endregion

    /// <summary>
    /// Sets fhirObjectName so the base Reference property produces
    /// "MedicationRequest/&lt;Identifier&gt;".
    /// </summary>
    public VosMedicationRequest()
    {
      fhirObjectName = FhirObjectName;
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so fhirObjectName is already set when
    /// Identifier is assigned.
    /// </summary>
    public VosMedicationRequest(string identifier) : this()
    {
      this.Identifier = identifier;
    }
  }
}
