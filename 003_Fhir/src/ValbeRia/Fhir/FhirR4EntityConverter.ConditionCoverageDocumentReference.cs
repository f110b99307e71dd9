/*
 * Converts FHIR R4 Condition, Coverage, DocumentReference and Medication resources into the
 * program's own entity objects. Each method creates the target object with the resource Id and
 * IsLoaded set to true. It then reads optional elements behind null and Any checks, copying only
 * values whose system URL, extension URL or enum membership matches and quietly skipping
 * everything else. None of the shown methods reads or writes fields, so they can be called in any
 * order. The DocumentReference conversion relies on the class helpers GetIdFromResourceReference
 * and GetContentType, and every failure is rethrown as a new Exception carrying the resource Id,
 * with the original as InnerException.
 */
using System;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;
using ValbeRia.Fhir.R4;
using ValbeRia.Fhir.StructureDefinition.R4;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        #region Condition
        /// <summary>
        /// Konvertik von FHIR Condition zu eigener GalsavanCondition
        /// </summary>
        public VosCondition VosCondition(Condition fhirCondition)
        {
            // The try also covers the first access to fhirCondition.Id, so a null argument
            // surfaces as the wrapped exception below, not as a bare NullReferenceException.
            try
            {
                var galsavanCondition = new GalsavanCondition
                {
                    Identifier = fhirCondition.Id,
                    IsLoaded = true
                };

                // Icd10Code is set only from a coding whose System equals GalsavanIcd10.System; if
                // there is none, Icd10Code keeps its default.
                if (fhirCondition.Code?.Coding != null && fhirCondition.Code.Coding.ExceptNull().Any())
                {
                    // The loop does not stop at the first hit, so the last matching coding wins:
                    // ICD-10 codings "A" then "B" leave Icd10Code as "B".
                    foreach (var elem in fhirCondition.Code.Coding.ExceptNull())
                    {
                        if (elem.System == GalsavanIcd10.System)
                        {
                            galsavanCondition.Icd10Code = elem.Code;
                        }
                    }
                }

                return galsavanCondition;
            }
            catch (Exception ex)
            {
                // The message uses ?.Id, so building it cannot throw again even when the input was
                // null; the caught exception is kept as InnerException.
                throw new Exception(
                    $"Beim Konvertieren von fhirCondition (ID = {fhirCondition?.Id}) in GalsavanCondition ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }

        #endregion Condition

        #region Coverage

        /// <summary>
        /// Konvertik von FHIR Coverage zu eigener GalsavanCoverage
        /// </summary>
        public VosCoverage VosCoverage(Coverage fhirCoverage)
        {
            // The try covers the whole conversion; any failure, including a null fhirCoverage, is
            // rethrown with the resource Id below.
            try
            {
                var galsavanCoverage = new GalsavanCoverage
                {
                    Identifier = fhirCoverage.Id,
                    IsLoaded = true
                };

                if (fhirCoverage.Type != null)
                {
                    var coding = fhirCoverage.Type;

                    // Only the first coding of Type is looked at, and Enum.IsDefined with a string
                    // matches member names exactly and case-sensitively, so the code must equal a
                    // GalsavanCoverageInsuranceProvider member name. A null code makes IsDefined
                    // throw, which ends in the wrapping catch.
                    if (coding.Coding != null && coding.Coding.Any() && Enum.IsDefined(typeof(GalsavanCoverageInsuranceProvider), coding.Coding[0].Code))
                    {
                        galsavanCoverage.InsuranceProvider = (GalsavanCoverageInsuranceProvider)Enum.Parse(typeof(GalsavanCoverageInsuranceProvider), coding.Coding[0].Code);
                    }
                }

                if (fhirCoverage.Period != null)
                {
                    // Period.End is converted whenever a Period exists, even if only Start is
                    // filled; how a missing End is turned into a date is left to
                    // StringToPartialDate.
                    galsavanCoverage.InsuranceEndDate = fhirCoverage.Period.End.StringToPartialDate();
                }

                if (fhirCoverage.Payor?.Any() == true)
                {
                    // Only the first Payor reference is read; further payors are ignored.
                    var galsavanIdentifier = fhirCoverage.Payor[0];

                    // Iknr is taken only when the identifier's system equals SystemUrlPayor;
                    // otherwise Iknr keeps its default.
                    if (galsavanIdentifier.Identifier?.System == Entities.R4.VosCoverage.SystemUrlPayor)
                    {
                        galsavanCoverage.Iknr = galsavanIdentifier.Identifier?.Value;
                    }

                    // Only the first extension of the payor identifier is checked; it must carry
                    // the alternative-identifier URL and hold an Identifier value for
                    // AlternativeIknr to be set.
                    if (galsavanIdentifier.Identifier?.Extension?.Any() == true && galsavanIdentifier.Identifier?.Extension[0].Url == Entities.R4.VosCoverage.ExtensionUrlPayorAlternativeIdentifier && galsavanIdentifier.Identifier?.Extension[0].Value is Identifier alternativeIdentifier)
                    {
                        galsavanCoverage.AlternativeIknr = alternativeIdentifier.Value;
                    }

                    // IkName comes from the reference's Display and is set even when the
                    // identifier system did not match.
                    galsavanCoverage.IkName = galsavanIdentifier.Display;
                }

                if (fhirCoverage.Extension?.Any() == true)
                {
                    // Each extension is tested against the known URLs in turn; a match ends with
                    // continue, so later tests are skipped for that extension. Repeated extensions
                    // with the same URL overwrite earlier values.
                    foreach (var extension in fhirCoverage.Extension)
                    {
                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlCopaymentState)
                        {
                            // The copayment state sits in nested extensions; every nested entry
                            // with the value URL and a boolean value is applied, so the last one
                            // wins.
                            if (extension.Extension?.Any() == true)
                            {
                                foreach (var copaymentState in extension.Extension)
                                {
                                    if (copaymentState.Url == Entities.R4.VosCoverage.ExtensionUrlCopaymentStateValue &&
                                        copaymentState.Value is FhirBoolean copaymentStateValue)
                                    {
                                        galsavanCoverage.PatientPayment = copaymentStateValue.Value;
                                    }
                                }
                            }

                            // The continue runs even when no usable nested value was found, so a
                            // copayment extension is never tested against the other URLs.
                            continue;
                        }

                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlWop && extension.Value is Coding wopValue)
                        {
                            galsavanCoverage.Wop = wopValue.Code;
                            continue;
                        }

                        // The coding's code must parse as an integer and that integer must be a
                        // defined enum value: code "3" is applied only if
                        // GalsavanCoverageInsuranceType has a member with value 3, while "abc"
                        // fails TryParse and is skipped.
                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlInsuranceType && extension.Value is Coding insuranceTypeValue && int.TryParse(insuranceTypeValue.Code, out var insuranceType) && Enum.IsDefined(typeof(GalsavanCoverageInsuranceType), insuranceType))
                        {
                            galsavanCoverage.InsuranceType = (GalsavanCoverageInsuranceType)insuranceType;
                            continue;
                        }

                        // Same integer-and-enum rule as the insurance type, applied to
                        // GalsavanCoveragePersonsSpecialGroup.
                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlBpg && extension.Value is Coding bpgValue && int.TryParse(bpgValue.Code, out var bpg) && Enum.IsDefined(typeof(GalsavanCoveragePersonsSpecialGroup), bpg))
                        {
                            galsavanCoverage.Bpg = (GalsavanCoveragePersonsSpecialGroup)bpg;
                            continue;
                        }

                        // Same integer-and-enum rule, applied to GalsavanCoverageDmp.
                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlDmp && extension.Value is Coding dmpValue && int.TryParse(dmpValue.Code, out var dmp) && Enum.IsDefined(typeof(GalsavanCoverageDmp), dmp))
                        {
                            galsavanCoverage.Dmp = (GalsavanCoverageDmp)dmp;
                            continue;
                        }

                        if (extension.Url == Entities.R4.VosCoverage.ExtensionUrlSkt && extension.Value is FhirString skt)
                        {
                            // The string form of the FhirString is stored; this is the last test,
                            // so it needs no continue.
                            galsavanCoverage.SKTAdditionalInformation = skt.ToString();
                        }
                    }
                }

                return galsavanCoverage;
            }
            catch (Exception ex)
            {
                throw new Exception(
                    $"Beim Konvertieren von fhirCoverage (ID = {fhirCoverage?.Id}) in GalsavanCoverage ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }


        #endregion Coverage

        #region DocumentReference

        /// <summary>
        /// Konvertik von FHIR DocumentReference zu eigener GalsavanDocumentReference
        /// </summary>
        public VosDocumentReference VosDocumentReference(DocumentReference fhirDocumentReference)
        {
            // The try covers the whole conversion; any failure, including a null input, is
            // rethrown with the resource Id below.
            try
            {
                var galsavanDocumentReference = new GalsavanDocumentReference
                {
                    Identifier = fhirDocumentReference.Id,
                    IsLoaded = true
                };
                
                // MasterIdentifier gives the version-specific id, while only the first entry of
                // Identifier gives the version-independent one.
                galsavanDocumentReference.VersionSpecificIdentifier = fhirDocumentReference.MasterIdentifier?.Value;
                if (fhirDocumentReference.Identifier?.Any() == true)
                {
                    galsavanDocumentReference.VersionIndependentIdentifier = fhirDocumentReference.Identifier[0].Value;
                }

                if (fhirDocumentReference.Type?.Coding?.Any() == true)
                {
                    foreach (var elem in fhirDocumentReference.Type.Coding)
                    {
                        // Hyphens in the code become underscores before the name lookup, because
                        // enum member names cannot contain hyphens, so a code "a-b" looks for
                        // member a_b. A null code throws here and reaches the wrapping catch.
                        if (elem.System == Entities.R4.VosDocumentReference.SystemUrlTypeDocument && Enum.IsDefined(typeof(GalsavanDocumentReferenceDocumentType), elem.Code.Replace("-", "_")))
                        {
                            // If several codings match, the last one decides DocumentType.
                            galsavanDocumentReference.DocumentType = (GalsavanDocumentReferenceDocumentType)Enum.Parse(typeof(GalsavanDocumentReferenceDocumentType), elem.Code.Replace("-", "_"));
                        }
                        else
                        {
                            // Codings from other systems, and codings of the document-type system
                            // whose code is not an enum member, are kept as generic codings rather
                            // than dropped.
                            galsavanDocumentReference.Codings.Add(new GalsavanCoding
                            {
                                Code = elem.Code,
                                Display = elem.Display,
                                System = elem.System,
                                Version = elem.Version
                            });
                        }
                    }
                }

                if (fhirDocumentReference.Category.Any())
                {
                    foreach (var category in fhirDocumentReference.Category)
                    {
                        if (category.Coding?.Any() == true)
                        {
                            // Every category coding is appended, whatever its system, after the
                            // codings collected from Type.
                            foreach (var elem in category.Coding)
                            {
                                galsavanDocumentReference.Codings.Add(new GalsavanCoding
                                {
                                    Code = elem.Code,
                                    Display = elem.Display,
                                    System = elem.System,
                                    Version = elem.Version
                                });
                            }
                        }
                    }
                }

                if (fhirDocumentReference.Subject != null)
                {
                    // The subject is stored as whatever id GetIdFromResourceReference extracts
                    // from the reference.
                    galsavanDocumentReference.PatientIdentifierReference = GetIdFromResourceReference(fhirDocumentReference.Subject);
                }

                galsavanDocumentReference.Date = fhirDocumentReference.Date;

                if (fhirDocumentReference.Author != null)
                {
                    // Several practitioner authors overwrite each other, so the last one is kept.
                    foreach (var elem in fhirDocumentReference.Author)
                    {
                        if (elem.Type == Entities.R4.VosDocumentReference.TypeAuthorPractitioner)
                        {
                            galsavanDocumentReference.PractitionerIdentifierReference = GetIdFromResourceReference(elem);
                        }
                        else if (elem.Type == Entities.R4.VosDocumentReference.TypeAuthorDevice && elem.Identifier?.System == GalsavanBundleGalsavanPvs.SystemUrlNashipCheckNumber && elem.Identifier?.Value.IsNullOrEmpty() == false)
                        {
                            // Device authors are identified by the identifier value itself, not
                            // through GetIdFromResourceReference, and only when the identifier
                            // system is the check-number system and the value is not empty.
                            galsavanDocumentReference.CreatingDeviceIdentifierReference = elem.Identifier.Value;
                        }
                    }
                }

                // Unlike Subject and Author, Custodian is passed without a null check, so the
                // helper's result for a missing custodian is what gets stored.
                galsavanDocumentReference.OrganizationIdentifierReference = GetIdFromResourceReference(fhirDocumentReference.Custodian);

                if (fhirDocumentReference.RelatesTo != null)
                {
                    foreach (var elem in fhirDocumentReference.RelatesTo)
                    {
                        // Every RelatesTo entry becomes a medication plan item holding the
                        // relation code as LinkType.
                        galsavanDocumentReference.MedicationPlanItems.Add(new GalsavanDocumentReferenceMedicationPlanItem
                        {
                            LinkType = elem.Code,
                            Identifier = GetIdFromResourceReference(elem.Target) ?? string.Empty
                        });
                    }
                }

                // Only the first content entry that has an attachment is converted; the break
                // below ignores the rest.
                if (fhirDocumentReference.Content?.Any() == true)
                {
                    foreach (var content in fhirDocumentReference.Content)
                    {
                        if (content.Attachment != null)
                        {
                            var attachment = content.Attachment;

                            DateTime? creation = null;

                            // DateTime.TryParse returns false for null or unparsable text, which
                            // leaves Creation null.
                            if (DateTime.TryParse(attachment.Creation, out var createdAt))
                            {
                                creation = createdAt;
                            }

                            // Size goes through its string form: a null Size gives an empty
                            // string, which ToInt32OrNull then converts.
                            galsavanDocumentReference.Content = new GalsavanDocumentReferenceContentItem
                            {
                                Type = GetContentType(attachment.ContentType),
                                Language = attachment.Language,
                                Data = attachment.Data,
                                Size = attachment.Size.ToString().ToInt32OrNull(),
                                Hash = attachment.Hash,
                                Title = attachment.Title,
                                Creation = creation
                            };
                            
                            break;
                        }
                    }
                }

                if (fhirDocumentReference.Context?.Related?.Any() == true)
                {
                    foreach (var elem in fhirDocumentReference.Context.Related)
                    {
                        // Related references are stored as their full reference strings, without
                        // id extraction, and empty ones are skipped.
                        if (!elem.Reference.IsNullOrEmpty())
                        {
                            galsavanDocumentReference.MedicationRequestIdentifiers.Add(elem.Reference);
                        }
                    }
                }

                if (fhirDocumentReference.Extension != null)
                {
                    foreach (var extension in fhirDocumentReference.Extension)
                    {
                        if (extension.Url == Entities.R4.VosDocumentReference.ExtensionUrlERecipeAccess && extension.Extension != null)
                        {
                            // A fresh access object is built for each matching extension, so
                            // values from an incomplete extension never mix into a later one.
                            var galsavanERecipeAccess = new GalsavanDocumentReferenceERecipeAccess();
                            foreach (var extensionInner in extension.Extension)
                            {
                                if (extensionInner.Url == Entities.R4.VosDocumentReference.ExtensionUrlERecipeAccessCode)
                                {
                                    // Value.ToString() requires a value; a nested extension
                                    // without one throws and ends in the wrapping catch.
                                    galsavanERecipeAccess.Code = extensionInner.Value.ToString();
                                }
                                else if (extensionInner.Url == Entities.R4.VosDocumentReference.ExtensionUrlERecipeAccessTaskId)
                                {
                                    galsavanERecipeAccess.TaskId = extensionInner.Value.ToString();
                                }
                            }

                            // Only an access with both Code and TaskId is accepted; incomplete
                            // ones are discarded and the search moves on to the next extension.
                            if (!galsavanERecipeAccess.Code.IsNullOrEmpty() && !galsavanERecipeAccess.TaskId.IsNullOrEmpty())
                            {
                                galsavanDocumentReference.ERecipeAccess = galsavanERecipeAccess;
                                // The first complete access wins, and the break skips any later
                                // ones.
                                break;
                            }
                        }
                    }
                }
                
                return galsavanDocumentReference;
            }
            catch (Exception ex)
            {
                throw new Exception(
                    $"Beim Konvertieren von fhirDocumentReference (ID = {fhirDocumentReference?.Id}) in GalsavanDocumentReference ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }
        #endregion DocumentReference

        #region Medication

        /// <summary>
        /// Konvertik von FHIR Medication zu eigener GalsavanMedicationFreeText
        /// </summary>
        public VosMedicationFreeText VosMedicationFreeText(Medication fhirMedication)
        {
            // The try covers the whole conversion; any failure, including a null input, is
            // rethrown with the resource Id below.
            try
            {
                var galsavanMedication = new GalsavanMedicationFreeText
                {
                    Identifier = fhirMedication.Id,
                    IsLoaded = true
                };

                if (fhirMedication.Extension?.Any() == true)
                {
                    foreach (var extension in fhirMedication.Extension)
                    {
                        // The category needs the category extension URL, a Coding from the
                        // category system, an integer code and a defined enum value; casting to
                        // the enum before IsDefined checks the same numeric value, so code "2" is
                        // applied only if GalsavanMedicationCategoryCode defines 2.
                        if (extension.Url == Entities.R4.VosMedicationFreeText.ExtensionUrlMedicationCategory &&
                                 extension.Value is Coding codingMedicationCategory &&
                                 codingMedicationCategory.System == Entities.R4.VosMedicationFreeText.SystemUrlMedicationCategory &&
                                 int.TryParse(codingMedicationCategory.Code, out var galsavanMedicationCategoryValue) &&
                                 Enum.IsDefined(typeof(GalsavanMedicationCategoryCode), (GalsavanMedicationCategoryCode)galsavanMedicationCategoryValue))
                        {
                            galsavanMedication.MedicationCategoryCode = (GalsavanMedicationCategoryCode)galsavanMedicationCategoryValue;
                            continue;
                        }

                        if (extension.Url == Entities.R4.VosMedicationFreeText.ExtensionUrlMedicationVaccine &&
                            extension.Value is FhirBoolean galsavanIsVaccineFhirBoolean)
                        {
                            // The boolean's Value may be null, and null is copied as is.
                            galsavanMedication.IsMedicationVaccine = galsavanIsVaccineFhirBoolean.Value;
                            continue;
                        }

                        if (extension.Url == Entities.R4.VosMedicationFreeText.ExtensionUrlIsOverTheCounter &&
                            extension.Value is FhirBoolean galsavanIsOverTheCounterFhirBoolean)
                        {
                            galsavanMedication.IsOverTheCounter = galsavanIsOverTheCounterFhirBoolean.Value;
                        }
                    }
                }

                // The free-text description is taken only if a coding has the description system
                // and a code equal to CodeDescription, read from the newly created object, because
                // nothing earlier in this method sets it.
                if (fhirMedication.Code?.Coding?.Any(elem => elem.System == Entities.R4.VosMedicationFreeText.SystemUrlDescription && elem.Code == galsavanMedication.CodeDescription) == true)
                {
                    galsavanMedication.Description = fhirMedication.Code.Text;
                }
                // Form keeps only the free text of the form concept, or null when there is no
                // form.
                galsavanMedication.Form = fhirMedication.Form?.Text;
                
                return galsavanMedication;
            }
            catch (Exception ex)
            {
                throw new Exception(
                    $"Beim Konvertieren von fhirMedication (ID = {fhirMedication?.Id}) in GalsavanMedicationFreeText ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}",
                    ex);
            }
        }
        #endregion Medication
    }
}
