/*
 * Holds the parsed entries of one bundle and exposes flat read-only views over them. The entries
 * are a composition, coverage, organization, patient, practitioner data, observations, and lists
 * of medications, documents, conditions, allergies and provenances. Most views are JsonIgnore
 * pass-throughs that read one nested entity with null-conditional access and fall back to null or
 * a None value, so a bundle without a coverage or an observation still answers. Practitioner
 * selection, the start-up context mapping and IsEmpty combine several entries and carry most of
 * the logic.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosBundlePvsVos : VosEntity
  {
    /// <summary>
    /// Start-up context code that FhirCallContext maps to CancellationEPrescription and that
    /// IsStartUpContextElectronicCancellation compares against, so both stay in step through this
    /// constant.
    /// </summary>
    private const string StartUpCodeElectronicCancellation = "12";

    public static string Profile
    {
      get
      {
        return "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Bundle_PVS_VoS";
      }
    }

    /// <summary>
    /// Excluded from serialisation, as VosObservations is, while the other entry lists are
    /// serialised. The practitioner views below read this list without a null check.
    /// </summary>
    [JsonIgnore]
    public List<VosPractitioner> VosPractitioners { get; private set ; }

    public List<VosAllergyIntolerance> VosAllergyIntolerances { get; private set; }

    public VosComposition VosComposition { get; set; }

    public VosCoverage VosCoverage { get; set; }

    public List<VosDocumentReference> VosDocumentReferences { get; private set; }

    public List<VosMedicationFreeText> VosMedicationFreeTexts { get; private set; }

    public List<VosMedicationPZN> VosMedicationPZNs { get; private set; }

    public List<VosMedicationDiga> VosMedicationDigas { get; private set; }

    public List<VosMedicationRequest> VosMedicationRequests { get; private set; }

    public List<VosMedicationStatement> VosMedicationStatements { get; private set; }

    public VosOrganization VosOrganization { get; set; }

    public VosObservationWeight VosObservationWeight { get; set; }

    public VosObservationHeight VosObservationHeight { get; set; }

    public VosObservationCreatinineValue VosObservationCreatinineValue { get; set; }

    public VosObservationPregnant VosObservationPregnant { get; set; }

    public VosObservationBreastFeeding VosObservationBreastFeeding { get; set; }

    public VosPatient VosPatient { get; set; }

    public List<VosCondition> VosConditions { get; private set; }

    [JsonIgnore]
    public List<VosObservation<object>> VosObservations { get; private set; }

    public List<VosProvenanceEPrescription> VosProvenanceEPrescriptions { get; private set; }
    
    public VosPractitionerRole VosPractitionerRole { get; set; }

    /// <summary>
    /// Returns a practitioner only when the list also holds one qualified as DoctorInTraining or
    /// DoctorAsRepresentative; it is then the first Doctor, Dentist or Midwife, or null if there is
    /// none. Example: [Doctor A, DoctorInTraining B] gives A, while [Doctor A] alone gives null.
    /// </summary>
    public VosPractitioner VosPractitionerResponsible
    {
      get
      {
        if (!VosPractitioners.Any((VosPractitioner practitioner) => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.DoctorInTraining, VosPractitionerQualificationType.DoctorAsRepresentative)))
          return null;

        return VosPractitioners.FirstOrDefault((VosPractitioner practitioner) => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.Doctor, VosPractitionerQualificationType.Dentist, VosPractitionerQualificationType.Midwife));
      }
    }

    /// <summary>
    /// Returns the first DoctorInTraining or DoctorAsRepresentative, otherwise the first
    /// practitioner of any qualification, and null on an empty list. Example: [Doctor A,
    /// DoctorInTraining B] gives B, and [Doctor A] gives A.
    /// </summary>
    public VosPractitioner VosPractitionerIssuing
    {
      get
      {
        return VosPractitioners.FirstOrDefault((VosPractitioner practitioner) => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.DoctorInTraining, VosPractitionerQualificationType.DoctorAsRepresentative)) ?? VosPractitioners.FirstOrDefault();
      }
    }

    /// <summary>
    /// Prefers the practitioner role's AsvNumber when the role exists and that number is non-empty,
    /// otherwise uses the organization identifier. It is null when both are missing.
    /// </summary>
    [JsonIgnore]
    public string Bsnr
    {
      get
      {
        VosPractitionerRole vosPractitionerRole = VosPractitionerRole;
        if (vosPractitionerRole != null && !vosPractitionerRole.AsvNumber.IsNullOrEmpty())
          return VosPractitionerRole?.AsvNumber;

        return VosOrganization?.OrganizationIdentifier;
      }
    }

    /// <summary>
    /// Takes the responsible practitioner's value first and falls back to the issuer's when there
    /// is no responsible practitioner or its value is null; Lanr follows the same order. With
    /// [Doctor A, DoctorInTraining B], the stamp comes from A unless A has none.
    /// </summary>
    [JsonIgnore]
    public string DoctorStamp => VosPractitionerResponsible?.DoctorStamp ?? VosPractitionerIssuing?.DoctorStamp;

    [JsonIgnore]
    public string Lanr => VosPractitionerResponsible?.Lanr ?? VosPractitionerIssuing?.Lanr;
    
    /// <summary>
    /// These patient views read VosPatient and its HumanName without null checks, so they rely on
    /// both being set; the constructor creates the patient.
    /// </summary>
    [JsonIgnore]
    public string PatientIdentifier => VosPatient.PatientId;

    [JsonIgnore]
    public string PatientFirstName => VosPatient.HumanName.FirstNames.AsString(" ");

    [JsonIgnore]
    public string PatientLastName => VosPatient.HumanName.LastName;

    [JsonIgnore]
    public PartialDate PatientBirthday => VosPatient.Birthday;

    [JsonIgnore]
    public VosPatientGender PatientGender => VosPatient.Gender;

    /// <summary>
    /// Null when there is no address; otherwise street and house number are joined by AsString with
    /// a single space.
    /// </summary>
    [JsonIgnore]
    public string PatientStreet => VosPatient.Address == null ? null : new[] { VosPatient.Address.Street, VosPatient.Address.HouseNumber }.AsString(" ");

    [JsonIgnore]
    public string PatientAddressSuffix => VosPatient.Address?.AddressSuffix;

    [JsonIgnore]
    public string PatientCountryCode => VosPatient.Address?.CountryCode;

    [JsonIgnore]
    public string PatientZipCode => VosPatient.Address?.ZipCode;

    [JsonIgnore]
    public string PatientCity => VosPatient.Address?.City;

    [JsonIgnore]
    public string PatientTitle => VosPatient.HumanName.Title;

    [JsonIgnore]
    public string PatientPrefixWord => VosPatient.HumanName.PrefixWord;

    [JsonIgnore]
    public string PatientNameAddition => VosPatient.HumanName.NameAddition;

    [JsonIgnore]
    public string PatientWeldelorContractId => VosPatient.WeldelorContractIdOutput;

    [JsonIgnore]
    public string PatientInsuraceID => VosPatient.InsuraceID;

    [JsonIgnore]
    public int? InsuranceEndYear => VosCoverage?.InsuranceEndDate?.Year;

    [JsonIgnore]
    public int? InsuranceEndMonth => VosCoverage?.InsuranceEndDate?.Month;

    [JsonIgnore]
    public bool? PatientPayment => VosCoverage?.PatientPayment;

    [JsonIgnore]
    public string Iknr => VosCoverage?.Iknr;

    [JsonIgnore]
    public string AlternativeIknr => VosCoverage?.AlternativeIknr;

    [JsonIgnore] public string IkName => VosCoverage?.IkName;

    /// <summary>
    /// True when the coverage has no Iknr, and also when there is no coverage at all, because Iknr
    /// is then null.
    /// </summary>
    [JsonIgnore]
    public bool PatientWithoutIknr => Iknr.IsNullOrEmpty();

    [JsonIgnore]
    public VosIdentifierType IdentifierType => VosPatient?.IdentifierType ?? VosIdentifierType.None;

    [JsonIgnore]
    public string Wop => VosCoverage?.Wop;

    [JsonIgnore]
    public VosCoverageInsuranceType InsuranceType => VosCoverage?.InsuranceType ?? VosCoverageInsuranceType.None;

    [JsonIgnore]
    public VosCoverageInsuranceProvider InsuranceProvider => VosCoverage?.InsuranceProvider ?? VosCoverageInsuranceProvider.None;

    [JsonIgnore]
    public VosCoveragePersonsSpecialGroup Bpg => VosCoverage?.Bpg ?? VosCoveragePersonsSpecialGroup.None;

    [JsonIgnore]
    public VosCoverageDmp Dmp => VosCoverage?.Dmp ?? VosCoverageDmp.None;

    [JsonIgnore]
    public bool? BreastFeeding => VosObservationBreastFeeding?.Value;

    [JsonIgnore]
    public decimal? CreatinineValue => VosObservationCreatinineValue?.Value;

    [JsonIgnore]
    public decimal? Height
    {
      get
      {
        // Any exception raised while reading the height value is swallowed and reported as null,
        // unlike the other observation views.
        try
        {
          return VosObservationHeight?.Value;
        }
        catch
        {
          return null;
        }
      }
    }

    [JsonIgnore]
    public bool? Pregnant => VosObservationPregnant?.Value;

    [JsonIgnore]
    public decimal? Weight => VosObservationWeight?.Value;

    /// <summary>
    /// Gives one entry per allergy, in list order. It is null only if the list is null; the
    /// constructor's empty list yields an empty array. IcdCodes works the same way over conditions.
    /// </summary>
    [JsonIgnore]
    public string[] Allergies => VosAllergyIntolerances?.Select((VosAllergyIntolerance allergy) => allergy.Description).ToArray();

    [JsonIgnore]
    public string[] IcdCodes => VosConditions?.Select((VosCondition condition) => condition.Icd10Code).ToArray();

    [JsonIgnore]
    public VosFlagState Asv => VosComposition?.FlagState ?? VosFlagState.None;
    
    [JsonIgnore]
    public string CompositionId { get; set; }
    
    [JsonIgnore]
    public string CompositionDate { get; set; }
    
    public string EntryComponentFullUrl => VosComposition?.EntryComponentFullUrl;

    [JsonIgnore]
    public VosAccidentType? CompositionIsAccident { get; set; }

    [JsonIgnore]
    public string CompositionAccidentPlace => VosComposition?.AccidentPlace;

    [JsonIgnore]
    public string CompositionAccidentDate => VosComposition?.AccidentDate;

    /// <summary>
    /// Takes the first composition coding whose System is the start-up context code system and
    /// compares its code with the cancellation constant. It is false when there is no composition
    /// or no such coding. This matches on System, whereas the FhirStartUpContext value used by
    /// FhirCallContext matches on ExtensionUrl.
    /// </summary>
    [JsonIgnore]
    public bool IsStartUpContextElectronicCancellation =>  VosComposition?.Codings.Where(c => c.System == VosComposition.SystemUrlStartUpContext).Select(c => c.Code).FirstOrDefault() == StartUpCodeElectronicCancellation;
    
    public string SKTAdditionalInformation => VosCoverage?.SKTAdditionalInformation;
    
    public VosBundlePvsVos()
    {
      // Lists, composition, organization and patient are created up front so IsEmpty, Allergies
      // and the patient getters do not meet null. Coverage, practitioner role and the observation
      // singletons stay null until set.
      VosComposition = new VosComposition();
      VosDocumentReferences = new List<VosDocumentReference>();
      VosMedicationFreeTexts = new List<VosMedicationFreeText>();
      VosMedicationPZNs = new List<VosMedicationPZN>();
      VosMedicationDigas = new List<VosMedicationDiga>();
      VosMedicationRequests = new List<VosMedicationRequest>();
      VosMedicationStatements = new List<VosMedicationStatement>();
      VosOrganization = new VosOrganization();
      VosAllergyIntolerances = new List<VosAllergyIntolerance>();
      VosConditions = new List<VosCondition>();
      VosObservations = new List<VosObservation<object>>();
      VosPractitioners = new List<VosPractitioner>();
      VosProvenanceEPrescriptions = new List<VosProvenanceEPrescription>();
      VosPatient = new VosPatient();
    }
    
    /// <summary>
    /// Maps the composition's start-up context code, the strings "1" to "12", to the matching enum
    /// value. Any other string, or null when there is no composition or no matching coding, returns
    /// None. Example: "3" gives Reregulation.
    /// </summary>
    public FhirStartUpContext FhirCallContext()
    {
      var miscellaneaResult = FhirStartUpContext.None;
      
      switch (VosComposition?.FhirStartUpContext)
      {
        case "1": return FhirStartUpContext.WithoutCallContext;
        case "2": return FhirStartUpContext.FirstRegulation;
        case "3": return FhirStartUpContext.Reregulation;
        case "4": return FhirStartUpContext.Administration;
        case "5": return FhirStartUpContext.DrugResearchWithoutPatientContext;
        case "6": return FhirStartUpContext.DrugResearchWithPatientContext;
        case "7": return FhirStartUpContext.CreateNewMedicationPlanForPatients;
        case "8": return FhirStartUpContext.UpdateMedicationPlanBasedOnBarcodeOnMedicationPlan;
        case "9": return FhirStartUpContext.UpdateMedicationPlanBasedOnExistingStructuredMedicationPlan;
        case "10": return FhirStartUpContext.RunStatistics;
        case "11": return FhirStartUpContext.HousePharmacy;
        case StartUpCodeElectronicCancellation: return FhirStartUpContext.CancellationEPrescription;
      }

      return miscellaneaResult;
    }    
    /// <summary>
    /// True only when organization, patient and coverage (or its absence) are all empty and Asv is
    /// None. Practitioners count as empty when the list is empty or every entry reports IsEmpty, so
    /// one non-empty practitioner makes the bundle non-empty.
    /// </summary>
    public override bool IsEmpty => VosOrganization.IsEmpty && (!VosPractitioners.Any() || VosPractitioners.All(pr => pr.IsEmpty)) && VosPatient.IsEmpty && (VosCoverage == null || VosCoverage.IsEmpty) && Asv == VosFlagState.None;
  }
}
