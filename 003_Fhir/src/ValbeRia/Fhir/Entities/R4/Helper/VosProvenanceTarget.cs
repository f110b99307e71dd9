/*
 * Holds one provenance target as an element reference and its type name.
 */
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosProvenanceTarget : VosEntity
    {
        public string ElementReference { get; set; }

        public string Type { get; set; }
    }
}
