/*
 * Models a document reference entry: patient, practitioner, organization and creating-device links
 * are kept as "Type/id" strings. Each link also has an id-only view that is recomputed from its
 * reference on every read. The entry also carries codings, medication plan children, content and
 * e-prescription access data. The three-argument constructor first runs the parameterless one,
 * which sets a default device reference and creates the collections, and then builds the typed
 * references from plain ids. GetHashCode mixes a subset of the fields with the codings.
 */
using Hl7.Fhir.Model;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GalsavanFramework;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Converter;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
    public class VosDocumentReference : VosEntry
    {
        /*the following can be used systems*/
        public static string SystemUrlTypeDocument { get => "https://fhir.kbv.de/CodeSystem/KBV_CS_VoS_DocumentType"; }
        /// <summary>
        /// Code system URLs for the XDS type and class codings; like the other statics here, each
        /// is a read-only property that returns a fixed string on every call.
        /// </summary>
        public static string SystemUrlTypeXDS { get => "http://ihe-d.de/CodeSystems/IHEXDStypeCode"; }
        public static string SystemUrlCategoryXDS { get => "http://ihe-d.de/CodeSystems/IHEXDSclassCode"; }

        //eRecipe Extensions
        public static string ExtensionUrlERecipeAccess { get => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_ePrescription_Access"; }
        /// <summary>
        /// Bare names rather than URLs, kept beside ExtensionUrlERecipeAccess for its access code
        /// and task id parts.
        /// </summary>
        public static string ExtensionUrlERecipeAccessCode { get => "AccessCode"; }
        public static string ExtensionUrlERecipeAccessTaskId { get => "Task-ID"; }

        public static string TypeAuthorPractitioner { get => "Practitioner"; }
        public static string TypeAuthorDevice { get => "Device"; }
        public static string Profile { get => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_DocumentReference"; }

        /// <summary>
        /// Zugriffsrechte
        /// </summary>
        public VosDocumentReferenceERecipeAccess ERecipeAccess { get; set; }
        /// <summary>
        /// Bezug zur enthaltenden Version des Dokumentes
        /// </summary>
        public string VersionSpecificIdentifier { get; set; }
        /// <summary>
        /// Versionsunabhängige ID für Folgedokumente
        /// </summary>
        public string VersionIndependentIdentifier { get; set; }
        /// <summary>
        /// Created empty by the constructor; GetHashCode enumerates it, so it must not be set to
        /// null.
        /// </summary>
        public ObservableCollection<VosCoding> Codings { get; set; }
        /// <summary>
        /// Dokumentenart welches in dem Dokument drin steckt
        /// </summary>
        public VosDocumentReferenceDocumentType DocumentType { get; set; }

        /// <summary>
        /// Optionaler Verweis auf den Patienten UUID eines Nutzers
        /// </summary>
        public string PatientIdentifierReference { get; set; }
        /// <summary>
        /// Ohne Reference Prefix
        /// </summary>
        public string PatientIdentifier => PatientIdentifierReference.GetIdFromString();
        /// <summary>
        /// Datum der Erstellung (optional)
        /// </summary>
        public DateTimeOffset? Date { get; set; }
        /// <summary>
        /// Full reference in "Type/id" form; the parameterless constructor gives it a fixed device
        /// default that neither constructor replaces.
        /// </summary>
        public string CreatingDeviceIdentifierReference { get; set; }
        public string CreatingDeviceIdentifier => CreatingDeviceIdentifierReference.GetIdFromString();
        /// <summary>
        /// Optional: Die UUID des Practitioners
        /// </summary>
        public string PractitionerIdentifierReference { get; set; }
        /// <summary>
        /// Expression-bodied, so it always follows the current PractitionerIdentifierReference.
        /// </summary>
        public string PractitionerIdentifier => PractitionerIdentifierReference.GetIdFromString();
        /// <summary>
        /// Die Organisation des Erstellers
        /// </summary>
        public string OrganizationIdentifierReference { get; set; }
        public string OrganizationIdentifier => OrganizationIdentifierReference.GetIdFromString();
        /// <summary>
        /// Eine Liste von untergeordneten Dokumenten
        /// </summary>
        public ObservableCollection<VosDocumentReferenceMedicationPlanItem> MedicationPlanItems { get; set; }
        /// <summary>
        /// Das Dokument, welches hier verlinkt oder direkt enthalten ist
        /// </summary>
        public VosDocumentReferenceContentItem Content { get; set; }
        public List<string> MedicationRequestIdentifiers { get; set; }

        /// <summary>
        /// Läd die Datenstruktur vor, wo bestimmte Inhalte einfach nur gesetzt werden können
        /// </summary>
        public VosDocumentReference() : base()
        {
            // Set first, so every instance, including those built by the three-argument
            // constructor, starts with this device as creator.
            CreatingDeviceIdentifierReference = "Device/GALRAVIO_BRIBERA";
            
            Codings = new ObservableCollection<VosCoding>();
            MedicationPlanItems = new ObservableCollection<VosDocumentReferenceMedicationPlanItem>();
            MedicationRequestIdentifiers = new List<string>();
        }

        /// <summary>
        /// Runs this() first, so the device default and the collections exist before the references
        /// are set. Each id gets its resource type prefixed: for example, patientIdentifier "42"
        /// gives "Patient/42". An id that IsNullOrEmpty reports as empty leaves that reference
        /// null.
        /// </summary>
        public VosDocumentReference(string patientIdentifier, string practitionerIdentifier, string organizationIdentifier) : this()
        {
            if (!patientIdentifier.IsNullOrEmpty())
            {
                PatientIdentifierReference = $"Patient/{patientIdentifier}";
            }

            if (!practitionerIdentifier.IsNullOrEmpty())
            {
                PractitionerIdentifierReference = $"Practitioner/{practitionerIdentifier}";
            }

            if (!organizationIdentifier.IsNullOrEmpty())
            {
                OrganizationIdentifierReference = $"Organization/{organizationIdentifier}";
            }
        }

        public override int GetHashCode()
        {
            // Date contributes only its calendar day as dd.MM.yyyy, so two dates on the same day
            // hash alike whatever their time, and a missing Date contributes 0. ERecipeAccess and
            // Content are read through ?. so null is allowed. The version identifiers,
            // MedicationPlanItems and MedicationRequestIdentifiers take no part.
            int hashCode = CSharp.GetHashCode(ERecipeAccess?.GetHashCode(), DocumentType, PatientIdentifierReference,
                Date.HasValue == true ? Date.Value.DateTime.ToString("dd.MM.yyyy").GetHashCode() : 0, CreatingDeviceIdentifierReference, PractitionerIdentifierReference, OrganizationIdentifierReference,
                 Content?.GetHashCode());

            // XOR makes the result independent of coding order, and two equal codings cancel each
            // other out; null entries add nothing.
            foreach (var item in Codings)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }

            return hashCode;
        }
    }
}
