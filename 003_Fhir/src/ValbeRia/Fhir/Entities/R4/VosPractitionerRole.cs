/*
 * Holds a practitioner role with only an ASV number.
 */
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
    public class VosPractitionerRole : VosEntity
    {
        public string AsvNumber { get; set; }
        public VosPractitionerRole()
        {
        }
    }
}
