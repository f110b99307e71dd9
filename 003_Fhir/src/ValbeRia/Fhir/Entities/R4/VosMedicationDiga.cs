using Hl7.Fhir.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// Spezielle Informationen zur DiGA aus dem DiGA-Verzeichnis
    /// </summary>
    public class VosMedicationDiga : VosMedicationPZN
    {
        /// <summary>
        /// Selbst definiertes Profil
        /// </summary>
        public override string Profile => "https://solnorex.de/fhir/StructureDefinition/BRIBERA_PR_VoS_Medication_Diga";
        /// <summary>
        /// Verordnungseinheit
        /// </summary>
        public string PrescriptionUnit { get; set; }
        /// <summary>
        /// den Namen/ Bezeichnung des DiGA-Moduls
        /// </summary>
        public string ModulName { get; set; }
        /// <summary>
        /// Der offizielle Produktname
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Aus der VosMedication PZN abgeleitete Eigenschaft
        /// </summary>
        public new string PZN { get; set; }
        /// <summary>
        /// Eine Liste zu den Indikationen
        /// </summary>
        public ObservableCollection<VosIcd10> Indications { get; private set; }
        /// <summary>
        /// Eine Liste mit Kontraindikationen
        /// </summary>
        public ObservableCollection<VosIcd10> Contraindications { get; private set; }
        /// <summary>
        /// Liste der nicht geeigneten Geschlechtergruppen
        /// </summary>
        public ObservableCollection<string> InappropriateGenderGroups { get; set; }
        /// <summary>
        /// Liste der Altersgruppen
        /// </summary>
        public ObservableCollection<string> AgeGroups { get; set; }
        /// <summary>
        /// Dauer der Nutzung
        /// </summary>
        public string UseDuration { get; set; }

        #region Verzeichnisdaten
        /// <summary>
        /// Der DiGA Status (Vorläufig (Aufnahme) Dauerhaft (Aufnahme))
        /// </summary>
        public VosMedicationPZNDiGAStatus Status { get; set; }
        /// <summary>
        /// Angabe zur Notwendigkeit der Hilfsmittel
        /// </summary>
        public VosMedicationPZNDiGAOptionalDevicesNecessity OptionalDevicesNecessity { get; set; }
        /// <summary>
        /// Liste der Hilfsmittel
        /// </summary>
        public string RequiredOptionalDevices { get; set; }
        /// <summary>
        /// Firmenname des Herstellers
        /// </summary>
        public string ManufacturerName { get; set; }
        /// <summary>
        /// Name des Ansprechpartners
        /// </summary>
        public string ManufacturerContactPerson { get; set; }
        /// <summary>
        /// Adresse zu weiteren Informationen
        /// </summary>
        public string ManufacturerContactDetails { get; set; }
        /// <summary>
        /// Ein Preis als Festwert
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// Weitere Kosten die addiert werden müssen
        /// </summary>
        public decimal AdditionalCosts { get; set; }
        /// <summary>
        /// Höchstbetrag der Erstattung
        /// </summary>
        public decimal MaximumAmountReimbursementRate { get; set; }
        /// <summary>
        /// Ausschlusskriterien
        /// </summary>
        public string ExclusionCriteria { get; set; }
        /// <summary>
        /// Aufzählung der Sprachunterstützung
        /// </summary>
        public ObservableCollection<string> AvailableLanguageVersions { get; set; }
        #endregion

        #region DiGA-Element
        /// <summary>
        /// The constructor does not create the properties in this region, so the reference-typed
        /// ones stay null until assigned.
        /// </summary>
        public VosCoding ExtensionCode { get; set; }
        public string ExpectedStartOfReimbursementFrom { get; set; }
        public string ExpectedStartOfReimbursementTo { get; set; }
        public bool? Dispensable { get; set; }
        public string AdditionalInformation { get; set; }
        public VosCoding BillableContents { get; set; }
        public List<ResourceReference> Versions { get; set; }
        public VosMedicationDigaStatus DigaStatus { get; set; }
        public VosMedicationDigaUsageRestriction DigaUsageRestriction { get; set; }
        #endregion

        /// <summary>
        /// Mixes the base hash with this type's fields. The PZN passed here is the one this class
        /// declares with new; base.GetHashCode only sees the inherited PZN, so both values end up
        /// in the result.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = CSharp.GetHashCode(base.GetHashCode(), PrescriptionUnit, ModulName, Name, InappropriateGenderGroups, AgeGroups, UseDuration, Status.GetHashCode(), OptionalDevicesNecessity.GetHashCode(), RequiredOptionalDevices,
                ManufacturerName, ManufacturerContactPerson, ManufacturerContactDetails, Price, AdditionalCosts, MaximumAmountReimbursementRate, ExclusionCriteria, AvailableLanguageVersions, PZN);
            // XOR folding ignores element order. Null elements add nothing. An element that occurs
            // twice cancels itself out.
            foreach (VosIcd10 item in Indications)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }
            foreach (VosIcd10 item in Contraindications)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }
            // Throws if InappropriateGenderGroups or AgeGroups was set to null, because both have
            // public setters. Indications and Contraindications can only be replaced inside this
            // class, and the constructor always fills them.
            foreach (string item in InappropriateGenderGroups)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }
            foreach (string item in AgeGroups)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }

            return hashCode;
        }

        /// <summary>
        /// The collections start empty so that GetHashCode can iterate them right after
        /// construction. Status and OptionalDevicesNecessity get explicit starting values instead
        /// of relying on the enum default.
        /// </summary>
        public VosMedicationDiga() : base()
        {
            Indications = new ObservableCollection<VosIcd10>();
            Contraindications = new ObservableCollection<VosIcd10>();
            InappropriateGenderGroups = new ObservableCollection<string>();
            AgeGroups = new ObservableCollection<string>();
            Status = VosMedicationPZNDiGAStatus.Undefined;
            OptionalDevicesNecessity = VosMedicationPZNDiGAOptionalDevicesNecessity.No;
            AvailableLanguageVersions = new ObservableCollection<string>();
        }
    }

    /// <summary>
    /// Status des DiGA-Elements (vorläufig/dauerhaft aufgenommen)
    /// </summary>
    public class VosMedicationDigaStatus
    {
        /// <summary>
        /// The two flags are independent and nullable. Null is kept apart from false, and nothing
        /// here stops both from being true.
        /// </summary>
        public bool? StatusPermanent { get; set; }
        public bool? StatusTemporary { get; set; }
    }

    /// <summary>
    /// Einschränkungen der Anwendung des DiGA-Elements
    /// </summary>
    public class VosMedicationDigaUsageRestriction
    {
        /// <summary>
        /// Not created by this class, so it stays null until assigned.
        /// </summary>
        public List<VosCoding> Observations { get; set; }
        /// <summary>
        /// Age bounds are decimals, and each bound may be null on its own.
        /// </summary>
        public decimal? AgeFrom { get; set; }
        public decimal? AgeTo { get; set; }
        public string Gender { get; set; }
        public decimal? Expiry { get; set; }
        public bool? Hospitalisation { get; set; }
    }
}
