namespace ValbeRia.Fhir.Entities.Stu3
{
    using Hl7.Fhir.Model;
    using Newtonsoft.Json;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;
    using ValbeRia.Fhir.Entities.Stu3.Base;

    /// <summary>
    /// Diagnosis entity holding an ICD-10-GM code, the optional cross, star, exclamation-mark and
    /// page-localization codes, and each code's own version. PatientIdentifierReference is left out
    /// of JSON and built on demand: identifier "123" gives VosPatient.FhirObjectName + "/123". A
    /// null or empty identifier gives null instead of a dangling "Name/".
    /// </summary>
    public class VosCondition : VosEntity
    {
        /// <summary>
        /// Gets the name of the system url icd-10-gm-code.
        /// </summary>
        public static string SystemUrlIcd10GmCode => "http://fhir.de/CodeSystem/dimdi/icd-10-gm";

        /// <summary>
        /// Gets the name of the extension url icd-10-gm-maincode-crosscode.
        /// </summary>
        public static string ExtensionUrlIcd10GmMaincodeCrosscode => "http://fhir.de/StructureDefinition/icd-10-gm-haupt-kreuz/0.2";

        /// <summary>
        /// Gets the name of the extension url icd-10-gm-star-code.
        /// </summary>
        public static string ExtensionUrlIcd10GmStarCode => "http://fhir.de/StructureDefinition/icd-10-gm-stern/0.2";

        /// <summary>
        /// Gets the name of the extension url icd-10-gm-ausrufezeichen.
        /// </summary>
        public static string ExtensionUrlIcd10GmExclamationMarkCode => "http://fhir.de/StructureDefinition/icd-10-gm-ausrufezeichen/0.2";

        /// <summary>
        /// Gets the name of the system url icd-10-gm-seitenlokalisation.
        /// </summary>
        public static string SystemUrlIcd10PageLocalization => "http://fhir.de/CodeSystem/kbv/s_icd_seitenlokalisation";

        /// <summary>
        /// Gets the name of the extension url icd-10-gm-diagnosesicherheit.
        /// </summary>
        public static string ExtensionUrlIcd10GmDiagnosticReliability => "http://fhir.de/StructureDefinition/icd-10-gm-diagnosesicherheit/0.2";

        /// <summary>
        /// Gets the name of the system url icd-10-gm-diagnosesicherheit.
        /// </summary>
        public static string SystemUrlIcd10GmDiagnosticReliability => "http://fhir.de/CodeSystem/kbv/s-icd-diagnosesicherheit";

        /// <summary>
        /// Gets the name of the extension url dauerdiagnose.
        /// </summary>
        public static string ExtensionUrlPermanentDiagnosticIdentifier => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_Diagnose_istDauerdiagnose";

        /// <summary>
        /// Gets the name of the system url (Identifier).
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Diagnose";

        /// <summary>
        /// Gets the fhir object name.
        /// </summary>
        public static string FhirObjectName => "Condition";

        /// <summary>
        /// Gets or sets value for the ICD-10-GM code element.
        /// </summary>
        public string? Icd10Code { get; set; }

        /// <summary>
        /// Gets or sets the version of the ICD-10-GM identifier.
        /// </summary>
        public string? Icd10CodeVersion { get; set; }

        /// <summary>
        /// Gets or sets the ICD-10-GM Maincode-Crosscode.
        /// </summary>
        public string? Icd10MainCodeCrossCode { get; set; }

        /// <summary>
        /// Gets or sets the version of the ICD-10-GM Maincode-Crosscode identifier.
        /// </summary>
        public string? Icd10MainCodeCrossCodeVersion { get; set; }

        /// <summary>
        /// Gets or sets the ICD-10-GM star code.
        /// </summary>
        public string? Icd10StarCode { get; set; }

        /// <summary>
        /// Gets or sets the version of the ICD-10-GM Star code identifier.
        /// </summary>
        public string? Icd10StarCodeVersion { get; set; }

        /// <summary>
        /// Gets or sets the ICD-10-GM exclamation mark code.
        /// </summary>
        public string? Icd10ExclamationMarkCode { get; set; }

        /// <summary>
        /// Gets or sets the version of the ICD-10-GM exclamation mark code identifier.
        /// </summary>
        public string? Icd10ExclamationMarkCodeVersion { get; set; }

        /// <summary>
        /// Gets or sets the ICD-10-GM pagelocalization.
        /// </summary>
        public string? Icd10Pagelocalization { get; set; }

        /// <summary>
        /// Gets or sets the version of the ICD-10-GM pagelocalization identifier.
        /// </summary>
        public string? Icd10PagelocalizationVersion { get; set; }

        /// <summary>
        /// Gets or sets the Patient Identifier element.
        /// </summary>
        public string? PatientIdentifier { get; set; }

        /// <summary>
        /// Gets the patient identifier reference.
        /// </summary>
        [JsonIgnore]
        public string? PatientIdentifierReference =>
            this.PatientIdentifier.IsNullOrEmpty()
                ? null
                : $"{VosPatient.FhirObjectName}/{this.PatientIdentifier}";

        /// <summary>
        /// Gets or sets the diagnostic reliability element.
        /// </summary>
        public VosConditionDiagnosticReliabilityType DiagnosticReliability { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the diagnosis is a permanent annotation.
        /// </summary>
        public bool? IsPermanentDiagnostic { get; set; }

        /// <summary>
        /// Every constructor passes through here, so fhirObjectName is always "Condition" before
        /// any other member is set.
        /// </summary>
        public VosCondition()
        {
            // The base class reads this protected field. It must match the static FhirObjectName
            // so that references built elsewhere as "Condition/{id}" point to this kind of entity.
            this.fhirObjectName = VosCondition.FhirObjectName;
            // Set explicitly so that a new condition starts with None, meaning no reliability was
            // given, rather than with whatever value the enum treats as its default.
            this.DiagnosticReliability = VosConditionDiagnosticReliabilityType.None;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the object name and the reliability
        /// default are in place before the identifier is assigned.
        /// </summary>
        public VosCondition(string identifier)
            : this()
        {
            Identifier = identifier;
        }
    }
}
