/*
 * Converts document references between the internal Vos entity model and FHIR STU3
 * `DocumentReference` resources in both directions, and reads pregnancy and breastfeeding
 * `Observation` resources into Vos entities. The forward method builds the resource in a set
 * order: base fields first, then optional identifiers, authors and custodian, then content,
 * related medication requests, relations to medication plans and, for signed e-prescriptions only,
 * extensions. The reverse method reads the same structures back. It looks only at the first coding
 * or identifier where the forward method writes exactly one, and it matches authors and extensions
 * by the same system URLs and codes. Every reading method wraps any failure in an exception that
 * carries the resource Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    public partial class FhirStu3EntityConverter
    {
        #region DocumentReference

        /// <summary>
        /// Builds a FHIR `DocumentReference` from a Vos entity. `IndexedDate` must have a value,
        /// because `.Value` on an empty nullable throws `InvalidOperationException`, and this
        /// method has no catch block to wrap that.
        /// </summary>
        public DocumentReference FhirDocumentReference(VosDocumentReference vosDocumentReference)
        {
            // `Author`, `Content` and `RelatesTo` start as empty lists so the later steps can call
            // `Add` without null checks. `Context` is always created, even when nothing is put
            // into it. `Status` is fixed to `Current`. The profile joins the profile URL and the
            // entity's version with a pipe, so version "1.2" gives "<profile>|1.2". The
            // `DateTimeOffset` constructor takes its offset from the `DateTime` Kind: UTC gets a
            // zero offset, and Local or Unspecified gets the local offset.
            var fhirDocumentReference = new DocumentReference()
            {
                Id = vosDocumentReference.Identifier,
                Meta = new Meta
                {
                    Profile = new[] { Entities.Stu3.VosDocumentReference.Profile + "|" + vosDocumentReference.ProfileVersion }
                },
                Author = new List<ResourceReference>(),
                Content = new List<DocumentReference.ContentComponent>(),
                Context = new DocumentReference.ContextComponent(),
                Indexed = new DateTimeOffset(vosDocumentReference.IndexedDate.Value),
                RelatesTo = new List<DocumentReference.RelatesToComponent>(),
                Status = DocumentReferenceStatus.Current,
                Type = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding
                        {
                            // The code is the enum member name. The reverse method parses it back
                            // with `Enum.Parse`, so renaming an enum member breaks reading of
                            // resources written earlier.
                            System = Entities.Stu3.VosDocumentReference.SystemUrlDocumentType,
                            Code = vosDocumentReference.DocumentType.ToString(),
                            Display = vosDocumentReference.DocumentType.GetDescription()
                        }
                    }
                }
            };

            // The version-specific identifier becomes `MasterIdentifier`. The reverse method reads
            // it back into the same field.
            if (!vosDocumentReference.VersionSpecificIdentifier.IsNullOrEmpty())
            {
                fhirDocumentReference.MasterIdentifier = new Identifier
                {
                    Value = vosDocumentReference.VersionSpecificIdentifier
                };
            }

            // Exactly one identifier is written. The reverse method reads only index 0, so these
            // two stay in step.
            if (!vosDocumentReference.VersionIndependentIdentifier.IsNullOrEmpty())
            {
                fhirDocumentReference.Identifier = new List<Identifier>
                {
                    new Identifier
                    {
                        Value = vosDocumentReference.VersionIndependentIdentifier
                    }
                };
            }

            // The check is on `PatientIdentifier`, but the value written is
            // `PatientIdentifierReference`.
            if (!vosDocumentReference.PatientIdentifier.IsNullOrEmpty())
            {
                fhirDocumentReference.Subject = new ResourceReference
                {
                    Reference = vosDocumentReference.PatientIdentifierReference
                };
            }

            // The format keeps only the date and drops the time of day. A null `CreatedDate`
            // leaves `Created` null through the `?.` operator.
            fhirDocumentReference.Created = vosDocumentReference.CreatedDate?.ToString("yyyy-MM-dd");

            // Practitioner and device authors share one system URL and differ only in their code.
            // The reverse method uses that code to decide which Vos field receives the id.
            if (!vosDocumentReference.PractitionerIdentifierReference.IsNullOrEmpty())
            {
                fhirDocumentReference.Author.Add(new ResourceReference
                {
                    Reference = vosDocumentReference.PractitionerIdentifierReference,
                    Identifier = new Identifier
                    {
                        Type = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    System = Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType,
                                    Code = Entities.Stu3.VosDocumentReference.CodeAuthorPractitioner
                                }
                            }
                        }
                    }
                });
            }

            // Device author entry, added after the practitioner entry when both are present.
            if (!vosDocumentReference.CreatingDeviceIdentifierReference.IsNullOrEmpty())
            {
                fhirDocumentReference.Author.Add(new ResourceReference
                {
                    Reference = vosDocumentReference.CreatingDeviceIdentifierReference,
                    Identifier = new Identifier
                    {
                        Type = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    System = Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType,
                                    Code = Entities.Stu3.VosDocumentReference.CodeAuthorDevice
                                }
                            }
                        }
                    }
                });
            }

            // The organization becomes the custodian. The reverse method reads it back
            // unconditionally.
            if (!vosDocumentReference.OrganizationIdentifierReference.IsNullOrEmpty())
            {
                fhirDocumentReference.Custodian = new ResourceReference
                {
                    Reference = vosDocumentReference.OrganizationIdentifierReference
                };
            }

            // Each content item becomes one attachment, in the same order as the source list. The
            // "K" in the creation format writes the offset for Local values, "Z" for UTC, and
            // nothing for Unspecified.
            foreach (var vosContentItem in vosDocumentReference.Content)
            {
                fhirDocumentReference.Content.Add(
                    new DocumentReference.ContentComponent
                    {
                        Attachment = new Attachment
                        {
                            ContentType = vosContentItem.Type.GetDescription(),
                            Language = vosContentItem.Language,
                            Data = vosContentItem.Data,
                            Size = vosContentItem.Size,
                            Hash = vosContentItem.Hash,
                            Title = vosContentItem.Title,
                            Creation = vosContentItem.Creation?.ToString("yyyy-MM-ddTHH:mm:ssK")
                        }
                    }
                );
            }

            // `Context.Related` is created only when there are identifiers, so with none it stays
            // null. The reverse method checks for that null.
            if (vosDocumentReference.MedicationRequestIdentifiers.Any())
            {
                fhirDocumentReference.Context.Related = new List<DocumentReference.RelatedComponent>();

                foreach (var medicationRequestIdentifier in vosDocumentReference.MedicationRequestIdentifiers)
                {
                    // Each bare identifier is given the "MedicationRequest/" prefix to form a
                    // relative reference.
                    fhirDocumentReference.Context.Related.Add(
                        new DocumentReference.RelatedComponent
                        {
                            Ref = new ResourceReference
                            {
                                Reference = $"MedicationRequest/{medicationRequestIdentifier}"
                            }
                        }
                    );
                }
            }

            // Relations to medication plans are written to `RelatesTo`. The cast between the Vos
            // link type and `DocumentRelationshipType` relies on both enums having the same
            // numeric values.
            foreach (var vosDocumentReferenceMedicationPlan in vosDocumentReference.MedicationPlans)
            {
                fhirDocumentReference.RelatesTo.Add(
                    new DocumentReference.RelatesToComponent
                    {
                        Code = (DocumentRelationshipType)vosDocumentReferenceMedicationPlan.LinkType,
                        Target = new ResourceReference
                        {
                            Reference = vosDocumentReferenceMedicationPlan.Reference
                        }
                    }
                );
            }

            // Extensions are written only for signed e-prescriptions. Assigning a new list
            // replaces any extensions that were there before.
            if (vosDocumentReference.DocumentType == VosDocumentReferenceDocumentType.Signiertes_eRezept)
            {
                // Zusatzinfo-Struktur                
                fhirDocumentReference.Extension = new List<Extension>();

                // The cancellation state is written only when it has a value, so null and false
                // stay distinguishable.
                if (vosDocumentReference.ERecipeCancellationState != null)
                {
                    fhirDocumentReference.Extension.Add(new Extension
                    {
                        Url = Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeState,
                        Value = new FhirBoolean(vosDocumentReference.ERecipeCancellationState.Value)
                    });
                }

                // Each access entry becomes one outer extension holding two nested extensions, one
                // for the code and one for the task id. The reverse method reads them back by URL,
                // so their order here does not matter.
                foreach (var vosERecipeAccess in vosDocumentReference.ERecipeAccesses)
                {
                    var erecipeAccessExtension = new Extension { Url = Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccess }; 
                    erecipeAccessExtension.Extension = new List<Extension>();
                    erecipeAccessExtension.Extension.Add(new Extension
                    {
                        Url = Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccessCode,
                        Value = new FhirString(vosERecipeAccess.Code)
                    });
                    erecipeAccessExtension.Extension.Add(new Extension
                    {
                        Url = Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccessTaskId,
                        Value = new FhirString(vosERecipeAccess.TaskId)
                    });
                    fhirDocumentReference.Extension.Add(erecipeAccessExtension);
                }  
            }

            // The returned resource is newly built on every call.
            return fhirDocumentReference;
        }

        /// <summary>
        /// Reads a FHIR `DocumentReference` into a Vos entity marked as loaded. Fields the resource
        /// lacks keep the entity's defaults.
        /// </summary>
        public VosDocumentReference VosDocumentReference(DocumentReference fhirDocumentReference)
        {
            // Any exception, including a `NullReferenceException` from a null argument, is caught
            // below and rethrown with the Id and the original as inner exception.
            try
            {
                var vosEntity = new VosDocumentReference
                {
                    Identifier = fhirDocumentReference.Id,
                    IsLoaded = true
                };

                if (fhirDocumentReference.MasterIdentifier != null)
                {
                    vosEntity.VersionSpecificIdentifier = fhirDocumentReference.MasterIdentifier.Value;
                }

                if (fhirDocumentReference.Identifier != null && fhirDocumentReference.Identifier.Any())
                {
                    // Only the first identifier is taken; any further identifiers are ignored.
                    vosEntity.VersionIndependentIdentifier = fhirDocumentReference.Identifier[0].Value;
                }

                // Only the first type coding is examined.
                if (fhirDocumentReference.Type != null && fhirDocumentReference.Type.Coding != null && fhirDocumentReference.Type.Coding.Any())
                {
                    var type = fhirDocumentReference.Type.Coding[0];

                    // `Enum.IsDefined` with a string matches member names exactly and
                    // case-sensitively. An unknown code leaves `DocumentType` unset, but a null
                    // code makes `IsDefined` throw, and that exception is wrapped below.
                    if (Enum.IsDefined(typeof(VosDocumentReferenceDocumentType), type.Code))
                    {
                        vosEntity.DocumentType = (VosDocumentReferenceDocumentType)Enum.Parse(typeof(VosDocumentReferenceDocumentType), type.Code);
                    }
                }

                if (fhirDocumentReference.Subject != null)
                {
                    vosEntity.PatientIdentifier = GetIdFromResourceReference(fhirDocumentReference.Subject);
                }

                if (fhirDocumentReference.Created != null)
                {
                    DateTime created;
                    // A "yyyy-MM-dd" value parses to midnight of that day. An unparsable value
                    // leaves `CreatedDate` unset instead of failing.
                    if (DateTime.TryParse(fhirDocumentReference.Created, out created))
                    {
                        vosEntity.CreatedDate = created;
                    }
                }

                if (fhirDocumentReference.Indexed != null)
                {
                    // `.DateTime` returns the clock time with the offset dropped, and its Kind is
                    // Unspecified.
                    vosEntity.IndexedDate = fhirDocumentReference.Indexed.Value.DateTime;
                }

                if (fhirDocumentReference.Author != null)
                {
                    // Authors are told apart by the system and code of their first identifier type
                    // coding. Other authors are skipped, and if several authors have the same
                    // code, the last one wins.
                    foreach (var author in fhirDocumentReference.Author)
                    {
                        if (author.Identifier != null && author.Identifier.Type != null
                            && author.Identifier.Type.Coding != null && author.Identifier.Type.Coding.Any())
                        {
                            var type = author.Identifier.Type.Coding[0];

                            if (type.System == Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType 
                                && type.Code == Entities.Stu3.VosDocumentReference.CodeAuthorPractitioner)
                            {
                                vosEntity.PractitionerIdentifier = GetIdFromResourceReference(author);
                            }
                            else if (type.System == Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType
                                && type.Code == Entities.Stu3.VosDocumentReference.CodeAuthorDevice)
                            {
                                vosEntity.CreatingDeviceIdentifier = GetIdFromResourceReference(author);
                            }
                        }
                    }
                }

                // Unlike the other references, this one is passed on without a null check, so the
                // helper receives null whenever the resource has no custodian.
                vosEntity.OrganizationIdentifier = GetIdFromResourceReference(fhirDocumentReference.Custodian);

                if (fhirDocumentReference.RelatesTo != null)
                {
                    foreach (var fhirRelatesTo in fhirDocumentReference.RelatesTo)
                    {
                        // The link code is compared by its numeric value. A null `Code` makes the
                        // `(int)` cast throw, and that exception is wrapped below.
                        if (Enum.IsDefined(typeof(VosDocumentReferenceMedicationPlanLinkType), (int)fhirRelatesTo.Code))
                        {
                            // The target is stored as an extracted id, not as the full reference
                            // string that the forward method writes.
                            vosEntity.MedicationPlans.Add(new VosDocumentReferenceMedicationPlanItem
                            {
                                LinkType = (VosDocumentReferenceMedicationPlanLinkType)fhirRelatesTo.Code.Value,
                                Identifier = GetIdFromResourceReference(fhirRelatesTo.Target)
                            });
                        }
                    }
                }

                if (fhirDocumentReference.Content != null)
                {
                    foreach (var fhirContent in fhirDocumentReference.Content)
                    {
                        if (fhirContent.Attachment != null)
                        {
                            DateTime? creation = null;
                            DateTime creationWork;
                            // `TryParse` returns false for null or malformed text, so `creation`
                            // stays null. Text that carries an offset or "Z" is converted to local
                            // time.
                            if (DateTime.TryParse(fhirContent.Attachment.Creation, out creationWork))
                            {
                                creation = creationWork;
                            }

                            vosEntity.Content.Add(new VosDocumentReferenceContentItem
                            {
                                Type = GetContentType(fhirContent.Attachment.ContentType),
                                Language = fhirContent.Attachment.Language,
                                Data = fhirContent.Attachment.Data, 
                                Size = fhirContent.Attachment.Size,
                                Hash = fhirContent.Attachment.Hash,
                                Title = fhirContent.Attachment.Title, 
                                Creation = creation
                            });
                        }
                    }
                }

                if (fhirDocumentReference.Context != null
                    && fhirDocumentReference.Context.Related != null && fhirDocumentReference.Context.Related.Any())
                {
                    foreach (var related in fhirDocumentReference.Context.Related)
                    {
                        // Ids that come back null or empty from the reference are dropped, so the
                        // list only ever holds usable ids.
                        var id = GetIdFromResourceReference(related.Ref);

                        if (!id.IsNullOrEmpty())
                        {
                            vosEntity.MedicationRequestIdentifiers.Add(id);
                        }
                    }
                }

                // Extensions are read whatever the document type is, although the forward method
                // writes them only for signed e-prescriptions.
                if (fhirDocumentReference.Extension != null)
                {
                    foreach (var extension in fhirDocumentReference.Extension)
                    {
                        if (extension.Url == Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeState
                            && (extension.Value as FhirBoolean) != null)
                        {
                            // A boolean extension whose own value is null still sets the state to
                            // null.
                            vosEntity.ERecipeCancellationState = ((FhirBoolean)extension.Value).Value;
                        }
                        else if (extension.Url == Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccess && extension.Extension != null)
                        {
                            // One access object is created per outer extension, even if neither
                            // nested URL matches, in which case `Code` and `TaskId` stay unset.
                            var vosERecipeAccess = new VosDocumentReferenceERecipeAccess();

                            foreach (var item in extension.Extension)
                            {
                                if (item.Url == Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccessCode)
                                {
                                    // A nested extension without a value throws here on
                                    // `ToString`, and the whole conversion then fails through the
                                    // catch block.
                                    vosERecipeAccess.Code = item.Value.ToString();
                                }
                                else if (item.Url == Entities.Stu3.VosDocumentReference.ExtensionUrlERecipeAccessTaskId)
                                {
                                    vosERecipeAccess.TaskId = item.Value.ToString();
                                }
                            }

                            vosEntity.ERecipeAccesses.Add(vosERecipeAccess);
                        }                        
                    }
                }

                return vosEntity;
            }
            catch (Exception ex)
            {
                // The message names the resource Id, using `?.` so that a null argument does not
                // cause a second exception; the original exception is kept as the inner exception.
                throw new Exception("Beim Konvertieren fhirDocumentReference " +
                                    "(Id = " + fhirDocumentReference?.Id + ") " +
                                    "in vosDocumentReference ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        #endregion

        #region Observations

        /// <summary>
        /// Konvertiert eine Schwangerschaftsinformation aus fhir in das Vos-Objektmodell
        /// </summary>
        /// <exception cref="Exception"></exception>
        public VosObservationPregnant VosPatientPregnant(Observation fhirObservation)
        {
            // Same conversion pattern as the document reader: set the Id, mark as loaded, copy
            // optional fields, and wrap any failure.
            try
            {
                var vosEntity = new VosObservationPregnant
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Status != null)
                {
                    // Status values are mapped by number. A number that does not exist in
                    // `VosObservationState` leaves `State` at its default.
                    if (Enum.IsDefined(typeof(VosObservationState), (int)fhirObservation.Status.Value))
                    {
                        vosEntity.State = (VosObservationState)fhirObservation.Status.Value;
                    }
                }

                if (fhirObservation.Subject != null)
                {
                    vosEntity.PatientIdentifier = GetIdFromResourceReference(fhirObservation.Subject);
                }

                // Only a boolean value is taken, and a boolean with a null value counts as false.
                // Any other value type leaves `Value` unchanged.
                if (fhirObservation.Value is FhirBoolean vosValue)
                {
                    vosEntity.Value = vosValue.Value ?? false;
                }

                return vosEntity;
            }
            catch (Exception ex)
            {
                // The wrapped message names the observation Id and keeps the original exception as
                // the inner exception.
                throw new Exception("Beim Konvertieren fhirPatientPregnant " +
                                "(Id = " + fhirObservation?.Id + ") " +
                                "in vosPatientPregnant ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Konvertiert eine Stillinformation aus fhir in das Vos-Objektmodell
        /// </summary>
        /// <exception cref="Exception"></exception>
        public VosObservationBreastFeeding VosPatientBreastFeeding(Observation fhirObservation)
        {
            // Identical in structure to the pregnancy reader, differing only in the target type
            // and the error text.
            try
            {
                var vosEntity = new VosObservationBreastFeeding
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Status != null)
                {
                    // An unknown status number leaves `State` at its default and does not fail.
                    if (Enum.IsDefined(typeof(VosObservationState), (int)fhirObservation.Status.Value))
                    {
                        vosEntity.State = (VosObservationState)fhirObservation.Status.Value;
                    }
                }

                if (fhirObservation.Subject != null)
                {
                    vosEntity.PatientIdentifier = GetIdFromResourceReference(fhirObservation.Subject);
                }

                if (fhirObservation.Value is FhirBoolean vosValue)
                {
                    // A boolean with no value maps to false, the same as in the pregnancy reader.
                    vosEntity.Value = vosValue.Value ?? false;
                }

                return vosEntity;
            }
            catch (Exception ex)
            {
                // Failures are rethrown with the observation Id and the original exception as the
                // inner exception.
                throw new Exception("Beim Konvertieren fhirPatientBreastFeeding " +
                                "(Id = " + fhirObservation?.Id + ") " +
                                "in vosPatientBreastFeeding ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
        #endregion
    }
}
