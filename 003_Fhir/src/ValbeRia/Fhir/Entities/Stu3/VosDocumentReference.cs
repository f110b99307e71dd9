/*
 * Holds a FHIR DocumentReference resource: version identifiers, document type, e-recipe state and
 * access entries, creation and index dates, and the identifiers of a linked patient, device,
 * practitioner and organization. It also holds lists of content items, medication plans and
 * medication request identifiers. Each linked identifier has a read-only companion that builds a
 * relative reference from the target type's FhirObjectName and is left out of JSON. The
 * constructor creates every list empty, so callers can add to them without null checks.
 */
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Stu3.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosDocumentReference : VosEntry
    {
        public static string FhirObjectName { get { return "DocumentReference"; } }
        public static string SystemUrlDocumentType { get { return "https://fhir.kbv.de/CodeSystem/74_CS_VoS_DokumentTyp"; } }
        public static string ExtensionUrlERecipeState { get { return "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_ERezeptStatus"; } }
        public static string ExtensionUrlERecipeAccess { get { return "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_ERezeptZugriff"; } }
        public static string ExtensionUrlERecipeAccessCode { get { return "AccessCode"; } }
        public static string ExtensionUrlERecipeAccessTaskId { get { return "Task-ID"; } }
        public static string CodeAuthorPractitioner { get { return "Behandelnder"; } }
        public static string CodeAuthorDevice { get { return "System"; } }
        public static string Profile { get { return "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_DokuRef"; } }
        public string VersionSpecificIdentifier { get; set; }
        public string VersionIndependentIdentifier { get; set; }
        /// <summary>
        /// Has three states: null when the cancellation state was never set, otherwise true or
        /// false.
        /// </summary>
        public bool? ERecipeCancellationState { get; set; }
        public List<VosDocumentReferenceERecipeAccess> ERecipeAccesses { get; set; }
        public VosDocumentReferenceDocumentType DocumentType { get; set; }

        /// <summary>
        /// Returns null when PatientIdentifier is empty per IsNullOrEmpty, otherwise
        /// VosPatient.FhirObjectName, a slash and the identifier. The device, practitioner and
        /// organization references below follow the same rule with their own type names.
        /// </summary>
        [JsonIgnore]
        public string PatientIdentifierReference
        {
            get
            {
                return PatientIdentifier.IsNullOrEmpty() ? null : VosPatient.FhirObjectName + "/" + PatientIdentifier;
            }
        }

        public string PatientIdentifier { get; set; }
        /// <summary>
        /// Unlike the coverage dates, CreatedDate and IndexedDate are serialized as DateTime
        /// values. Their dd-MM-yyyy string outputs are excluded from JSON and serve only for direct
        /// reads.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        [JsonIgnore]
        public String CreatedDateOutput { get { return CreatedDate?.ToString("dd-MM-yyyy"); } }
        public DateTime? IndexedDate { get; set; }
        [JsonIgnore]
        public String IndexedDateOutput { get { return IndexedDate?.ToString("dd-MM-yyyy"); } }

        [JsonIgnore]
        public string CreatingDeviceIdentifierReference
        {
            get
            {
                return CreatingDeviceIdentifier.IsNullOrEmpty() ? null : VosDevice.FhirObjectName + "/" + CreatingDeviceIdentifier;
            }
        }

        public string CreatingDeviceIdentifier { get; set; }

        [JsonIgnore]
        public string PractitionerIdentifierReference
        {
            get
            {
                return PractitionerIdentifier.IsNullOrEmpty() ? null : VosPractitioner.FhirObjectName + "/" + PractitionerIdentifier;
            }
        }

        public string PractitionerIdentifier { get; set; }

        [JsonIgnore]
        public string OrganizationIdentifierReference
        {
            get
            {
                return OrganizationIdentifier.IsNullOrEmpty() ? null : VosOrganization.FhirObjectName + "/" + OrganizationIdentifier;
            }
        }

        public string OrganizationIdentifier { get; set; }
        public List<VosDocumentReferenceContentItem> Content { get; set; }

        public List<VosDocumentReferenceMedicationPlanItem> MedicationPlans { get; set; }
        public List<string> MedicationRequestIdentifiers { get; set; }
        /// <summary>
        /// This list is kept apart from MedicationRequestIdentifiers. Nothing here keeps the two
        /// lists' lengths or orders in step.
        /// </summary>
        public List<string> MedicationRequestExternalIdetifiers { get; set; }

        /// <summary>
        /// Sets the resource type and creates all five lists empty. The identifier constructor
        /// below chains here first, so the lists exist before Identifier is set.
        /// </summary>
        public VosDocumentReference()
        {
            fhirObjectName = FhirObjectName;
            Content = new List<VosDocumentReferenceContentItem>();
            MedicationRequestIdentifiers = new List<string>();
            MedicationRequestExternalIdetifiers = new List<string>();
            MedicationPlans = new List<VosDocumentReferenceMedicationPlanItem>();
            ERecipeAccesses = new List<VosDocumentReferenceERecipeAccess>();
        }

        public VosDocumentReference(string identifier) : this()
        {
            Identifier = identifier;
        }
    }
    }
