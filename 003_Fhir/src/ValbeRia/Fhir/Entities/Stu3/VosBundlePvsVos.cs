namespace ValbeRia.Fhir.Entities.Stu3
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using GalsavanFramework;
    using GalsavanFramework.Extensions;
    using ValbeRia.Localization;
    using ValbeRia.Fhir.Entities.Stu3.Base;

    /// <summary>
    /// Holds everything belonging to one PVS-to-VoS bundle: composition data, practitioners,
    /// patient, coverage, observations and the entry lists.
    /// </summary>
    public class VosBundlePvsVos : VosEntity
    {
        /// <summary>
        /// Gets the name of the system url author type, required.
        /// </summary>
        public static string SystemUrlCompositionAuthorType => "https://fhir.kbv.de/CodeSystem/74_CS_VoS_AuthorTyp";

        /// <summary>
        /// Gets the name of the system url call context, required.
        /// </summary>
        public static string SystemUrlCallContext => "urn:ietf:rfc:3986";

        /// <summary>
        /// Gets the name of the extension url call context, optional.
        /// </summary>
        public static string ExtensionUrlCallContext => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_AufrufKontext";

        /// <summary>
        /// Gets the code of the composition type device.
        /// </summary>
        public static string CodeAuthorTypeDevice => "System";

        /// <summary>
        /// Gets the code of the composition type user_primarySystem.
        /// </summary>
        public static string CodeAuthorTypeUserPrimarySystem => "Anwender";

        /// <summary>
        /// Gets the code of the composition type.
        /// </summary>
        public static string CodeCompositionType => "11503-0";

        /// <summary>
        /// Gets the name of the system Profile (Identifier).
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Bundle_PVS_VoS";

        /// <summary>
        /// Gets or sets the composition id element.
        /// </summary>
        [JsonIgnore]
        public string? CompositionId { get; set; }

        /// <summary>
        /// Gets or sets the composition title element.
        /// </summary>
        [JsonIgnore]
        public string CompositionTitle { get; set; }

        /// <summary>
        /// Gets or sets the composition date as converted string element.
        /// </summary>
        [JsonIgnore]
        public string? CompositionDate { get; set; }

        /// <summary>
        /// Gets or sets the entry component fulls url element.
        /// </summary>
        public string? EntryComponentFullUrl { get; set; }

        /// <summary>
        /// Gets the practitioners collection element.
        /// </summary>
        [JsonIgnore]
        public List<VosPractitioner> VosPractitioners { get; private set; }

        /// <summary>
        /// Gets or sets the primary practice that composited this document.
        /// </summary>
        public VosPractitionerRole? VosPractitionerRole { get; set; }

        /// <summary>
        /// Gets or sets the patient element.
        /// </summary>
        public VosPatient? VosPatient { get; set; }

        /// <summary>
        /// Gets or sets the coverage element.
        /// </summary>
        public VosCoverage? VosCoverage { get; set; }

        /// <summary>
        /// Gets or sets the patients weight element.
        /// </summary>
        public VosObservationWeight? VosPatientWeight { get; set; }

        /// <summary>
        /// Gets or sets the patients height element.
        /// </summary>
        public VosObservationHeight? VosPatientHeight { get; set; }

        /// <summary>
        /// Gets or sets the patients creatinine value element.
        /// </summary>
        public VosObservationCreatinineValue? VosPatientCreatinineValue { get; set; }

        /// <summary>
        /// Gets or sets the pregnant element.
        /// </summary>
        public VosObservationPregnant? VosPatientPregnant { get; set; }

        /// <summary>
        /// Gets or sets the patients breast feeding element.
        /// </summary>
        public VosObservationBreastFeeding? VosPatientBreastFeeding { get; set; }

        /// <summary>
        /// Gets the patient observations collection element.
        /// </summary>
        [JsonIgnore]
        public List<VosObservation<Object, Object>> VosPatientObservations { get; private set; }

        /// <summary>
        /// Gets the document reference collection element.
        /// </summary>
        public List<VosDocumentReference> VosDocumentReferences { get; private set; }

        /// <summary>
        /// Gets the patient allergy intolerance collection element.
        /// </summary>
        public List<VosAllergyIntolerance> VosPatientAllergyIntolerances { get; private set; }

        /// <summary>
        /// Gets the condition collection element.
        /// </summary>
        public List<VosCondition> VosPatientConditions { get; private set; }

        /// <summary>
        /// Gets the medicationRequest collection element.
        /// </summary>
        public List<VosMedicationRequest> VosMedicationRequests { get; private set; }

        /// <summary>
        /// Gets the medication reference collection element.
        /// </summary>
        public List<VosMedication> VosMedications { get; private set; }

        /// <summary>
        /// Gets the medicationStatement collection element.
        /// </summary>
        public List<VosMedicationStatement> VosMedicationStatements { get; private set; }

        /// <summary>
        /// Gets the first practitioner of the practitioner collection that has the qualification doctor, dentist etc.
        /// </summary>
        public VosPractitioner? VosPractitionerResponsible
        {
            // Null unless at least one practitioner is DoctorInTraining or DoctorAsRepresentative.
            // Only then is the first Doctor, Dentist or Midwife returned, and that can still be
            // null.
            get
            {
                // For example, [Doctor] alone gives null, while [DoctorInTraining, Doctor] gives
                // the Doctor.
                if (!this.VosPractitioners.Any(practitioner => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.DoctorInTraining, VosPractitionerQualificationType.DoctorAsRepresentative)))
                {
                    return null;
                }

                return this.VosPractitioners.FirstOrDefault(practitioner => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.Doctor, VosPractitionerQualificationType.Dentist, VosPractitionerQualificationType.Midwife));
            }
        }

        /// <summary>
        /// Gets the issuing practitioner.
        /// </summary>
        public VosPractitioner? VosPractitionerIssuing
        {
            // Prefers the first DoctorInTraining or DoctorAsRepresentative and otherwise falls
            // back to the first practitioner. It is null only for an empty list.
            get
            {
                // For example, [DoctorInTraining, Doctor] issues as the trainee while the Doctor
                // is responsible; [Doctor, Dentist] issues as the Doctor.
                return
                    this.VosPractitioners.FirstOrDefault(practitioner => practitioner.QualificationType.EqualsAny(VosPractitionerQualificationType.DoctorInTraining, VosPractitionerQualificationType.DoctorAsRepresentative)) ??
                    this.VosPractitioners.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets or sets the organization element.
        /// </summary>
        public VosOrganization? VosOrganization { get; set; }

        /// <summary>
        /// Gets or sets the device element.
        /// </summary>
        public VosDevice? VosDevice { get; set; }

        /// <summary>
        /// Gets or sets the user_primarySystem element.
        /// </summary>
        public VosUserPrimarySystem? VosUserPrimarySystem { get; set; }

        /// <summary>
        /// Gets or sets the fhir call context.
        /// </summary>
        public FhirStartUpContext FhirCallContext { get; set; }

        /// <summary>
        /// Gets or sets the fhir call context value.
        /// </summary>
        [JsonIgnore]
        public string? FhirCallContextValue { get; set; }

        /// <summary>
        /// False when VosCoverage is null; true only for GKV.
        /// </summary>
        [JsonIgnore]
        public bool IsNationalCostUnitType
        {
            get { return this.VosCoverage?.CostUnitType == VosCoverageInsuranceProvider.GKV; }
        }

        /// <summary>
        /// All lists and the organization, device and user objects are created here. Patient,
        /// coverage, practitioner role and the single observations stay null until set.
        /// </summary>
        public VosBundlePvsVos()
        {
            this.FhirCallContext = FhirStartUpContext.None;
            // The setter is private, so this instance lives as long as the bundle. The responsible
            // and issuing getters rely on it never being null.
            this.VosPractitioners = new List<VosPractitioner>();
            this.VosOrganization = new VosOrganization();
            this.VosDevice = new VosDevice();
            this.VosUserPrimarySystem = new VosUserPrimarySystem();
            this.VosPatientObservations = new List<VosObservation<object, object>>();
            this.VosDocumentReferences = new List<VosDocumentReference>();
            this.VosPatientAllergyIntolerances = new List<VosAllergyIntolerance>();
            this.VosPatientConditions = new List<VosCondition>();
            this.VosMedicationRequests = new List<VosMedicationRequest>();
            this.VosMedications = new List<VosMedication>();
            this.VosMedicationStatements = new List<VosMedicationStatement>();

            this.CompositionTitle = "Random Title";
        }
    }
}
