/*
 * Adds an external identifier string to VosEntity for entries that derive from it.
 */
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosEntry : VosEntity
    {
        public string ExternalIdentifier { get; set; }
    }
    }
