/*
 * Converts FHIR R4 MedicationRequest, MedicationStatement and Observation resources into the
 * program's own Vos entities. Each converter builds a fresh result, copies the resource id, and
 * reads the properties and extensions it recognises; anything unrecognised is skipped rather than
 * rejected. The MedicationRequest converter walks the extension list once and dispatches on each
 * extension's URL. Coding-valued extensions that no handler consumed are kept in the generic
 * Codings list. Every converter wraps any exception in a new Exception whose message carries the
 * resource id and whose inner exception is the original error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;

namespace ValbeRia.Fhir
{
    /// <summary>
    ///     Stellt Funktionen zur Normalisierung von FHIR-Resouce in Vos-Entities bereit.
    /// </summary>
    public partial class FhirR4EntityConverter
    {

        /// <summary>
        ///     Gibt ein VosMedicationRequest anhand des übergebenen FHIR-MedicationRequest zurück.
        /// </summary>
        /// <param name="fhirMedicationRequest">
        ///     Der MedicationRequest, der konveritert werden soll.
        /// </param>
        /// <returns>
        ///     Das resultierende VosMedicationRequest.
        /// </returns>
        public Entities.R4.VosMedicationRequest VosMedicationRequest(MedicationRequest fhirMedicationRequest)
        {
            // Any failure below, including a null argument, which fails on the first property
            // access, is rethrown by the catch block with the resource id added.
            try
            {
                // IsLoaded is set here, so every request that converts without an exception is
                // marked as loaded, even if it has none of the optional data below.
                Entities.R4.VosMedicationRequest result = new Entities.R4.VosMedicationRequest
                {
                    Identifier = fhirMedicationRequest.Id,
                    IsLoaded = true
                };

                // Only the first insurance entry that has a Reference is kept; entries without one
                // are skipped, and an empty or missing list leaves the field unset.
                if (fhirMedicationRequest.Insurance?.Any(elem => elem.Reference != null) == true)
                {
                    result.InsuranceIdentifierReference = fhirMedicationRequest.Insurance?.FirstOrDefault(elem => elem.Reference != null)?.Reference;
                }

                // Medication can also be an inline CodeableConcept; only the reference form is
                // read, so an inline medication leaves MedicationIdentifierReference unset.
                if (fhirMedicationRequest.Medication is ResourceReference resourceReferenceMedication)
                {
                    result.MedicationIdentifierReference = resourceReferenceMedication.Reference;
                }

                if (fhirMedicationRequest.Subject is ResourceReference resourceReferenceSubject)
                {
                    result.PatientIdentifierReference = resourceReferenceSubject.Reference;
                }

                if (fhirMedicationRequest.Requester is ResourceReference resourceReferenceRequester)
                {
                    result.RequesterIdentifierReference = resourceReferenceRequester.Reference;
                }

                // The whole quantity is copied only when DispenseRequest and its Quantity both
                // exist.
                if (fhirMedicationRequest.DispenseRequest?.Quantity != null)
                {
                    // Value is turned into text with ToString, so a missing value gives an empty
                    // string and a present decimal is formatted in the current culture.
                    result.DispenseRequest = new Entities.R4.Helper.VosQuantity
                    {
                        Code = fhirMedicationRequest.DispenseRequest.Quantity.Code,
                        System = fhirMedicationRequest.DispenseRequest.Quantity.System,
                        Unit = fhirMedicationRequest.DispenseRequest.Quantity.Unit,
                        Value = fhirMedicationRequest.DispenseRequest.Quantity.Value.ToString()
                    };
                }

                // Allowed can be a boolean or a CodeableConcept; only the boolean form is read.
                if (fhirMedicationRequest.Substitution?.Allowed is FhirBoolean substitution)
                {
                    // A boolean element with no value leaves SubstitutionAllowed at its default.
                    if (substitution.Value.HasValue)
                    {
                        result.SubstitutionAllowed = substitution.Value.Value;
                    }
                }

                result.RecipeGrouping = fhirMedicationRequest.GroupIdentifier?.Value;
                result.AuthoredOn = fhirMedicationRequest.AuthoredOn;

                // All note texts are joined with a single space. For example, notes "a" and "b"
                // give "a b " in the loop, and Trim turns that into "a b".
                if (fhirMedicationRequest.Note?.Any() == true)
                {
                    foreach (Annotation annotation in fhirMedicationRequest.Note)
                    {
                        // Note starts out unset, and C# string concatenation treats a null string
                        // as empty, so the first note needs no special case.
                        result.Note += annotation.Text + " ";
                    }

                    result.Note = result.Note.Trim();
                }


                // Extensions are checked one at a time against each known URL. Each handler ends
                // with continue once it has consumed the extension; otherwise the extension falls
                // through to the later checks.
                if (fhirMedicationRequest.Extension != null)
                {
                    foreach (Extension extension in fhirMedicationRequest.Extension)
                    {
                        #region Notfalldienstgebuehr
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlEmergencyServicesFee)
                        {
                            // If the value is not a boolean, the extension is not consumed here
                            // and falls through to the remaining checks.
                            if (extension.Value is FhirBoolean val)
                            {
                                result.IsEmergencyServicesFee = val.Value;
                                continue;
                            }
                        }
                        #endregion Notfalldienstgebuehr

                        #region BVG
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlBVG)
                        {
                            if (extension.Value is FhirBoolean val)
                            {
                                result.IsBVG = val.Value;
                                continue;
                            }
                        }
                        #endregion BVG

                        #region Unfallart
                        // An accident extension carries its data in sub-extensions, which are read
                        // in any order. A later sub-extension of the same kind overwrites the date
                        // or place set by an earlier one.
                        if (extension.Url == Entities.R4.Base.VosEntity.ExtensionUrlAccident)
                        {
                            if (extension.Extension != null)
                            {
                                foreach (Extension subExtension in extension.Extension)
                                {
                                    if (subExtension.Url == Entities.R4.Base.VosEntity.ExtensionUrlAccidentFlag)
                                    {
                                        if (subExtension.Value is Coding flag)
                                        {
                                            // The flag counts only if its system matches and its
                                            // code is an integer. Codes 1, 2 and 4 each set one
                                            // flag to true; any other number, for example 3, sets
                                            // nothing. The flags are never reset to false.
                                            if (flag.System == Entities.R4.Base.VosEntity.SystemUrlAccidentType && int.TryParse(flag.Code, out int typeId))
                                            {
                                                if (typeId == 1)
                                                {
                                                    result.Accident = true;
                                                }
                                                else if (typeId == 2)
                                                {
                                                    result.WorkAccident = true;
                                                }
                                                else if (typeId == 4)
                                                {
                                                    result.OccupationalIllness = true;
                                                }
                                            }
                                        }
                                    }

                                    if (subExtension.Url == Entities.R4.Base.VosEntity.ExtensionUrlAccidentPlace)
                                    {
                                        if (subExtension.Value is FhirString place)
                                        {
                                            result.AccidentPlace = place.Value;
                                        }
                                    }

                                    if (subExtension.Url == Entities.R4.Base.VosEntity.ExtensionUrlAccidentDate)
                                    {
                                        if (subExtension.Value is FhirString date)
                                        {
                                            // The date string is parsed with DateTime.TryParse in
                                            // the current culture; text that does not parse leaves
                                            // AccidentDate unchanged.
                                            if (DateTime.TryParse(date.Value.ToString(), out DateTime resultDate))
                                            {
                                                result.AccidentDate = resultDate;
                                            }
                                        }
                                    }
                                }
                            }
                            // This continue runs even when there are no sub-extensions, so an
                            // accident extension is never added to Codings.
                            continue;
                        }
                        #endregion Unfallart

                        #region TPrescriptionMarks
                        // The outer extension is consumed only if it has at least one
                        // sub-extension; an empty one falls through to the later checks.
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlTPrescriptionMarks)
                        {
                            if (extension.Extension?.Any() == true)
                            {
                                foreach (Extension subExtension in extension.Extension)
                                {
                                    #region TPrescriptionMarksSafetyRegulations
                                    if (subExtension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlTPrescriptionMarksSafetyRegulations)
                                    {
                                        if (subExtension.Value is FhirBoolean val)
                                        {
                                            result.IsSafetyRegulations = val.Value;
                                            // This continue and the three below only skip the
                                            // remaining sub-URL checks for the current
                                            // sub-extension; the inner loop goes on with the next
                                            // one.
                                            continue;
                                        }
                                    }
                                    #endregion TPrescriptionMarksSafetyRegulations

                                    #region TPrescriptionMarksInformationsmaterial
                                    if (subExtension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlTPrescriptionMarksInformationsmaterial)
                                    {
                                        if (subExtension.Value is FhirBoolean val)
                                        {
                                            result.IsInformationsmaterial = val.Value;
                                            continue;
                                        }
                                    }
                                    #endregion TPrescriptionMarksInformationsmaterial

                                    #region TPrescriptionMarksInLabel
                                    if (subExtension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlTPrescriptionMarksInLabel)
                                    {
                                        if (subExtension.Value is FhirBoolean val)
                                        {
                                            result.IsInLabel = val.Value;
                                            continue;
                                        }
                                    }
                                    #endregion TPrescriptionMarksInLabel

                                    #region TPrescriptionMarksOffLabel
                                    if (subExtension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlTPrescriptionMarksOffLabel)
                                    {
                                        if (subExtension.Value is FhirBoolean val)
                                        {
                                            result.IsOffLabel = val.Value;
                                            continue;
                                        }
                                    }
                                    #endregion TPrescriptionMarksOffLabel
                                }

                                // Consumes the outer extension after all its sub-extensions have
                                // been read.
                                continue;
                            }
                        }
                        #endregion TPrescriptionMarks

                        #region PrescriptionType
                        // This handles the CodeableConcept form of the prescription-type
                        // extension; the Coding form is handled by the second PrescriptionType
                        // region below.
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlPrescriptionType)
                        {
                            if (extension.Value is CodeableConcept val)
                            {
                                if (val.Coding?.Any(elem => elem.System == Entities.R4.VosMedicationRequest.SystemUrlPrescriptionType) == true)
                                {
                                    // Only the first coding with the prescription-type system is
                                    // used; codings from other systems in the same concept are
                                    // ignored.
                                    Coding coding = val.Coding.First(elem => elem.System == Entities.R4.VosMedicationRequest.SystemUrlPrescriptionType);

                                    // Hyphens become underscores before the enum lookup, so a code
                                    // "a-b" is matched against a member named "a_b".
                                    // Enum.IsDefined compares names case-sensitively, and an
                                    // unknown code leaves Type unchanged.
                                    if (Enum.IsDefined(typeof(VosMedicationRequestType), coding.Code.ToString().Replace("-", "_")))
                                    {
                                        result.Type = (VosMedicationRequestType)Enum.Parse(typeof(VosMedicationRequestType), coding.Code.ToString().Replace("-", "_"));
                                    }

                                    // The coding is recorded in Codings whether or not it matched
                                    // an enum member.
                                    result.Codings.Add(new Entities.R4.Helper.VosCoding
                                    {
                                        ExtensionUrl = extension.Url,
                                        Code = coding.Code,
                                        Display = coding.Display,
                                        System = coding.System,
                                        Version = coding.Version
                                    });
                                    continue;
                                }
                            }
                        }
                        #endregion PrescriptionType

                        #region StatusCoPayment
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlStatusCoPayment)
                        {
                            if (extension.Value is CodeableConcept val)
                            {
                                // Only the first coding with the co-payment system is read, and
                                // its code must parse as an integer.
                                if (val.Coding?.Any(elem => elem.System == Entities.R4.VosMedicationRequest.SystemUrlStatusCoPayment) == true)
                                {
                                    if (!int.TryParse(val.Coding.First(elem => elem.System == Entities.R4.VosMedicationRequest.SystemUrlStatusCoPayment).Code.ToString(), out int code))
                                    {
                                        // A non-numeric code consumes the extension without
                                        // setting anything.
                                        continue;
                                    }

                                    // Code 0 sets FreeOfCharge to false, 1 sets it to true, and 2
                                    // sets ArtificialInsemination. Any other number, for example
                                    // 3, is consumed and changes nothing.
                                    if (code == 0)
                                    {
                                        result.FreeOfCharge = false;
                                    }
                                    else if (code == 1)
                                    {
                                        result.FreeOfCharge = true;
                                    }
                                    else if (code == 2)
                                    {
                                        result.ArtificialInsemination = true;
                                    }
                                    continue;
                                }
                            }
                        }
                        #endregion StatusCoPayment

                        #region FlagState
                        if (extension.Url == Entities.R4.Base.VosEntity.ExtensionUrlFlagState)
                        {
                            if (extension.Value is Coding val)
                            {
                                // If the code is not a member name of VosFlagState, nothing is set
                                // here and the extension falls through. Because its value is a
                                // Coding, it then ends up in Codings.
                                if (Enum.IsDefined(typeof(VosFlagState), val.Code))
                                {
                                    result.FlagState = (VosFlagState)Enum.Parse(typeof(VosFlagState), val.Code);
                                    continue;
                                }
                            }
                        }
                        #endregion FlagState

                        #region PrescriptionType
                        // This handles the plain Coding form of the same URL. A code that matches
                        // no enum member is not consumed, so it falls through and is stored in
                        // Codings.
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlPrescriptionType)
                        {
                            if (extension.Value is Coding val)
                            {
                                if (val.System == Entities.R4.VosMedicationRequest.SystemUrlPrescriptionType)
                                {
                                    if (Enum.IsDefined(typeof(VosMedicationRequestType), val.Code.ToString().Replace("-", "_")))
                                    {
                                        result.Type = (VosMedicationRequestType)Enum.Parse(typeof(VosMedicationRequestType), val.Code.ToString().Replace("-", "_"));
                                        continue;
                                    }
                                }
                                
                            }
                        }
                        #endregion PrescriptionType

                        #region HMV
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlHmv)
                        {
                            if (extension.Value is FhirBoolean val)
                            {
                                result.Hmv = val.Value;
                                continue;
                            }
                        }
                        #endregion HMV

                        #region Vaccine
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlVaccine)
                        {
                            if (extension.Value is FhirBoolean val)
                            {
                                result.Vaccine = val.Value;
                                continue;
                            }
                        }
                        #endregion Vaccine

                        #region ConsultationHoursRequired
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlConsultationHoursRequired)
                        {
                            if (extension.Value is FhirBoolean val)
                            {
                                result.ConsultationHoursRequired = val.Value;
                                continue;
                            }
                        }
                        #endregion ConsultationHoursRequired

                        #region DutyToGiveReasons
                        if (extension.Url == Entities.R4.VosMedicationRequest.ExtensionUrlDutyToGiveReasons)
                        {
                            if (extension.Value is FhirBoolean val)
                            {
                                result.DutyToGiveReasons = val.Value;
                                continue;
                            }
                        }
                        #endregion DutyToGiveReasons

                        #region Sonstige
                        // Catch-all for any extension not consumed above. Only Coding values are
                        // kept, together with the extension URL; extensions with values of other
                        // types are dropped.
                        if (extension.Value is Coding extensionVal)
                        {
                            result.Codings.Add(new Entities.R4.Helper.VosCoding
                            {
                                ExtensionUrl = extension.Url,
                                Code = extensionVal.Code,
                                Display = extensionVal.Display,
                                System = extensionVal.System,
                                Version = extensionVal.Version
                            });
                        }
                        #endregion Sonstige
                    }
                }

                #region DosageFlag
                // Only the first dosage instruction that carries the dosage-flag extension is
                // read; other dosage instructions are ignored.
                if (fhirMedicationRequest.DosageInstruction?.Any(elem => elem.Extension?.Any(e => e.Url == Entities.R4.VosMedicationRequest.ExtensionUrlDosageFlag) == true) == true)
                {
                    Dosage dosage = fhirMedicationRequest.DosageInstruction?.First(elem => elem.Extension?.Any(e => e.Url == Entities.R4.VosMedicationRequest.ExtensionUrlDosageFlag) == true);

                    if (dosage != null)
                    {
                        // DosageFlag and DosageInstructions are set together, and only when the
                        // flag value is a boolean; otherwise both stay unset.
                        if (dosage.Extension?.First(elem => elem.Url == Entities.R4.VosMedicationRequest.ExtensionUrlDosageFlag).Value is FhirBoolean val)
                        {
                            result.DosageFlag = val.Value;
                            result.DosageInstructions = dosage.Text;
                        }
                    }
                }
                #endregion DosageFlag

                // Fields whose source data was missing keep the defaults of the new entity.
                return result;
            }
            catch (Exception e)
            {
                // The new message contains the id and the inner message. The original exception is
                // passed as the inner exception so its stack trace is kept.
                throw new Exception(
                    $"Beim Konvertieren von fhirMedicationRequest (ID = {fhirMedicationRequest?.Id}) in VosMedicationRequest ist ein Fehler aufgetreten:{Environment.NewLine}{e.Message}",
                    e);
            }
        }
        
        /// <summary>
        ///     Gibt ein VosMedicationStatement anhand des übergebenen FHIR-MedicationStatement zurück.
        /// </summary>
        /// <param name="fhirMedicationStatement">
        ///     Der MedicationStatement, der konveritert werden soll.
        /// </param>
        /// <returns>
        ///     Das resultierende VosMedicationStatement.
        /// </returns>
        public Entities.R4.VosMedicationStatement VosMedicationStatement(MedicationStatement fhirMedicationStatement)
        {
            // Any exception below is wrapped with the statement id by the catch block.
            try
            {
                Entities.R4.VosMedicationStatement result;

                // Any status other than Active, including a missing status, returns a new empty
                // entity. It has no Identifier, and IsLoaded is not set, so it keeps the entity's
                // default.
                if (fhirMedicationStatement.Status != MedicationStatement.MedicationStatementStatusCodes.Active)
                {
                    // Only Active MedicationStatements are a valid therapy.
                    return new Entities.R4.VosMedicationStatement();
                }

                result = new Entities.R4.VosMedicationStatement
                {
                    Identifier = fhirMedicationStatement.Id,
                    IsLoaded = true
                };

                if (fhirMedicationStatement.Medication is ResourceReference resourceReferenceMedication)
                {
                    result.MedicationIdentifierReference = resourceReferenceMedication.Reference;
                }

                // Subject is read directly as a reference; without a subject the field stays null.
                result.PatientIdentifierReference = fhirMedicationStatement.Subject?.Reference;

                // The first DerivedFrom reference whose text starts with "Composition", such as
                // "Composition/123", is kept as the document reference. Other references are
                // ignored.
                if (fhirMedicationStatement.DerivedFrom?.Any(elem => elem.Reference?.StartsWith("Composition") == true) == true)
                {
                    result.DocumentReferenceIdentifierReference = fhirMedicationStatement.DerivedFrom?.First(elem => elem.Reference?.StartsWith("Composition") == true).Reference;
                }

                if (fhirMedicationStatement.Dosage?.Any() == true)
                {
                    // Each dosage must have a timing with at least one When value and a dose given
                    // as a Quantity; others are skipped. Only the first When value and the first
                    // Quantity dose are used.
                    foreach (Dosage fhirDosage in fhirMedicationStatement.Dosage)
                    {
                        if (fhirDosage.Timing?.Repeat?.When?.Any() == true)
                        {
                            if (fhirDosage.DoseAndRate?.Any(elem => elem.Dose is Quantity) == true)
                            {
                                Quantity quantity = fhirDosage.DoseAndRate?.First(elem => elem.Dose is Quantity).Dose as Quantity;

                                // MORN, NOON, EVE and NIGHT each fill one field; any other timing
                                // is ignored. If two dosages share the same timing, the later one
                                // overwrites the earlier value.
                                if (fhirDosage.Timing.Repeat.When.First() == Timing.EventTiming.MORN)
                                {
                                    result.DoseMorgensValue = quantity?.Value;
                                }
                                else if (fhirDosage.Timing.Repeat.When.First() == Timing.EventTiming.NOON)
                                {
                                    result.DoseNoonValue = quantity?.Value;
                                }
                                else if (fhirDosage.Timing.Repeat.When.First() == Timing.EventTiming.EVE)
                                {
                                    result.DoseEveningsValue = quantity?.Value;
                                }
                                else if (fhirDosage.Timing.Repeat.When.First() == Timing.EventTiming.NIGHT)
                                {
                                    result.DoseNightValue = quantity?.Value;
                                }
                            }
                        }
                    }
                }

                if (fhirMedicationStatement.Extension != null)
                {
                    // Only the first extension in the list is examined; an IsPermanent extension
                    // in any other position is not read.
                    if (fhirMedicationStatement.Extension.Any() == true)
                    {
                        if (fhirMedicationStatement.Extension[0].Url == Entities.R4.VosMedicationStatement.ExtensionUrlIsPermanent)
                        {
                            if (fhirMedicationStatement.Extension[0].Value is FhirBoolean val)
                            {
                                result.IsPermanent = val.Value;
                            }
                        }
                    }
                }


                // The first ReasonCode with non-empty text supplies the reason; codings without
                // text are not used.
                if (fhirMedicationStatement.ReasonCode?.Any(elem => !elem.Text.IsNullOrEmpty()) == true)
                {
                    result.ReasonCode = fhirMedicationStatement.ReasonCode.First(elem => !elem.Text.IsNullOrEmpty()).Text;
                }

                // Only the first annotation with non-empty text is kept, unlike the
                // MedicationRequest converter, which joins all notes.
                if (fhirMedicationStatement.Note?.Any(elem => !elem.Text.ToString().IsNullOrEmpty()) == true)
                {
                    result.Note = fhirMedicationStatement.Note.First(elem => !elem.Text.ToString().IsNullOrEmpty()).Text.ToString();
                }

                return result;
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"Beim Konvertieren von fhirMedicationStatement (ID = {fhirMedicationStatement?.Id}) in VosMedicationStatement ist ein Fehler aufgetreten:{Environment.NewLine}{e.Message}",
                    e);
            }
        }

        /// <summary>
        ///     Gibt ein VosObservationBreastFeeding anhand des übergebenen FHIR-Observation zurück.
        /// </summary>
        /// <param name="fhirObservation">
        ///     Die Observation, die konveritert werden soll.
        /// </param>
        /// <returns>
        ///     Das resultierende VosObservationBreastFeeding.
        /// </returns>
        public Entities.R4.VosObservationBreastFeeding VosObservationBreastFeeding(Observation fhirObservation)
        {
            // Any exception below, including one caused by a null argument, is rethrown with the
            // observation id.
            try
            {
                Entities.R4.VosObservationBreastFeeding result = new Entities.R4.VosObservationBreastFeeding
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                // Only a boolean observation value is read. A boolean element with no value gives
                // false through GetValueOrDefault, and any other value type leaves Value at its
                // default.
                if (fhirObservation.Value is FhirBoolean valueFhirBoolean)
                {
                    result.Value = valueFhirBoolean.Value.GetValueOrDefault();
                }

                return result;
            }
            catch (Exception e)
            {
                // As in the other converters, the original exception is kept as the inner
                // exception.
                throw new Exception(
                    $"Beim Konvertieren von fhirObservation (Id = {fhirObservation?.Id}) in VosObservationBreastFeeding ist ein Fehler aufgetreten:{Environment.NewLine}{e.Message}",
                    e);
            }
        }
    }
}
