// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Base classes of the model: Base, Element, BackboneElement, Extension, Resource, DomainResource, Meta, Narrative.
using System.Collections.Generic;

namespace Hl7.Fhir.Model
{
    /// <summary>Root of every model class.</summary>
    public abstract class Base
    {
    }

    /// <summary>A data element; carries extensions.</summary>
    public abstract class Element : Base
    {
        public List<Extension> Extension { get; set; } = new List<Extension>();
    }

    /// <summary>An element nested inside a resource (the *Component classes).</summary>
    public abstract class BackboneElement : Element
    {
    }

    /// <summary>An extension: a url and a value, or nested extensions.</summary>
    public class Extension : Element
    {
        public string Url { get; set; }

        public Element Value { get; set; }
    }

    /// <summary>Root of every resource.</summary>
    public abstract class Resource : Base
    {
        public string Id { get; set; }

        public Meta Meta { get; set; }
    }

    /// <summary>A resource with narrative and extensions.</summary>
    public abstract class DomainResource : Resource
    {
        public Narrative Text { get; set; }

        public List<Extension> Extension { get; set; } = new List<Extension>();
    }

    public class Meta : Element
    {
        /// <summary>Canonical urls of the profiles the resource claims to conform to.</summary>
        public IEnumerable<string> Profile { get; set; } = new List<string>();
    }

    public class Narrative : Element
    {
        /// <summary>The XHTML text.</summary>
        public string Div { get; set; }
    }
}
