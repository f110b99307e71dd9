// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Value sets that the model declares at namespace level. Members are listed in the order of the STU3 value set,
// because callers cast them to and from int (and to the project's own enums).
namespace Hl7.Fhir.Model
{
    public enum AdministrativeGender
    {
        Male,
        Female,
        Other,
        Unknown
    }

    public enum ObservationStatus
    {
        Registered,
        Preliminary,
        Final,
        Amended,
        Corrected,
        Cancelled,
        EnteredInError,
        Unknown
    }

    public enum CompositionStatus
    {
        Preliminary,
        Final,
        Amended,
        EnteredInError
    }

    public enum DocumentReferenceStatus
    {
        Current,
        Superseded,
        EnteredInError
    }

    public enum DocumentRelationshipType
    {
        Replaces,
        Transforms,
        Signs,
        Appends
    }

    public enum FinancialResourceStatusCodes
    {
        Active,
        Cancelled,
        Draft,
        EnteredInError
    }
}
