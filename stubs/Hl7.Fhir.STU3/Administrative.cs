// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Administrative resources: Patient, Practitioner, PractitionerRole, Organization, Device, Coverage.
using System.Collections.Generic;

namespace Hl7.Fhir.Model
{
    /// <summary>
    /// Only some Patient elements are here, as plain properties; the library class has more, such
    /// as Active and Telecom, and keeps BirthDate in a BirthDateElement.
    /// </summary>
    public class Patient : DomainResource
    {
        public class CommunicationComponent : BackboneElement
        {
            public CodeableConcept Language { get; set; }
        }

        public List<Identifier> Identifier { get; set; } = new List<Identifier>();

        public List<HumanName> Name { get; set; } = new List<HumanName>();

        public Code<AdministrativeGender> GenderElement { get; set; }

        /// <summary>The value of <see cref="GenderElement"/>.</summary>
        public AdministrativeGender? Gender
        {
            get { return GenderElement == null ? null : GenderElement.Value; }
            set { GenderElement = value == null ? null : new Code<AdministrativeGender>(value); }
        }

        /// <summary>FHIR date text (yyyy, yyyy-MM or yyyy-MM-dd).</summary>
        public string BirthDate { get; set; }

        public List<Address> Address { get; set; } = new List<Address>();

        public List<CommunicationComponent> Communication { get; set; } = new List<CommunicationComponent>();
    }

    public class Practitioner : DomainResource
    {
        public class QualificationComponent : BackboneElement
        {
            public CodeableConcept Code { get; set; }
        }

        public List<Identifier> Identifier { get; set; } = new List<Identifier>();

        public List<HumanName> Name { get; set; } = new List<HumanName>();

        public List<ContactPoint> Telecom { get; set; } = new List<ContactPoint>();

        public List<QualificationComponent> Qualification { get; set; } = new List<QualificationComponent>();
    }

    public class PractitionerRole : DomainResource
    {
        public ResourceReference Practitioner { get; set; }

        public ResourceReference Organization { get; set; }
    }

    public class Organization : DomainResource
    {
        public List<Identifier> Identifier { get; set; } = new List<Identifier>();

        public string Name { get; set; }

        public List<ContactPoint> Telecom { get; set; } = new List<ContactPoint>();

        public List<Address> Address { get; set; } = new List<Address>();
    }

    public class Device : DomainResource
    {
        public List<Identifier> Identifier { get; set; } = new List<Identifier>();
    }

    public class Coverage : DomainResource
    {
        public List<Identifier> Identifier { get; set; } = new List<Identifier>();

        public FinancialResourceStatusCodes? Status { get; set; }

        public CodeableConcept Type { get; set; }

        public ResourceReference Subscriber { get; set; }

        public ResourceReference Beneficiary { get; set; }

        public Period Period { get; set; }

        public List<ResourceReference> Payor { get; set; } = new List<ResourceReference>();
    }
}
