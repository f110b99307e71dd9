// Enums der FHIR-Entitäten (R4 und STU3). Die Zahlenwerte sind die Codes der KBV-/fhir.de-Codesysteme, aus denen die Konverter sie lesen.
namespace ValbeRia.Fhir.Entities
{
    /// <summary>
    /// Unfallkennzeichen (KBV_VS_ERP_Accident_Type)
    /// </summary>
    public enum VosAccidentType
    {
        AccidentNo = 0,
        AccidentYesGeneral = 1,
        AccidentYesAtWork = 2
    }

    /// <summary>
    /// Kostenträgertyp (http://fhir.de/CodeSystem/versicherungsart-de-basis)
    /// </summary>
    public enum VosCoverageInsuranceProvider
    {
        None,
        GKV,
        PKV,
        BG,
        SEL,
        SOZ,
        GPV,
        PPV,
        BEI
    }

    /// <summary>
    /// Versichertenart (http://fhir.de/StructureDefinition/gkv/versichertenart)
    /// </summary>
    public enum VosCoverageInsuranceType
    {
        Undefined = -1,
        None = 0,
        [System.ComponentModel.Description("Mitglied")]
        Member = 1,
        [System.ComponentModel.Description("Familienversicherter")]
        FamilyMember = 3,
        [System.ComponentModel.Description("Rentner")]
        Pensioner = 5
    }

    /// <summary>
    /// Besondere Personengruppe (http://fhir.de/StructureDefinition/gkv/besondere-personengruppe)
    /// </summary>
    public enum VosCoveragePersonsSpecialGroup
    {
        None = 0,
        Bshg = 4,
        Bvg = 6,
        Sva1 = 7,
        Sva2 = 8,
        Asy = 9
    }

    /// <summary>
    /// DMP-Kennzeichen (http://fhir.de/StructureDefinition/gkv/dmp-kennzeichen)
    /// </summary>
    public enum VosCoverageDmp
    {
        None = 0,
        DiabetesType2 = 1,
        BreastCancer = 2,
        CoronaryHeartDisease = 3,
        DiabetesType1 = 4,
        Asthma = 5,
        Copd = 6,
        HeartFailure = 7,
        Depression = 8,
        BackPain = 9,
        Rheumatism = 10,
        Osteoporosis = 11,
        Obesity = 12
    }

    /// <summary>
    /// Statuskennzeichen (KBV_CS_SFHIR_KBV_STATUSKENNZEICHEN)
    /// </summary>
    public enum VosFlagState
    {
        None = 0,
        ASV = 1,
        DischargeManagement = 4,
        TSS = 7
    }

    /// <summary>
    /// Art der Versichertennummer des Patienten
    /// </summary>
    public enum VosIdentifierType
    {
        None,
        GKV,
        PKV,
        KVK
    }

    /// <summary>
    /// Geschlecht; die ersten vier Werte entsprechen AdministrativeGender
    /// </summary>
    public enum VosPatientGender
    {
        None = -1,
        Male = 0,
        Female = 1,
        X = 2,
        Unknown = 3,
        D = 4
    }

    /// <summary>
    /// Identifikator der Einrichtung
    /// </summary>
    public enum VosOrganizationIdentifierType
    {
        None,
        BSNR,
        IKNR,
        KZVA,
        KSN
    }

    /// <summary>
    /// Art der Arztnummer
    /// </summary>
    public enum VosPractitionerIdentifierType
    {
        None,
        Anr,
        Lanr = Anr, // dieselbe Arztnummer: VosPractitioner (STU3, R4 ohne ZANR) gibt sie als Anr an
        Zanr
    }

    /// <summary>
    /// Qualifikation der behandelnden Person (KBV_CS_FOR_Qualification_Type), dahinter die Arten der verantwortlichen Person
    /// </summary>
    public enum VosPractitionerQualificationType
    {
        None = -1,
        Doctor = 0,
        Dentist = 1,
        Midwife = 2,
        DoctorInTraining = 3,
        DoctorAsRepresentative = 4,
        KBV,
        ASV,
        INT,
        Apothecary,
        Erkunden
    }

    /// <summary>
    /// Verordnungstyp; "normale" Verordnung ohne eigenen Typ
    /// </summary>
    public enum VosMedicationRequestType
    {
        None = 0,
        Normal = None,
        Undefined = None
    }

    /// <summary>
    /// Kategorie des Arzneimittels (KBV_CS_ERP_Medication_Category)
    /// </summary>
    public enum VosMedicationCategoryCode
    {
        Medication = 0,
        Narcotic = 1,
        TPrescription = 2,
        Code3 = 3,
        Code4 = 4
    }

    /// <summary>
    /// Normgröße (http://fhir.de/StructureDefinition/normgroesse)
    /// </summary>
    public enum VosMedicationNormSize
    {
        None = 0,
        KA,
        KTP,
        N1,
        N2,
        N3,
        NB,
        Sonstiges
    }

    /// <summary>
    /// Status im DiGA-Verzeichnis
    /// </summary>
    public enum VosMedicationPZNDiGAStatus
    {
        Undefined,
        Temporary,
        Permanent
    }

    /// <summary>
    /// Erforderlichkeit von Zusatzgeräten einer DiGA
    /// </summary>
    public enum VosMedicationPZNDiGAOptionalDevicesNecessity
    {
        No,
        Yes
    }

    /// <summary>
    /// Dateiart eines Dokuments; die Beschreibung ist der MIME-Typ, den die Konverter schreiben und lesen
    /// </summary>
    public enum VosDocumentReferenceContentType
    {
        None,
        [System.ComponentModel.Description("application/pdf")]
        Pdf,
        [System.ComponentModel.Description("application/xml")]
        Xml,
        [System.ComponentModel.Description("application/pkcs7-mime")]
        Pkcs7
    }

    /// <summary>
    /// Dokumenttyp (KBV_CS_VoS_DocumentType)
    /// </summary>
    public enum VosDocumentReferenceDocumentType
    {
        None,
        Rezept,
        Signiertes_eRezept,
        Medikationsplan
    }
}
