/*
 * Holds the data of a FHIR Coverage resource as a plain entity: identifier strings, enum codes,
 * dates and flags that callers set directly, next to static URL and key constants. Dates are
 * stored as nullable DateTime values and serialized through companion string properties in
 * day-month-year form. References to the insured person, the main insured person and the payor are
 * derived on each read from their identifier fields. IsEmpty combines the inherited check with
 * this type's own fields. Both constructors first put the enum fields on their None members, so a
 * new coverage starts out empty by that check.
 */
using System;
using GalsavanFramework.Extensions;
using Newtonsoft.Json;
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosCoverage : VosEntity
    {
        /// <summary>
        /// Each getter returns the same literal on every call, so these act as constants. Values
        /// holding a full URL and values holding a bare word are mixed in one list. Some bare words
        /// repeat: art is returned by both DormantBenefitEntitlementType and SelectiveContractType.
        /// A lookup by value alone therefore cannot tell these entries apart.
        /// </summary>
        public static string SystemUrlElectronicHealthCardId { get { return "http://fhir.de/NamingSystem/gkv/kvid-10"; } }
        public static string SystemUrlInsuranceId { get { return "http://fhir.de/NamingSystem/gkv/kvk-versichertennummer"; } }
        public static string SystemUrlCommonAdditionalInformation { get { return "http://fhir.de/StructureDefinition/gkv/zusatzinfos-allgemein/0.2"; } }
        public static string SystemUrlProtectedAdditionalInformation { get { return "http://fhir.de/StructureDefinition/gkv/zusatzinfos-geschuetzt/0.2"; } }
        public static string SystemUrlCostUnitType { get { return "http://fhir.de/ValueSet/versicherungsart-de-basis"; } }
        public static string ExtensionUrlPersonsSpecialGroup { get { return "besonderePersonengruppe"; } }
        public static string ExtensionUrlDmp { get { return "dmpKennzeichnung"; } }
        public static string ExtensionUrlDormantBenefitEntitlement { get { return "ruhenderLeistungsanspruch"; } }
        public static string ExtensionUrlDormantBenefitEntitlementBeginn { get { return "beginn"; } }
        public static string ExtensionUrlDormantBenefitEntitlementEnde { get { return "ende"; } }
        public static string ExtensionUrlDormantBenefitEntitlementType { get { return "art"; } }
        public static string ExtensionUrlCopaymentState { get { return "zuzahlungsstatus"; } }
        public static string ExtensionUrlCopaymentStateState { get { return "status"; } }
        public static string ExtensionUrlCopaymentStateValidUntil { get { return "gueltigBis"; } }
        public static string ExtensionUrlSelectiveContract { get { return "selektivvertraege"; } }
        public static string ExtensionUrlSelectiveContractMedical { get { return "aerztlich"; } }
        public static string ExtensionUrlSelectiveContractDental { get { return "zahnaerztlich"; } }
        public static string ExtensionUrlSelectiveContractType { get { return "art"; } }
        public static string ExtensionUrlCommonAdditionalInformationInsuranceType { get { return "versichertenart"; } }
        public static string ExtensionUrlCommonAdditionalInformationWop { get { return "wop"; } }
        public static string ExtensionUrlCommonAdditionalInformationCostReimbursement { get { return "kostenerstattung"; } }
        public static string ExtensionUrlCommonAdditionalInformationCostReimbursementMedical { get { return "aerztlicheVersorgung"; } }
        public static string ExtensionUrlCommonAdditionalInformationCostReimbursementDental { get { return "zahnaerztlicheVersorgung"; } }
        public static string ExtensionUrlCommonAdditionalInformationCostReimbursementStationaryArea { get { return "stationaererBereich"; } }
        public static string ExtensionUrlCommonAdditionalInformationCostReimbursementInducedService { get { return "veranlassteLeistungen"; } }
        public static string ExtensionUrlCommonAdditionalInformationPatientWithoutPayorIdentifierValue { get { return "patientohnekostentraegernummer"; } }
        public static string ExtensionUrlReadingDate { get { return "http://fhir.de/StructureDefinition/gkv/einlesedatum-karte/0.2"; } }
        public static string ExtensionUrlOtherPayorAdditionalInformation { get { return "http://fhir.de/StructureDefinition/kbv/skt-zusatzangabe/0.2"; } }

        public static string Profile { get { return "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Kostentraeger"; } }

        public static string FhirObjectName { get { return "Coverage"; } }

        public string ElectronicHealthCardId { get; set; }
        public string InsuranceID { get; set; }
        public VosCoverageFinancialResourceStatusCode FinancialResourceStatusCode { get; set; }
        public VosCoverageInsuranceProvider CostUnitType { get; set; }
        public string InsuredPersonIdentifier { get; set; }

        /// <summary>
        /// Builds a relative reference from VosPatient.FhirObjectName, a slash and the identifier,
        /// so identifier 17 gives that name followed by /17. When IsNullOrEmpty is true for the
        /// identifier, it returns null instead of a bare prefix with a slash. JsonIgnore keeps the
        /// reference out of JSON, since it is recomputed from InsuredPersonIdentifier on every
        /// read.
        /// </summary>
        [JsonIgnore]
        public string InsuredPersonReference { get { return !InsuredPersonIdentifier.IsNullOrEmpty() ? VosPatient.FhirObjectName + "/" + InsuredPersonIdentifier : null; } }
        public string PrincipallyInsuredPersonIdentifier { get; set; }

        /// <summary>
        /// Follows the same rule for the main insured person, using its own identifier field.
        /// </summary>
        [JsonIgnore]
        public string PrincipallyInsuredPersonReference { get { return !PrincipallyInsuredPersonIdentifier.IsNullOrEmpty() ? VosPatient.FhirObjectName + "/" + PrincipallyInsuredPersonIdentifier : null; } }

        /// <summary>
        /// Gives the month of InsuranceEndDate, from 1 to 12, and the property below gives its
        /// year. Both are null when no end date is set. They are derived on read, so they are not
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public int? InsuranceEndMonth { get { return InsuranceEndDate?.Month; } }

        [JsonIgnore]
        public int? InsuranceEndYear { get { return InsuranceEndDate?.Year; } }
        /// <summary>
        /// The real DateTime is hidden from JSON, and the getter-only string companion below is
        /// written under the name InsuranceStartDate instead. It holds a two-digit day, two-digit
        /// month and four-digit year joined by dashes, or null when unset. Because the companion
        /// has no setter, Json.NET cannot write to it, so deserializing that JSON into this type
        /// leaves InsuranceStartDate null. The same pairing repeats for the other date fields
        /// below.
        /// </summary>
        [JsonIgnore]
        public DateTime? InsuranceStartDate { get; set; }
        [JsonProperty(nameof(InsuranceStartDate))]
        public string InsuranceStartDateOutput { get { return InsuranceStartDate?.ToString("dd-MM-yyyy"); } }
        [JsonIgnore]
        public DateTime? InsuranceEndDate { get; set; }
        [JsonProperty(nameof(InsuranceEndDate))]
        public string InsuranceEndDateOutput { get { return InsuranceEndDate?.ToString("dd-MM-yyyy"); } }
        public string PayorIdentifier { get; set; }

        /// <summary>
        /// Builds the payor reference the same way, but with VosOrganization.FhirObjectName as the
        /// prefix.
        /// </summary>
        [JsonIgnore]
        public string PayorReference { get { return !PayorIdentifier.IsNullOrEmpty() ? VosOrganization.FhirObjectName + "/" + PayorIdentifier : null; } }
        public string PayorDisplayName { get; set; }
        public string PayorIdentifierSystem { get; set; }
        public string PayorIdentifierValue { get; set; }
        public bool PatientWithoutPayorIdentifierValue { get; set; }
        [JsonIgnore]
        public DateTime? ReadingDate { get; set; }
        /// <summary>
        /// ReadingDate is the only date here that also carries the time: 24-hour hours, minutes and
        /// seconds follow the date part after a space.
        /// </summary>
        [JsonProperty(nameof(ReadingDate))]
        public string ReadingDateOutput { get { return ReadingDate?.ToString("dd-MM-yyyy HH:mm:ss"); } }
        public VosCoveragePersonsSpecialGroup PersonsSpecialGroup { get; set; }
        public VosCoverageDmp Dmp { get; set; }
        [JsonIgnore]
        public DateTime? DormantBenefitEntitlementStart { get; set; }
        [JsonProperty(nameof(DormantBenefitEntitlementStart))]
        public string DormantBenefitEntitlementStartOutput { get { return DormantBenefitEntitlementStart?.ToString("dd-MM-yyyy"); } }
        [JsonIgnore]
        public DateTime? DormantBenefitEntitlementEnd { get; set; }
        [JsonProperty(nameof(DormantBenefitEntitlementEnd))]
        public string DormantBenefitEntitlementEndOutput { get { return DormantBenefitEntitlementEnd?.ToString("dd-MM-yyyy"); } }
        public VosCoverageDormantBenefitEntitlementType DormantBenefitEntitlementType { get; set; }
        public VosCoverageCoPaymentState CoPaymentState { get; set; }
        [JsonIgnore]
        public DateTime? CoPaymentStateValidUntil { get; set; }
        [JsonProperty(nameof(CoPaymentStateValidUntil))]
        public string CoPaymentStateValidUntilOutput { get { return CoPaymentStateValidUntil?.ToString("dd-MM-yyyy"); } }
        public VosCoverageSelectiveContract SelectiveContractMedical { get; set; }
        public VosCoverageSelectiveContract SelectiveContractDental { get; set; }
        /// <summary>
        /// These plain bool flags default to false, which IsEmpty treats as unset. A flag set to
        /// false therefore cannot be told apart from one that was never set.
        /// </summary>
        public Boolean SelectiveContractFamilyDoctorCenteredCare { get; set; }
        public Boolean SelectiveContractSpecialOutpatientMedicalCare { get; set; }
        public Boolean SelectiveContractStructuredTreatmentProgramms { get; set; }
        public Boolean SelectiveContractIntegratedCare { get; set; }
        public VosCoverageInsuranceType InsuranceType { get; set; }
        public VosCoverageWop Wop { get; set; }
        public Boolean CostReimbursementMedical { get; set; }
        public Boolean CostReimbursementDental { get; set; }
        public Boolean CostReimbursementStationaryArea { get; set; }
        public Boolean CostReimbursementInducedService { get; set; }
        public string OtherPayorAdditionalInformation { get; set; }
        /// <summary>
        /// Returns true only when the inherited IsEmpty holds and every listed field is unset. That
        /// means strings empty per IsNullOrEmpty, nullable dates without a value, enums on None
        /// (Undefined for InsuranceType) and flags false. The first set field makes the whole
        /// condition false. PatientWithoutPayorIdentifierValue and the derived reference and output
        /// properties are not consulted. A new field must be added here, or a coverage holding only
        /// that field counts as empty.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                if (base.IsEmpty
                    && ElectronicHealthCardId.IsNullOrEmpty()
                    && OtherPayorAdditionalInformation.IsNullOrEmpty()
                    && InsuranceID.IsNullOrEmpty()
                    && InsuranceType == VosCoverageInsuranceType.Undefined
                    && !InsuranceStartDate.HasValue
                    && !InsuranceEndDate.HasValue
                    && PayorIdentifierValue.IsNullOrEmpty()
                    && PayorIdentifierSystem.IsNullOrEmpty()
                    && PayorDisplayName.IsNullOrEmpty()
                    && PayorIdentifier.IsNullOrEmpty()
                    && !ReadingDate.HasValue
                    && PersonsSpecialGroup == VosCoveragePersonsSpecialGroup.None
                    && CostUnitType == VosCoverageInsuranceProvider.None
                    && Dmp == VosCoverageDmp.None
                    && FinancialResourceStatusCode == VosCoverageFinancialResourceStatusCode.None
                    && Wop == VosCoverageWop.None
                    && InsuredPersonIdentifier.IsNullOrEmpty()
                    && PrincipallyInsuredPersonIdentifier.IsNullOrEmpty()
                    && !DormantBenefitEntitlementStart.HasValue
                    && !DormantBenefitEntitlementEnd.HasValue
                    && DormantBenefitEntitlementType == VosCoverageDormantBenefitEntitlementType.None
                    && !CoPaymentStateValidUntil.HasValue
                    && CoPaymentState == VosCoverageCoPaymentState.None
                    && SelectiveContractMedical == VosCoverageSelectiveContract.None
                    && SelectiveContractDental == VosCoverageSelectiveContract.None
                    && !SelectiveContractFamilyDoctorCenteredCare
                    && !SelectiveContractSpecialOutpatientMedicalCare
                    && !SelectiveContractStructuredTreatmentProgramms
                    && !SelectiveContractIntegratedCare
                    && !CostReimbursementMedical
                    && !CostReimbursementDental
                    && !CostReimbursementStationaryArea
                    && !CostReimbursementInducedService
                    )
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Stores the resource type in the inherited fhirObjectName and explicitly puts each of the
        /// nine enum fields that IsEmpty compares with None onto None. InsuranceType is not set
        /// here, so it keeps the enum's default zero value.
        /// </summary>
        public VosCoverage()
        {
            fhirObjectName = FhirObjectName;
            CostUnitType = VosCoverageInsuranceProvider.None;
            PersonsSpecialGroup = VosCoveragePersonsSpecialGroup.None;
            Dmp = VosCoverageDmp.None;
            FinancialResourceStatusCode = VosCoverageFinancialResourceStatusCode.None;
            Wop = VosCoverageWop.None;
            DormantBenefitEntitlementType = VosCoverageDormantBenefitEntitlementType.None;
            CoPaymentState = VosCoverageCoPaymentState.None;
            SelectiveContractMedical = VosCoverageSelectiveContract.None;
            SelectiveContractDental = VosCoverageSelectiveContract.None;
            
        }

        /// <summary>
        /// Runs the parameterless constructor first so the defaults above are in place, then stores
        /// the given identifier in the inherited Identifier.
        /// </summary>
        public VosCoverage(string identifier) : this()
        {
            Identifier = identifier;
        }
    }
    }
