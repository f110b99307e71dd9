/*
 * Declares an R4 entity validator type with no state; constructing it does nothing.
 */
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir.Validation
{
    public class R4FhirEntityValidator
    {
        public R4FhirEntityValidator()
        {

        }
    }
}
