using System;
using System.Collections.ObjectModel;
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir.Entities.Stu3
{
    /// <summary>
    /// One allergy or intolerance of the patient. It links to the patient only through
    /// PatientIdentifier.
    /// </summary>
    public class VosAllergyIntolerance : VosEntity
    {
        /// <summary>
        /// Gets the name of the system url (Identifier).
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Allergie";
        /// <summary>
        /// Used as the resource type prefix when the base builds Reference.
        /// </summary>
        public static string FhirObjectName => "AllergyIntolerance";

        /// <summary>
        /// Gets or sets the clinical status element.
        /// </summary>
        [JsonIgnore]
        public AllergyIntolerance.AllergyIntoleranceClinicalStatus? ClinicalStatus { get; set; }
        /// <summary>
        /// Gets or sets the verification status element.
        /// </summary>
        [JsonIgnore]
        public AllergyIntolerance.AllergyIntoleranceVerificationStatus? VerificationStatus { get; set; }

        /// <summary>
        /// Gets or sets the type element.
        /// </summary>
        public VosAllergyIntoleranceType Type { get; set; }

        /// <summary>
        /// Gets or sets the Description element.
        /// </summary>
        public string? Description { get; set; }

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
        /// Gets or sets the reactions element.
        /// </summary>
        public ObservableCollection<VosAllergyIntoleranceReaction> Reactions { get; set; }

        public VosAllergyIntolerance()
        {
            // Without this, Reference on the base stays null even when Identifier is set.
            this.fhirObjectName = VosAllergyIntolerance.FhirObjectName;
            // Every new instance starts as active and confirmed. Other statuses must be set after
            // construction.
            this.ClinicalStatus = AllergyIntolerance.AllergyIntoleranceClinicalStatus.Active;
            this.VerificationStatus = AllergyIntolerance.AllergyIntoleranceVerificationStatus.Confirmed;
            this.Reactions = new ObservableCollection<VosAllergyIntoleranceReaction>();
        }

        /// <summary>
        /// Chains to this() so the defaults and the object name are set before Identifier.
        /// </summary>
        public VosAllergyIntolerance(string identifier) : this()
        {
            Identifier = identifier;
        }
    }
}
