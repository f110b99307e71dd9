/*
 * Holds a FHIR Medication resource: trade name, Pzn, price and package data, dosage form, Hmv
 * fields and a block of DiGA fields. It also holds change-notifying collections of ingredients,
 * norm sizes, DiGA indications and DiGA contraindications. These collections have private setters
 * and are created once in the constructor, so callers can change their contents but cannot swap
 * them out or null them.
 */
using System.Collections.ObjectModel;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Helper;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosMedication : VosEntry
    {
        public static object FhirObjectName { get { return "Medication"; } }
        public static string SystemUrlIngredientAtc { get { return "http://www.whocc.no/atc"; } }
        public static string SystemUrlDosageFormBmp { get { return "http://fhir.de/CodeSystem/kbv/s-bmp-darreichungsform"; } }
        public static string SystemUrlPackageContainerNormSize { get { return "https://fhir.kbv.de/CodeSystem/74_CS_VoS_NormGroesse"; } }
        public static string Profile { get { return "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Medikament"; } }

        public string TradeName { get; set; }
        public string Pzn { get; set; }
        public ObservableCollection<VosMedicationIngredient> MedicationIngredients { get; private set; }
        public decimal? Avp { get; set; }
        public VosMedicationDosageForm BMPDosageForm { get; set; }
        public string DosageFormText { get; set; }
        public int? HmvProductCode { get; set; }
        public string HmvClassificationCode { get; set; }
        public string HmvProductName { get; set; }
        public ObservableCollection<VosMedicationNormSize> NormSizes { get; private set; }
        public string HmvPeriod { get; set; }
        public string HmvCondition { get; set; }
        public string HmvJustification { get; set; }
        public decimal? PackageSizeValue { get; set; }
        public string PackageSizeUnit { get; set; }
        public string PackageSizeCode { get; set; }
        public string Manufacturer { get; set; } //Hersteller
        public string RegulationDescription { get; set; } //Regulierungstext
        /// <summary>
        /// Stays false after the parameterless constructor. Only the identifier constructor sets it
        /// to true, so the two constructors give different defaults.
        /// </summary>
        public bool IsOverTheCounter { get; set; }

        //----------------------------------
        // DiGA
        //----------------------------------
        public bool IsDiGA { get; set; }
        public string DiGAPrescriptionUnit { get; set; }
        public string DiGAModulName { get; set; }
        public string DiGAName { get; set; }
        public ObservableCollection<VosIcd10> DiGAIndications { get; private set; }
        public ObservableCollection<VosIcd10> DiGAContraindications { get; private set; }
        public string DiGANonIndexedGenderCharacteristics { get; set; }
        public string DiGAAgeGroups { get; set; }
        public string DiGAUseDuration { get; set; }
        public VosMedicationPZNDiGAStatus DiGAStatus { get; set; }
        public VosMedicationPZNDiGAOptionalDevicesNecessity DiGAOptionalDevicesNecessity { get; set; }
        public string DiGARequiredOptionalDevices { get; set; }
        public string DiGAManufacturerName { get; set; }
        public string DiGAManufacturerContactPerson { get; set; }
        public string DiGAManufacturerContactDetails { get; set; }
        /// <summary>
        /// These are non-nullable decimals, so an unset DiGA price, additional cost or maximum
        /// reimbursement reads as 0 and cannot be told apart from a real zero amount.
        /// </summary>
        public decimal DiGAPrice { get; set; }
        public decimal DiGAAdditionalCosts { get; set; }
        public decimal DiGAMaximumAmountReimbursementRate { get; set; }
        public string DiGAExclusionCriteria { get; set; }
        public string DiGAAvailableLanguageVersions { get; set; }

        /// <summary>
        /// Writes the resource type literal into the inherited fhirObjectName and creates the four
        /// collections empty. It sets DiGAStatus to Undefined and DiGAOptionalDevicesNecessity to
        /// No.
        /// </summary>
        public VosMedication()
        {
            fhirObjectName = "Medication";
            MedicationIngredients = new ObservableCollection<VosMedicationIngredient>();
            NormSizes = new ObservableCollection<VosMedicationNormSize>();
            DiGAIndications = new ObservableCollection<VosIcd10>();
            DiGAContraindications = new ObservableCollection<VosIcd10>();
            DiGAStatus = VosMedicationPZNDiGAStatus.Undefined;
            DiGAOptionalDevicesNecessity = VosMedicationPZNDiGAOptionalDevicesNecessity.No;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the collections exist, then stores the
        /// identifier and marks the medication as over the counter.
        /// </summary>
        public VosMedication(string identifier) : this()
        {
            Identifier = identifier;
            IsOverTheCounter = true;
        }
    }
}
