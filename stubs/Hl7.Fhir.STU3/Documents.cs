// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Document and exchange resources: Bundle, Composition, DocumentReference.
using System;
using System.Collections.Generic;

namespace Hl7.Fhir.Model
{
    public class Bundle : Resource
    {
        public enum BundleType
        {
            Document,
            Message,
            Transaction,
            TransactionResponse,
            Batch,
            BatchResponse,
            History,
            Searchset,
            Collection
        }

        public enum HTTPVerb
        {
            GET,
            POST,
            PUT,
            DELETE
        }

        public class LinkComponent : BackboneElement
        {
            public string Relation { get; set; }

            public string Url { get; set; }
        }

        public class EntryComponent : BackboneElement
        {
            public string FullUrl { get; set; }

            public Resource Resource { get; set; }

            public RequestComponent Request { get; set; }
        }

        public class RequestComponent : BackboneElement
        {
            public HTTPVerb? Method { get; set; }

            public string Url { get; set; }
        }

        public BundleType? Type { get; set; }

        public List<LinkComponent> Link { get; set; } = new List<LinkComponent>();

        /// <summary>
        /// Setting this or any other list property here to null leaves it null, unlike the library,
        /// whose list getters create an empty list again.
        /// </summary>
        public List<EntryComponent> Entry { get; set; } = new List<EntryComponent>();
    }

    public class Composition : DomainResource
    {
        public class SectionComponent : BackboneElement
        {
            public List<ResourceReference> Entry { get; set; } = new List<ResourceReference>();
        }

        public CompositionStatus? Status { get; set; }

        public CodeableConcept Type { get; set; }

        public ResourceReference Subject { get; set; }

        /// <summary>FHIR dateTime text.</summary>
        public string Date { get; set; }

        public List<ResourceReference> Author { get; set; } = new List<ResourceReference>();

        public string Title { get; set; }

        public ResourceReference Custodian { get; set; }

        public List<SectionComponent> Section { get; set; } = new List<SectionComponent>();
    }

    public class DocumentReference : DomainResource
    {
        public class RelatesToComponent : BackboneElement
        {
            public DocumentRelationshipType? Code { get; set; }

            public ResourceReference Target { get; set; }
        }

        public class ContentComponent : BackboneElement
        {
            public Attachment Attachment { get; set; }
        }

        public class ContextComponent : BackboneElement
        {
            public List<RelatedComponent> Related { get; set; } = new List<RelatedComponent>();
        }

        public class RelatedComponent : BackboneElement
        {
            public ResourceReference Ref { get; set; }
        }

        public Identifier MasterIdentifier { get; set; }

        public List<Identifier> Identifier { get; set; } = new List<Identifier>();

        public DocumentReferenceStatus? Status { get; set; }

        public CodeableConcept Type { get; set; }

        public ResourceReference Subject { get; set; }

        /// <summary>FHIR dateTime text.</summary>
        public string Created { get; set; }

        public DateTimeOffset? Indexed { get; set; }

        public List<ResourceReference> Author { get; set; } = new List<ResourceReference>();

        public ResourceReference Custodian { get; set; }

        public List<RelatesToComponent> RelatesTo { get; set; } = new List<RelatesToComponent>();

        public List<ContentComponent> Content { get; set; } = new List<ContentComponent>();

        public ContextComponent Context { get; set; }
    }
}
