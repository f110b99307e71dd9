using System;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using GalsavanFramework.UI.Data;
using ValbeRia.Fhir.Entities.RestHttp;

namespace ValbeRia.Fhir.Entities.Base
{
    /// <summary>
    /// Basis Entität
    /// </summary>
    public abstract class VosEntity : ObservableObject
    {
        #region Konstanten

        /// <summary>
        /// Default Wert eines neuen Objektes, welches noch nicht in FHIR gespeichert wurde.
        /// </summary>
        public static readonly string DEFAULT_NEW_IDENTIFIER = "New";

        #region Adress - Extension URLs

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard im Straßenname (Street)
        /// </summary>
        public static string AddressExtensionUrlStreet => "http://hl7.org/fhir/StructureDefinition/iso21090-ADXP-streetName";

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Hausnummer (HouseNumber)
        /// </summary>
        public static string AddressExtensionUrlHouseNumber => "http://hl7.org/fhir/StructureDefinition/iso21090-ADXP-houseNumber";

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Anhang (Additional Information)
        /// </summary>
        public static string AddressExtensionUrlSuffix => "http://hl7.org/fhir/StructureDefinition/iso21090-ADXP-additionalLocator";

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Postfach (POST BOX)
        /// </summary>
        public static string AddressExtensionUrlPostBox => "http://hl7.org/fhir/StructureDefinition/iso21090-ADXP-postBox";

        #endregion
        #region HumanNames - Extension URLs

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Namenspräfix (NamePrefix)
        /// </summary>
        public static string HumanNameExtensionUrlPrefixWord => "http://hl7.org/fhir/StructureDefinition/humanname-own-prefix";

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Nachname (Lastname)
        /// </summary>
        public static string HumanNameExtensionUrlLastName => "http://hl7.org/fhir/StructureDefinition/humanname-own-name";

        /// <summary>
        /// Übergabe Url für den neuen HL7-Standard für Titel (Academic Title)
        /// </summary>
        public static string HumanNameExtensionUrlEntityNamePartQualifier => "http://hl7.org/fhir/StructureDefinition/iso21090-EN-qualifier";

        #endregion

        #region Patient - Extension Url

        /// <summary>
        /// WeldelorContractId
        /// </summary>
        public static string PatientExtensionUrlWeldelorContractId => "weldelorContractId";

        #endregion

        #region Organization

        /// <summary>
        /// ASV-Nummer
        /// </summary>
        public static string SystenUrlAsvNumber => "http://fhir.de/NamingSystem/asv/teamnummer";

        #endregion
        #region Observation

        /// <summary>
        /// System Url LOINC.org
        /// </summary>
        public static string SystemUrlLoincOrg => "http://loinc.org";

        /// <summary>
        /// System Url QUANTITY
        /// </summary>
        public static string SystemUrlQuantity => "http://unitsofmeasure.org";

        #endregion

        #region AdditionalInformation - Extension URLs

        /// <summary>
        /// A plain key, not a URL, like the Hmv names below.
        /// </summary>
        public static string ExtensionUrlAdditionalInformationConsultationHoursRequired => "SprechstundenBedarf";

        #endregion
        #region MedicationPZNDiGA - Extension URLs

        /// <summary>
        /// Each getter returns the same literal on every call. Data written with an earlier value
        /// will not equal a changed one.
        /// </summary>
        public static string ExtensionUrlMedicationPZNDiGA => "http://solnorex.de/fhir/StructureDefinition/diga";
        public static string ExtensionUrlMedicationPZNDiGAPrescriptionUnit => "http://solnorex.de/fhir/StructureDefinition/diga-verordnungseinheit";
        public static string ExtensionUrlMedicationPZNDiGAModulName => "http://solnorex.de/fhir/StructureDefinition/diga-modul-name";
        public static string ExtensionUrlMedicationPZNDiGAName => "http://solnorex.de/fhir/StructureDefinition/diga-name";
        public static string ExtensionUrlMedicationPZNDiGAIndications => "http://solnorex.de/fhir/StructureDefinition/indikationen";
        public static string ExtensionUrlMedicationPZNDiGAContraindications => "http://solnorex.de/fhir/StructureDefinition/kontraindikationen";
        public static string ExtensionUrlMedicationPZNDiGAInappropriateGenderGroups => "http://solnorex.de/fhir/StructureDefinition/nicht-indizierte-geschlechtskennzeichen";
        public static string ExtensionUrlMedicationPZNDiGAInappropriateGenderGroupsValue => "http://solnorex.de/fhir/StructureDefinition/nicht-indizierte-geschlechtskennzeichen-value";
        public static string ExtensionUrlMedicationPZNDiGAAgeGroups => "http://solnorex.de/fhir/StructureDefinition/altersgruppen";
        public static string ExtensionUrlMedicationPZNDiGAAgeGroupsValue => "http://solnorex.de/fhir/StructureDefinition/altersgruppen-value";
        public static string ExtensionUrlMedicationPZNDiGAUseDuration => "http://solnorex.de/fhir/StructureDefinition/anwendungsdauer";
        public static string ExtensionUrlMedicationPZNDiGAStatus => "http://solnorex.de/fhir/StructureDefinition/status-im-diga-verzeichnis";
        public static string SystemUrlMedicationPZNDiGAStatus => "http://solnorex.de/fhir/CodeSystem/diga-status";
        public static string ExtensionUrlMedicationPZNDiGAOptionalDevicesNecessity => "http://solnorex.de/fhir/StructureDefinition/erforderlichkeit-von-zusatzgeraeten";
        public static string SystemUrlMedicationPZNDiGAOptionalDevicesNecessity => "http://solnorex.de/fhir/CodeSystem/zusatzgeraete-erforderlichkeit";
        public static string ExtensionUrlMedicationPZNDiGARequiredOptionalDevices => "http://solnorex.de/fhir/StructureDefinition/erforderliche-zusatzgeraete";
        public static string ExtensionUrlMedicationPZNDiGAManufacturerName => "http://solnorex.de/fhir/StructureDefinition/hersteller-name";
        public static string ExtensionUrlMedicationPZNDiGAManufacturerContactPerson => "http://solnorex.de/fhir/StructureDefinition/hersteller-ansprechpartner";
        public static string ExtensionUrlMedicationPZNDiGAManufacturerContactDetails => "http://solnorex.de/fhir/StructureDefinition/hersteller-kontaktdaten";
        public static string ExtensionUrlMedicationPZNDiGAPrice => "http://solnorex.de/fhir/StructureDefinition/preis";
        public static string ExtensionUrlMedicationPZNDiGAAdditionalCosts => "http://solnorex.de/fhir/StructureDefinition/zusaetzliche-mehrkosten";
        public static string ExtensionUrlMedicationPZNDiGAMaximumAmountReimbursementRate => "http://solnorex.de/fhir/StructureDefinition/hoechstbetrag-verguetungsbetrag";
        public static string ExtensionUrlMedicationPZNDiGAExclusionCriteria => "http://solnorex.de/fhir/StructureDefinition/ausschlusskriterien";
        public static string ExtensionUrlMedicationPZNDiGAAvailableLanguageVersions => "http://solnorex.de/fhir/StructureDefinition/verfuegbare-sprachversionen";
        public static string ExtensionUrlMedicationPZNDiGAAvailableLanguageVersionsValue => "http://solnorex.de/fhir/StructureDefinition/verfuegbare-sprachversionen-value";
        #endregion

        #region MedicationPackage - Extension URLs
        /// <summary>
        /// ISO 4217 currency code, read together with the code system on the next line.
        /// </summary>
        public static string CodePackageExtensionAvp => "EUR";
        public static string SystemUriPackage_ExtensionAvp => "urn:iso:std:iso:4217";
        public static string ExtensionUrlAvp => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_AVP";
        #endregion

        #region HmvServiceRequestCode

        /// <summary>
        /// Plain names, not URLs, used as system and extension keys.
        /// </summary>
        public static string SystemUrlHmvProductCode => "HmvProductCode";
        public static string SystemUrlHmvClassificationCode => "HmvClassificationCode";
        public static string ExtensionUrlHmvPeriod => "HmvPeriod";
        public static string ExtensionUrlHmvCondition => "HmvCondition";
        public static string ExtensionUrlHmvJustification => "HmvJustification";

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Bibliothek-Version.
        /// </summary>
        [JsonIgnore]
        public virtual string ProfileVersion => "";

        /// <summary>
        /// Eindeutiger interner ID-Wert. Wird verwendet für Lokaldaten- und Netzwerkübertragung.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Ist von der Datenquelle abgerufen wurden (Löschflag).
        /// </summary>
        [JsonIgnore]
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Gibt an, ob die Entität leer ist
        /// </summary>
        [JsonIgnore]
        public virtual bool IsEmpty
        {
            // Only Identifier counts here; derived classes may override to consider their own
            // fields. An entity carrying DEFAULT_NEW_IDENTIFIER is not empty.
            get
            {
                if (!Identifier.IsNullOrEmpty())
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Interner ID-Wert. Wird verwendet für Lokaldaten- und Netzwerkübertragung. Ist keine ID vorhanden wird die Standard-ID genommen.
        /// </summary>
        [JsonIgnore]
        public string GetIdentifierForSearch
        {
            get
            {
                // Null or empty gives "New", so every unsaved entity is searched under that same
                // id.
                return Identifier.IsNullOrEmpty()
                    ? DEFAULT_NEW_IDENTIFIER
                    : Identifier;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert ein neue Instanz der <see cref="VosEntity"/> Klasse.
        /// </summary>
        protected VosEntity()
        {

        }

        #endregion
    }
}
