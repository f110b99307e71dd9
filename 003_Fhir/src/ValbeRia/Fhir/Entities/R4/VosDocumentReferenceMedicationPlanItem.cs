/*
 * Plan item pointing to another document reference with a link type; Reference prefixes
 * Identifier, or is null when Identifier is empty.
 */
using Hl7.Fhir.Model;

using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
    public class VosDocumentReferenceMedicationPlanItem : VosEntity
    {
        public DocumentRelationshipType? LinkType { get; set; }
        public string Reference { get => Identifier.IsNullOrEmpty() ? null : $"DocumentReference/{Identifier}"; }
    }
}
