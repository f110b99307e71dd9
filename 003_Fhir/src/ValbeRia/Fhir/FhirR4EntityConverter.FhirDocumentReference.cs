/*
 * Builds a FHIR R4 DocumentReference from a GalsavanDocumentReference. The resource starts with
 * empty Author, Category, Content and RelatesTo lists and a fixed Current status and local-time
 * LastUpdated stamp. Identifiers, codings, subject, authors, custodian, attachment, related
 * medication requests, plan-item relations and an e-recipe access extension are then added, each
 * only when its source value is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        #region DocumentReference

        public DocumentReference FhirDocumentReference(GalsavanDocumentReference galsavanDocumentReference)
        {
            // Meta.Profile holds one entry of the form profile|version built from the class-wide
            // Profile and the instance ProfileVersion; an empty version leaves the text ending in
            // the bar. The empty lists created here let later steps call Add without null checks.
            var fhirDocumentReference = new DocumentReference
            {
                Id = galsavanDocumentReference.Identifier,
                Meta = new Meta
                {
                    Profile = new List<string>(new[]
                        {$"{GalsavanDocumentReference.Profile}|{galsavanDocumentReference.ProfileVersion}"}),
                    LastUpdated = DateTime.Now
                },
                Author = new List<ResourceReference>(),
                Category = new List<CodeableConcept>(),
                Content = new List<DocumentReference.ContentComponent>(),
                Date = galsavanDocumentReference.Date,
                RelatesTo = new List<DocumentReference.RelatesToComponent>(),
                Status = DocumentReferenceStatus.Current,
                Type = new CodeableConcept(),
            };

            // MasterIdentifier takes the version-specific id and Identifier the
            // version-independent one, each set only when its source is not null or empty.
            if (!galsavanDocumentReference.VersionSpecificIdentifier.IsNullOrEmpty())
                fhirDocumentReference.MasterIdentifier = new Identifier
                {
                    Value = galsavanDocumentReference.VersionSpecificIdentifier
                };

            if (!galsavanDocumentReference.VersionIndependentIdentifier.IsNullOrEmpty())
                fhirDocumentReference.Identifier = new List<Identifier>
                {
                    new Identifier
                    {
                        Value = galsavanDocumentReference.VersionIndependentIdentifier
                    }
                };

            // Codings are routed by system: document-type and XDS-type systems join the single
            // Type concept, the XDS category system gets one new Category concept per coding, and
            // codings with any other system are dropped.
            foreach (var galsavanCoding in galsavanDocumentReference.Codings)
                if (galsavanCoding.System == GalsavanDocumentReference.SystemUrlTypeDocument ||
                    galsavanCoding.System == GalsavanDocumentReference.SystemUrlTypeXDS)
                    fhirDocumentReference.Type.Coding.Add(new Coding
                    {
                        Code = galsavanCoding.Code,
                        Display = galsavanCoding.Display,
                        System = galsavanCoding.System,
                        Version = galsavanCoding.Version
                    });
                else
                if (galsavanCoding.System == GalsavanDocumentReference.SystemUrlCategoryXDS)
                    fhirDocumentReference.Category.Add(new CodeableConcept
                    {
                        Coding = new List<Coding>
                        {
                            new Coding
                            {
                                Code = galsavanCoding.Code,
                                Display = galsavanCoding.Display,
                                System = galsavanCoding.System,
                                Version = galsavanCoding.Version
                            }
                        }
                    });

            if (!galsavanDocumentReference.PatientIdentifier.IsNullOrEmpty())
                fhirDocumentReference.Subject = new ResourceReference
                {
                    Reference = galsavanDocumentReference.PatientIdentifierReference
                };

            // Practitioner and device authors are independent, so zero, one or two authors result,
            // practitioner first; the device is given by identifier with a fixed system instead of
            // a reference.
            if (!galsavanDocumentReference.PractitionerIdentifierReference.IsNullOrEmpty())
                fhirDocumentReference.Author
                    .Add(new ResourceReference
                    {
                        Reference = galsavanDocumentReference.PractitionerIdentifierReference,
                        Type = GalsavanDocumentReference.TypeAuthorPractitioner
                    });

            if (!galsavanDocumentReference.CreatingDeviceIdentifier.IsNullOrEmpty())
                fhirDocumentReference.Author
                    .Add(new ResourceReference
                    {
                        Type = GalsavanDocumentReference.TypeAuthorDevice,
                        Identifier = new Identifier
                        {
                            System = GalsavanBundleGalsavanPvs.SystemUrlNashipCheckNumber,
                            Value = galsavanDocumentReference.CreatingDeviceIdentifier
                        }
                    });

            if (!galsavanDocumentReference.OrganizationIdentifierReference.IsNullOrEmpty())
                fhirDocumentReference.Custodian = new ResourceReference
                {
                    Reference = galsavanDocumentReference.OrganizationIdentifierReference
                };


            // The attachment's ContentType is the description of Content.Type and Data comes from
            // Content.Data; without Content the Content list stays empty.
            if (galsavanDocumentReference.Content != null)
                fhirDocumentReference.Content
                    .Add(new DocumentReference.ContentComponent
                    {
                        Attachment = new Attachment
                        {
                            ContentType = galsavanDocumentReference.Content.Type.GetDescription(),
                            Data = galsavanDocumentReference.Content.Data
                        }
                    });

            // Context is created only when there is at least one request id; each id becomes a
            // relative reference, so id R7 gives MedicationRequest/R7.
            if (galsavanDocumentReference.MedicationRequestIdentifiers.Any())
            {
                fhirDocumentReference.Context = new DocumentReference.ContextComponent();
                foreach (var requestReference in galsavanDocumentReference.MedicationRequestIdentifiers)
                    fhirDocumentReference.Context.Related.Add(new ResourceReference
                    {
                        Reference = $"MedicationRequest/{requestReference}"
                    });
            }

            // Plan items without a reference are skipped; the rest become RelatesTo links whose
            // code is the item's LinkType.
            foreach (var galsavanDocumentReferenceMedicationPlanItem in galsavanDocumentReference.MedicationPlanItems)
                if (!galsavanDocumentReferenceMedicationPlanItem.Reference.IsNullOrEmpty())
                    fhirDocumentReference.RelatesTo.Add(new DocumentReference.RelatesToComponent
                    {
                        Code = galsavanDocumentReferenceMedicationPlanItem.LinkType,
                        Target = new ResourceReference
                        {
                            Reference = galsavanDocumentReferenceMedicationPlanItem.Reference
                        }
                    });

            // The e-recipe access is written as one complex extension with two string
            // sub-extensions, code then task id; a new Extension list is assigned here, so it
            // becomes the resource's only top-level extension.
            if (galsavanDocumentReference.ERecipeAccess != null)
            {
                fhirDocumentReference.Extension = new List<Extension>();

                Extension eRecipeAccesExtension =new Extension()
                {
                    Url = GalsavanDocumentReference.ExtensionUrlERecipeAccess,
                    Extension = new List<Extension>()
                };
                Extension eRecipeAccesExtensionCode =new Extension()
                {
                    Url = GalsavanDocumentReference.ExtensionUrlERecipeAccessCode,
                    Value = new FhirString(galsavanDocumentReference.ERecipeAccess.Code)
                };
                Extension eRecipeAccesExtensionTaskId =new Extension()
                {
                    Url = GalsavanDocumentReference.ExtensionUrlERecipeAccessTaskId,
                    Value = new FhirString(galsavanDocumentReference.ERecipeAccess.TaskId)
                };
                eRecipeAccesExtension.Extension.Add(eRecipeAccesExtensionCode);
                eRecipeAccesExtension.Extension.Add(eRecipeAccesExtensionTaskId);
                fhirDocumentReference.Extension.Add(eRecipeAccesExtension);
            }
            return fhirDocumentReference;
        }

        #endregion
    }
}
