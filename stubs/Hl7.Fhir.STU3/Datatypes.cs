// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// General data types: Coding, CodeableConcept, Identifier, ResourceReference, Period, Quantity, SimpleQuantity,
// Money, Ratio, Attachment, Timing, Dosage, Address, HumanName, ContactPoint.
using System.Collections.Generic;
using System.Linq;

namespace Hl7.Fhir.Model
{
    public class Coding : Element
    {
        public string System { get; set; }

        public string Version { get; set; }

        public string Code { get; set; }

        public string Display { get; set; }
    }

    public class CodeableConcept : Element
    {
        public List<Coding> Coding { get; set; } = new List<Coding>();

        public string Text { get; set; }
    }

    public class Identifier : Element
    {
        public CodeableConcept Type { get; set; }

        public string System { get; set; }

        public string Value { get; set; }
    }

    /// <summary>A reference to another resource ("Type/id"), an identifier or a display text.</summary>
    public class ResourceReference : Element
    {
        public string Reference { get; set; }

        public Identifier Identifier { get; set; }

        public string Display { get; set; }
    }

    public class Period : Element
    {
        /// <summary>FHIR dateTime text.</summary>
        public string Start { get; set; }

        /// <summary>FHIR dateTime text.</summary>
        public string End { get; set; }
    }

    public class Quantity : Element
    {
        public decimal? Value { get; set; }

        public string Unit { get; set; }

        public string System { get; set; }

        public string Code { get; set; }
    }

    public class SimpleQuantity : Quantity
    {
    }

    public class Money : Quantity
    {
    }

    public class Ratio : Element
    {
        public Quantity Numerator { get; set; }

        public Quantity Denominator { get; set; }
    }

    public class Attachment : Element
    {
        public string ContentType { get; set; }

        public string Language { get; set; }

        public byte[] Data { get; set; }

        public int? Size { get; set; }

        public byte[] Hash { get; set; }

        public string Title { get; set; }

        /// <summary>FHIR dateTime text.</summary>
        public string Creation { get; set; }
    }

    public class Timing : Element
    {
        public CodeableConcept Code { get; set; }
    }

    public class Dosage : Element
    {
        public string Text { get; set; }

        public Timing Timing { get; set; }

        /// <summary>SimpleQuantity or Range.</summary>
        public Element Dose { get; set; }
    }

    public class Address : Element
    {
        public enum AddressUse
        {
            Home,
            Work,
            Temp,
            Old
        }

        public enum AddressType
        {
            Postal,
            Physical,
            Both
        }

        public AddressUse? Use { get; set; }

        public AddressType? Type { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The library also exposes these lines as strings through Line, built over LineElement;
        /// this stub keeps only LineElement.
        /// </summary>
        public List<FhirString> LineElement { get; set; } = new List<FhirString>();

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }
    }

    public class HumanName : Element
    {
        public enum NameUse
        {
            Usual,
            Official,
            Temp,
            Nickname,
            Anonymous,
            Old,
            Maiden
        }

        public NameUse? Use { get; set; }

        public string Text { get; set; }

        public FhirString FamilyElement { get; set; }

        /// <summary>The value of <see cref="FamilyElement"/>.</summary>
        public string Family
        {
            get { return FamilyElement == null ? null : FamilyElement.Value; }
            set { FamilyElement = value == null ? null : new FhirString(value); }
        }

        /// <summary>
        /// Given and Suffix are plain string lists in this stub, while in the library each is a
        /// view over a list of FhirString (GivenElement, SuffixElement), as Prefix is here over
        /// PrefixElement.
        /// </summary>
        public IEnumerable<string> Given { get; set; } = new List<string>();

        public List<FhirString> PrefixElement { get; set; } = new List<FhirString>();

        /// <summary>The values of <see cref="PrefixElement"/>.</summary>
        public IEnumerable<string> Prefix
        {
            get { return PrefixElement == null ? new List<string>() : PrefixElement.Select(p => p.Value).ToList(); }
            set { PrefixElement = value == null ? new List<FhirString>() : value.Select(p => new FhirString(p)).ToList(); }
        }

        public IEnumerable<string> Suffix { get; set; } = new List<string>();
    }

    public class ContactPoint : Element
    {
        public enum ContactPointSystem
        {
            Phone,
            Fax,
            Email,
            Pager,
            Url,
            Sms,
            Other
        }

        public ContactPointSystem? System { get; set; }

        public string Value { get; set; }
    }
}
