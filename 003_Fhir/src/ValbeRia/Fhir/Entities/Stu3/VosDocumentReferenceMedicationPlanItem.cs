/*
 * A medication plan link inside a document reference: an entity that reports the DocumentReference
 * object name and carries only a link type.
 */
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosDocumentReferenceMedicationPlanItem : VosEntity
    {
        public static string FhirObjectName { get { return "DocumentReference"; } }

        public VosDocumentReferenceMedicationPlanLinkType LinkType { get; set; }

        public VosDocumentReferenceMedicationPlanItem()
        {
            fhirObjectName = FhirObjectName;
        }
    }
    }
