// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Two files only import these namespaces (ValbeRia/Fhir/FhirStu3EntityConverter.BundleVosPvsAndHelpers.cs imports Hl7.Fhir.Support,
// ValbeRia/Fhir/Entities/Stu3/VosPatientNativeLanguage.cs imports Hl7.Fhir.Serialization) and use nothing from them.
// One small type in each lets the using directives compile. There is no serialization in this stand-in.
namespace Hl7.Fhir.Support
{
    /// <summary>Marks the namespace; holds nothing.</summary>
    public static class SupportNamespace
    {
    }
}

namespace Hl7.Fhir.Serialization
{
    /// <summary>Marks the namespace; holds nothing.</summary>
    public static class SerializationNamespace
    {
    }
}
