// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Clinical resources: Condition, AllergyIntolerance, Observation, Medication, MedicationRequest, MedicationStatement.
using System.Collections.Generic;

namespace Hl7.Fhir.Model
{
    public class Condition : DomainResource
    {
        public enum ConditionClinicalStatusCodes
        {
            Active,
            Recurrence,
            Inactive,
            Remission,
            Resolved
        }

        public enum ConditionVerificationStatus
        {
            Provisional,
            Differential,
            Confirmed,
            Refuted,
            EnteredInError,
            Unknown
        }

        public ConditionClinicalStatusCodes? ClinicalStatus { get; set; }

        public ConditionVerificationStatus? VerificationStatus { get; set; }

        public CodeableConcept Code { get; set; }

        /// <summary>
        /// Setting BodySite or any other list property in this stub to null leaves it null when
        /// read, whereas the library's list getters create a new empty list in that case.
        /// </summary>
        public List<CodeableConcept> BodySite { get; set; } = new List<CodeableConcept>();

        public ResourceReference Subject { get; set; }
    }

    public class AllergyIntolerance : DomainResource
    {
        public enum AllergyIntoleranceClinicalStatus
        {
            Active,
            Inactive,
            Resolved
        }

        public enum AllergyIntoleranceVerificationStatus
        {
            Unconfirmed,
            Confirmed,
            Refuted,
            EnteredInError
        }

        public enum AllergyIntoleranceType
        {
            Allergy,
            Intolerance
        }

        public class ReactionComponent : BackboneElement
        {
            public CodeableConcept Substance { get; set; }

            public List<CodeableConcept> Manifestation { get; set; } = new List<CodeableConcept>();
        }

        public AllergyIntoleranceClinicalStatus? ClinicalStatus { get; set; }

        public AllergyIntoleranceVerificationStatus? VerificationStatus { get; set; }

        public AllergyIntoleranceType? Type { get; set; }

        public CodeableConcept Code { get; set; }

        public ResourceReference Patient { get; set; }

        public List<ReactionComponent> Reaction { get; set; } = new List<ReactionComponent>();
    }

    public class Observation : DomainResource
    {
        public ObservationStatus? Status { get; set; }

        public CodeableConcept Code { get; set; }

        public ResourceReference Subject { get; set; }

        /// <summary>Quantity, FhirBoolean, CodeableConcept, ...</summary>
        public Element Value { get; set; }
    }

    public class Medication : DomainResource
    {
        public class IngredientComponent : BackboneElement
        {
            /// <summary>CodeableConcept or ResourceReference.</summary>
            public Element Item { get; set; }

            public bool? IsActive { get; set; }

            public Ratio Amount { get; set; }
        }

        public class PackageComponent : BackboneElement
        {
            public CodeableConcept Container { get; set; }

            public List<ContentComponent> Content { get; set; } = new List<ContentComponent>();
        }

        public class ContentComponent : BackboneElement
        {
            /// <summary>CodeableConcept or ResourceReference.</summary>
            public Element Item { get; set; }

            public SimpleQuantity Amount { get; set; }
        }

        public CodeableConcept Code { get; set; }

        public bool? IsOverTheCounter { get; set; }

        public ResourceReference Manufacturer { get; set; }

        public CodeableConcept Form { get; set; }

        public List<IngredientComponent> Ingredient { get; set; } = new List<IngredientComponent>();

        public PackageComponent Package { get; set; }
    }

    public class MedicationRequest : DomainResource
    {
        public enum MedicationRequestIntent
        {
            Proposal,
            Plan,
            Order,
            InstanceOrder
        }

        public class RequesterComponent : BackboneElement
        {
            public ResourceReference Agent { get; set; }

            public ResourceReference OnBehalfOf { get; set; }
        }

        public class DispenseRequestComponent : BackboneElement
        {
            public SimpleQuantity Quantity { get; set; }
        }

        public class SubstitutionComponent : BackboneElement
        {
            public bool? Allowed { get; set; }
        }

        public Identifier GroupIdentifier { get; set; }

        public MedicationRequestIntent? Intent { get; set; }

        /// <summary>CodeableConcept or ResourceReference.</summary>
        public Element Medication { get; set; }

        public ResourceReference Subject { get; set; }

        /// <summary>FHIR dateTime text.</summary>
        public string AuthoredOn { get; set; }

        public RequesterComponent Requester { get; set; }

        public DispenseRequestComponent DispenseRequest { get; set; }

        public SubstitutionComponent Substitution { get; set; }
    }

    public class MedicationStatement : DomainResource
    {
        public enum MedicationStatementStatus
        {
            Active,
            Completed,
            EnteredInError,
            Intended,
            Stopped,
            OnHold
        }

        public enum MedicationStatementTaken
        {
            Y,
            N,
            Unk,
            Na
        }

        public MedicationStatementStatus? Status { get; set; }

        /// <summary>CodeableConcept or ResourceReference.</summary>
        public Element Medication { get; set; }

        /// <summary>FhirDateTime or Period.</summary>
        public Element Effective { get; set; }

        public ResourceReference Subject { get; set; }

        public MedicationStatementTaken? Taken { get; set; }

        public List<Dosage> Dosage { get; set; } = new List<Dosage>();
    }
}
