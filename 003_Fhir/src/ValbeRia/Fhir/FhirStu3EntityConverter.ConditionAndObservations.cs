/*
 * Converts diagnoses and body observations between the VOS entities and Hl7 STU3 Condition and
 * Observation resources. The Fhir… methods build a resource from the entity and add optional
 * codings and extensions only when the entity holds a value. The Vos… methods read back only the
 * first coding of each element, and only when its system URL matches. They skip unknown extensions
 * and wrap any failure in an Exception that carries the resource Id. Observation status travels by
 * numeric enum value, while diagnostic reliability and measurement units travel by enum name, so
 * both sides must keep those enums aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    #region FhirStu3EntityConverter

    /// <summary>
    /// Konvertiert zu mappende Entities
    /// </summary>
    public partial class FhirStu3EntityConverter
    {
        #region FhirPatientCondition

        /// <summary>
        /// Erstellt eine FhirCondition von einer VosPatientCondition
        /// </summary>
        /// <param name="vosPatientCondition"></param>
        /// <returns></returns>
        public Condition FhirCondition(VosCondition vosPatientCondition)
        {
            // Always written: the Id, the profile as canonical URL with "|" and version, the main
            // ICD-10-GM coding, the patient reference and the permanent-diagnosis extension.
            // Everything else depends on entity fields checked below.
            var fhirCondition = new Condition
            {
                Id = vosPatientCondition.Identifier,
                Meta = new Meta
                {
                    Profile = new List<string>
                    {
                        VosCondition.Profile + "|" + vosPatientCondition.ProfileVersion
                    }
                },
                Code = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding
                        {
                            // The Extension list of this coding is created empty because the
                            // blocks below add the cross, star and exclamation mark codes to
                            // Coding[0] of this very concept.
                            System = VosCondition.SystemUrlIcd10GmCode,
                            Version = vosPatientCondition.Icd10CodeVersion,
                            Code = vosPatientCondition.Icd10Code,
                            Extension = new List<Extension>
                            {
                            }
                        }
                    }
                },
                Subject = new ResourceReference
                {
                    Reference = vosPatientCondition.PatientIdentifierReference
                },
                Extension = new List<Extension>
                {
                    new Extension
                    {
                        // Written for false as well, so a reader always finds the flag.
                        Url = VosCondition.ExtensionUrlPermanentDiagnosticIdentifier,
                        Value  = new FhirBoolean(vosPatientCondition.IsPermanentDiagnostic)
                    }
                },
            };

            // Each of the three secondary ICD codes becomes its own extension on the main coding,
            // with the ICD-10-GM system and its own version. An empty or null code adds nothing.
            if (!vosPatientCondition.Icd10MainCodeCrossCode.IsNullOrEmpty())
            {
                // The extension value is a CodeableConcept with one ICD-10-GM coding, the shape
                // that GetCodeFromCodeableConceptBySystem expects when VosPatientCondition reads
                // it back.
                fhirCondition.Code.Coding[0].Extension.Add(
                    new Extension
                    {
                        Url = VosCondition.ExtensionUrlIcd10GmMaincodeCrosscode,
                        Value = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    System = VosCondition.SystemUrlIcd10GmCode,
                                    Version = vosPatientCondition.Icd10MainCodeCrossCodeVersion,
                                    Code = vosPatientCondition.Icd10MainCodeCrossCode,
                                }
                            }
                        }
                    }
                );
            }

            // Star code: same shape as the cross code, with its own URL and version.
            if (!vosPatientCondition.Icd10StarCode.IsNullOrEmpty())
            {
                fhirCondition.Code.Coding[0].Extension.Add(
                    new Extension
                    {
                        Url = VosCondition.ExtensionUrlIcd10GmStarCode,
                        Value = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    System = VosCondition.SystemUrlIcd10GmCode,
                                    Version = vosPatientCondition.Icd10StarCodeVersion,
                                    Code = vosPatientCondition.Icd10StarCode,
                                }
                            }
                        }
                    }
                );
            }

            // Exclamation mark code: same shape again. The three codings share one system, so only
            // their extension URLs tell them apart when read back.
            if (!vosPatientCondition.Icd10ExclamationMarkCode.IsNullOrEmpty())
            {
                fhirCondition.Code.Coding[0].Extension.Add(
                    new Extension
                    {
                        Url = VosCondition.ExtensionUrlIcd10GmExclamationMarkCode,
                        Value = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    System = VosCondition.SystemUrlIcd10GmCode,
                                    Version = vosPatientCondition.Icd10ExclamationMarkCodeVersion,
                                    Code = vosPatientCondition.Icd10ExclamationMarkCode,
                                }
                            }
                        }
                    }
                );
            }

            // The side localization goes into BodySite as its only concept. Without a
            // localization, BodySite stays unset.
            if (!vosPatientCondition.Icd10Pagelocalization.IsNullOrEmpty())
            {
                fhirCondition.BodySite = new List<CodeableConcept>
                {
                    new CodeableConcept
                    {
                        Coding = new List<Coding>
                        {
                            new Coding
                            {
                                System = VosCondition.SystemUrlIcd10PageLocalization,
                                Version = vosPatientCondition.Icd10PagelocalizationVersion,
                                Code = vosPatientCondition.Icd10Pagelocalization,
                            }
                        }
                    }
                };
            }

            // The extension code is the enum member name, for example G for gesichert, which
            // VosPatientCondition parses back by name.
            if (vosPatientCondition.DiagnosticReliability != VosConditionDiagnosticReliabilityType.None)
            {
                fhirCondition.Extension.Add(new Extension
                {
                    Url = VosCondition.ExtensionUrlIcd10GmDiagnosticReliability,
                    Value = new CodeableConcept
                    {
                        Coding = new List<Coding>
                        {
                            new Coding
                            {
                                System = VosCondition.SystemUrlIcd10GmDiagnosticReliability,
                                Code = vosPatientCondition.DiagnosticReliability.ToString()
                            }
                        }
                    }
                });
            }

            // Also sets the FHIR statuses from the reliability: A gives Refuted with no clinical
            // status, G gives Active and Confirmed, V gives Active and Provisional, and Z gives
            // Resolved and Confirmed. None leaves both unset. VosPatientCondition does not read
            // these statuses back; it reads only the extension.
            switch (vosPatientCondition.DiagnosticReliability)
            {
                case VosConditionDiagnosticReliabilityType.None:
                    break;

                case VosConditionDiagnosticReliabilityType.A:
                    fhirCondition.VerificationStatus = Condition.ConditionVerificationStatus.Refuted; //widerlegt
                    break;

                case VosConditionDiagnosticReliabilityType.G:
                    fhirCondition.ClinicalStatus = Condition.ConditionClinicalStatusCodes.Active; //Aktiv
                    fhirCondition.VerificationStatus = Condition.ConditionVerificationStatus.Confirmed; //Bestätigt
                    break;

                case VosConditionDiagnosticReliabilityType.V:
                    fhirCondition.ClinicalStatus = Condition.ConditionClinicalStatusCodes.Active; //Aktiv
                    fhirCondition.VerificationStatus = Condition.ConditionVerificationStatus.Provisional; //vorläufig
                    break;

                case VosConditionDiagnosticReliabilityType.Z:
                    fhirCondition.ClinicalStatus = Condition.ConditionClinicalStatusCodes.Resolved; //gelöst
                    fhirCondition.VerificationStatus = Condition.ConditionVerificationStatus.Confirmed; //Bestätigt
                    break;
            }

            return fhirCondition;
        }

        /// <summary>
        /// Erstellt eine VosPatientCondition von einer FhirCondition
        /// </summary>
        /// <param name="fhirCondition"></param>
        /// <returns></returns>
        public VosCondition VosPatientCondition(Condition fhirCondition)
        {
            // Returns the first coding of a CodeableConcept only if its system equals the given
            // one. Any other value type, an empty coding list or another system gives null, so the
            // callers' ?. yields a null code and version.
            Coding GetCodeFromCodeableConceptBySystem(Base element, string system)
            {
                Coding result = null;

                if (
                    element is CodeableConcept concept &&
                    concept.Coding != null
                    && concept.Coding.Any()
                    && concept.Coding[0].System == system
                )
                {
                    result = concept.Coding[0];
                }

                return result;
            }

            // Any exception below, including one from a null fhirCondition, is rethrown with the
            // Id and the original as inner exception. The Id is empty when the condition is null.
            try
            {
                // Fields the resource does not supply keep the values that a new VosCondition has.
                var vosPatientCondition = new VosCondition
                {
                    Identifier = fhirCondition.Id,
                    IsLoaded = true
                };

                // An absent or empty Code leaves all ICD fields unset, including the secondary
                // codes, because their extensions sit on that coding.
                if (fhirCondition.Code != null && fhirCondition.Code.Coding != null && fhirCondition.Code.Coding.Any())
                {
                    var icd10GmCoding = fhirCondition.Code.Coding[0];

                    // Icd10Code is taken only when the first coding is ICD-10-GM. The extensions
                    // below are read from that coding either way.
                    if (icd10GmCoding.System == VosCondition.SystemUrlIcd10GmCode)
                    {
                        vosPatientCondition.Icd10Code = icd10GmCoding.Code;
                        vosPatientCondition.Icd10CodeVersion = icd10GmCoding.Version;
                    }

                    if (icd10GmCoding.Extension != null)
                    {
                        foreach (var extension in icd10GmCoding.Extension)
                        {
                            // Unknown extension URLs are skipped, and a repeated URL overwrites
                            // the earlier value. Code and version each come from a separate lookup
                            // of the same coding.
                            if (extension.Url == VosCondition.ExtensionUrlIcd10GmMaincodeCrosscode)
                            {

                                vosPatientCondition.Icd10MainCodeCrossCode =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Code;
                                vosPatientCondition.Icd10MainCodeCrossCodeVersion =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Version;
                            }
                            else if (extension.Url == VosCondition.ExtensionUrlIcd10GmStarCode)
                            {
                                vosPatientCondition.Icd10StarCode =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Code;
                                vosPatientCondition.Icd10StarCodeVersion =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Version;
                            }
                            else if (extension.Url == VosCondition.ExtensionUrlIcd10GmExclamationMarkCode)
                            {

                                vosPatientCondition.Icd10ExclamationMarkCode =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Code;
                                vosPatientCondition.Icd10ExclamationMarkCodeVersion =
                                    GetCodeFromCodeableConceptBySystem(extension.Value, VosCondition.SystemUrlIcd10GmCode)?.Version;
                            }
                        }
                    }
                }

                // Only the first BodySite concept and its first coding count, and only with the
                // localization system.
                if (fhirCondition.BodySite != null && fhirCondition.BodySite.Any() && fhirCondition.BodySite[0].Coding != null && fhirCondition.BodySite[0].Coding.Any())
                {
                    var icd10PageLocalization = fhirCondition.BodySite[0].Coding[0];

                    if (icd10PageLocalization.System == VosCondition.SystemUrlIcd10PageLocalization)
                    {
                        vosPatientCondition.Icd10Pagelocalization = icd10PageLocalization.Code;
                        vosPatientCondition.Icd10PagelocalizationVersion = icd10PageLocalization.Version;
                    }
                }

                // An absent Subject leaves PatientIdentifier unset. Otherwise
                // GetIdFromResourceReference extracts the Id from the reference.
                if (fhirCondition.Subject != null)
                {
                    vosPatientCondition.PatientIdentifier = GetIdFromResourceReference(fhirCondition.Subject);
                }

                // The Condition's own extensions carry the reliability and the permanent-diagnosis
                // flag. The secondary ICD codes were already read from the coding above.
                if (fhirCondition.Extension != null)
                {
                    foreach (var extension in fhirCondition.Extension)
                    {
                        if (extension.Url == VosCondition.ExtensionUrlIcd10GmDiagnosticReliability)
                        {
                            if (extension.Value is CodeableConcept concept && concept.Coding != null && concept.Coding.Any())
                            {
                                var coding = concept.Coding[0];

                                if (coding.System == VosCondition.SystemUrlIcd10GmDiagnosticReliability)
                                {
                                    // Enum.IsDefined with a string checks member names
                                    // case-sensitively. "V" maps to V, while "v" or an unknown
                                    // code leaves DiagnosticReliability unchanged, and the name
                                    // "None" is also accepted. A null code makes IsDefined throw,
                                    // and the catch wraps that exception.
                                    if (Enum.IsDefined(typeof(VosConditionDiagnosticReliabilityType), coding.Code))
                                    {
                                        vosPatientCondition.DiagnosticReliability =
                                            (VosConditionDiagnosticReliabilityType)Enum.Parse(
                                                typeof(VosConditionDiagnosticReliabilityType), coding.Code);
                                    }
                                }
                            }
                        }
                        else if (extension.Url == VosCondition.ExtensionUrlPermanentDiagnosticIdentifier)
                        {
                            // A value of any other type leaves IsPermanentDiagnostic unchanged.
                            if (extension.Value is FhirBoolean fhirBoolean)
                            {
                                vosPatientCondition.IsPermanentDiagnostic = fhirBoolean.Value;
                            }
                        }
                    }
                }

                return vosPatientCondition;
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"Beim Konvertieren fhirCondition (Id = {fhirCondition?.Id}) in vosPatientCondition ist ein Fehler aufgetreten:" +
                    Environment.NewLine + e.Message, e);
            }
        }

        #endregion FhirPatientCondition

        #region FhirPatientObservation

        /// <summary>
        /// Builds an Observation for the five subtypes that GetDataForFhirObservation recognizes.
        /// </summary>
        public Observation FhirObservation<TUnit, TValue>(VosObservation<TUnit, TValue> vosPatientObservation)
        {
            var fhirObservation = new Observation();

            var observtionData = GetDataForFhirObservation(vosPatientObservation);

            string profile = observtionData.profile;
            string codeObservationLoincOrg = observtionData.codeObservationLoincOrg;
            string codeObservationBodyCharacteristics = observtionData.codeObservationBodyCharacteristics;
            Quantity valueQuantity = observtionData.valueQuantity;
            FhirBoolean valueFhirBoolean = observtionData.valueFhirBoolean;
            bool isValidObservation = observtionData.isValidObservation;

            // For an unrecognized subtype this block is skipped, and an Observation with no field
            // set is returned without an error.
            if (isValidObservation)
            {
                fhirObservation.Id = vosPatientObservation.Identifier;

                fhirObservation.Meta = new Meta
                {
                    Profile = new List<string>
                    {
                        profile
                    }
                };
                // The cast works by numeric value, so VosObservationState must list its members in
                // the same order as ObservationStatus. VosPatientWeight and the other readers cast
                // back the same way.
                fhirObservation.Status = (ObservationStatus)vosPatientObservation.State;
                // Two codings identify the measurement: one in LOINC and one in the KBV
                // body-characteristics code system.
                fhirObservation.Code = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding()
                        {
                            System = Entities.Base.VosEntity.SystemUrlLoincOrg,
                            Code = codeObservationLoincOrg
                        },
                        new Coding()
                        {
                            System = "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen",
                            Code = codeObservationBodyCharacteristics
                        }
                    }
                };

                // Subject takes the entity's PatientIdentifierReference, as FhirCondition does.
                fhirObservation.Subject = new ResourceReference()
                {
                    Reference = vosPatientObservation.PatientIdentifierReference
                };

                // The value is chosen by the type argument, not by the subtype: decimal? takes the
                // quantity, bool takes the boolean, and any other TValue leaves Value unset.
                if (typeof(TValue) == typeof(decimal?))
                {
                    fhirObservation.Value = valueQuantity;
                }
                else if (typeof(TValue) == typeof(bool))
                {
                    fhirObservation.Value = valueFhirBoolean;
                }
            }
            return fhirObservation;
        }

        /// <summary>
        /// Tests the subtypes in order and fills the data for the first match. Weight, height and
        /// creatinine give a Quantity; pregnancy and breast-feeding give a FhirBoolean. The profile
        /// is the subtype's Profile joined with "|" and its ProfileVersion.
        /// </summary>
        private (string profile, string codeObservationLoincOrg, string codeObservationBodyCharacteristics, Quantity valueQuantity, FhirBoolean valueFhirBoolean, bool isValidObservation) GetDataForFhirObservation<TUnit, TValue>(VosObservation<TUnit, TValue> vosPatientObservation)
        {
            string profile = null;
            string codeObservationLoincOrg = null;
            string codeObservationBodyCharacteristics = null;
            Quantity valueQuantity = null;
            // Starts as false rather than null, and the quantity branches leave it that way.
            FhirBoolean valueFhirBoolean = new FhirBoolean(false);
            bool isValidObservation = false;

            if (vosPatientObservation is VosObservationWeight observationWeight)
            {
                isValidObservation = true;

                profile = VosObservationWeight.Profile + "|" + observationWeight.ProfileVersion;
                codeObservationLoincOrg = VosObservationWeight.CodeObservationLoincOrg;
                codeObservationBodyCharacteristics = VosObservationWeight.CodeObservationBodyCharacteristics;
                // Unit is an enum for weight and height, so its member name serves as both unit
                // and code. VosPatientWeight and VosPatientHeight parse that name back with
                // Enum.Parse.
                valueQuantity = new Quantity()
                {
                    Value = observationWeight.Value,
                    System = Entities.Base.VosEntity.SystemUrlQuantity,
                    Unit = observationWeight.Unit.ToString(),
                    Code = observationWeight.Unit.ToString()
                };
            }
            else if (vosPatientObservation is VosObservationHeight observationHeight)
            {
                isValidObservation = true;

                profile = VosObservationHeight.Profile + "|" + observationHeight.ProfileVersion;
                codeObservationLoincOrg = VosObservationHeight.CodeObservationLoincOrg;
                codeObservationBodyCharacteristics = VosObservationHeight.CodeObservationBodyCharacteristics;
                valueQuantity = new Quantity
                {
                    Value = observationHeight.Value,
                    System = Entities.Base.VosEntity.SystemUrlQuantity,
                    Unit = observationHeight.Unit.ToString(),
                    Code = observationHeight.Unit.ToString()
                };
            }
            else if (vosPatientObservation is VosObservationCreatinineValue observationCreatinineValue)
            {
                isValidObservation = true;

                profile = VosObservationCreatinineValue.Profile + "|" + observationCreatinineValue.ProfileVersion;
                codeObservationLoincOrg = VosObservationCreatinineValue.CodeObservationLoincOrg;
                codeObservationBodyCharacteristics = VosObservationCreatinineValue.CodeObservationBodyCharacteristics;
                // Creatinine's Unit is already a string and is written unchanged.
                // VosPatientCreatinineValue does not read it back.
                valueQuantity = new Quantity
                {
                    Value = observationCreatinineValue.Value,
                    System = Entities.Base.VosEntity.SystemUrlQuantity,
                    Unit = observationCreatinineValue.Unit,
                    Code = observationCreatinineValue.Unit
                };
            }
            else if (vosPatientObservation is VosObservationPregnant observationPregnant)
            {
                isValidObservation = true;

                profile = VosObservationPregnant.Profile + "|" + observationPregnant.ProfileVersion;
                codeObservationLoincOrg = VosObservationPregnant.CodeObservationLoincOrg;
                codeObservationBodyCharacteristics = VosObservationPregnant.CodeObservationBodyCharacteristics;
                // Pregnancy and breast-feeding leave valueQuantity null. Their value goes out
                // through valueFhirBoolean when TValue is bool.
                valueFhirBoolean = new FhirBoolean(observationPregnant.Value);
            }
            else if (vosPatientObservation is VosObservationBreastFeeding observationBreastFeeding)
            {
                isValidObservation = true;

                profile = VosObservationBreastFeeding.Profile + "|" + observationBreastFeeding.ProfileVersion;
                codeObservationLoincOrg = VosObservationBreastFeeding.CodeObservationLoincOrg;
                codeObservationBodyCharacteristics = VosObservationBreastFeeding.CodeObservationBodyCharacteristics;
                valueFhirBoolean = new FhirBoolean(observationBreastFeeding.Value);
            }

            return (profile, codeObservationLoincOrg, codeObservationBodyCharacteristics, valueQuantity, valueFhirBoolean, isValidObservation);
        }

        #endregion FhirPatientObservation

        #region FhirPatientWeight

        /// <summary>
        /// Erstellt eine VosPatientWeight von einer FhirObservation
        /// </summary>
        /// <param name="fhirObservation"></param>
        /// <returns></returns>
        public VosObservationWeight VosPatientWeight(Observation fhirObservation)
        {
            try
            {
                // Reads the status, the subject and a Quantity value. Fields the resource lacks
                // keep the values that a new VosObservationWeight has.
                var vosPatientWeight = new VosObservationWeight
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Status != null)
                {
                    // IsDefined on the numeric status checks that VosObservationState has a member
                    // with that number. Otherwise State keeps its value instead of taking an
                    // undefined one. A null Status skips this check.
                    if (Enum.IsDefined(typeof(VosObservationState), (int)fhirObservation.Status.Value))
                    {
                        vosPatientWeight.State = (VosObservationState)fhirObservation.Status;
                    }
                }

                if (fhirObservation.Subject != null)
                {
                    vosPatientWeight.PatientIdentifier = GetIdFromResourceReference(fhirObservation.Subject);
                }

                // A value of another type, such as a FhirBoolean, leaves Value and Unit unset.
                if (fhirObservation.Value is Quantity quantity)
                {
                    vosPatientWeight.Value = quantity.Value;
                    // Enum.Parse matches the unit string against member names case-sensitively. A
                    // null unit or an unmatched name throws, and the catch below wraps it with the
                    // Id, so the whole conversion fails instead of skipping the unit.
                    vosPatientWeight.Unit = (VosObservationWeightUnit)Enum.Parse(typeof(VosObservationWeightUnit), quantity.Unit);
                }

                return vosPatientWeight;
            }
            catch (Exception e)
            {
                // Wraps any failure, including one from a null fhirObservation, with the Id and
                // the original exception as inner exception. The Id is empty when the observation
                // is null.
                throw new Exception(
                    $"Beim Konvertieren fhirPatientWeight (Id = {fhirObservation?.Id}) in vosPatientWeight ist ein Fehler aufgetreten:" +
                    Environment.NewLine + e.Message, e);
            }
        }

        #endregion FhirPatientWeight

        #region FhirPatientHeight

        /// <summary>
        /// Erstellt eine VosPatientHeight von einer FhirObservation
        /// </summary>
        /// <param name="fhirObservation"></param>
        /// <returns></returns>
        public VosObservationHeight VosPatientHeight(Observation fhirObservation)
        {
            try
            {
                var vosPatientHeight = new VosObservationHeight
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Status != null)
                {
                    if (Enum.IsDefined(typeof(VosObservationState), (int)fhirObservation.Status.Value))
                    {
                        vosPatientHeight.State = (VosObservationState)fhirObservation.Status;
                    }
                }

                if (fhirObservation.Subject != null)
                {
                    vosPatientHeight.PatientIdentifier = GetIdFromResourceReference(fhirObservation.Subject);
                }

                if (fhirObservation.Value is Quantity quantity)
                {
                    vosPatientHeight.Value = quantity.Value;
                    // The unit is parsed into VosObservationHeightUnit under the same rules as the
                    // weight unit: a null or unmatched name throws, and the catch wraps that
                    // exception.
                    vosPatientHeight.Unit = (VosObservationHeightUnit)Enum.Parse(typeof(VosObservationHeightUnit), quantity.Unit);
                }

                return vosPatientHeight;
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"Beim Konvertieren fhirPatientHeight (Id = {fhirObservation?.Id}) in vosPatientHeight ist ein Fehler aufgetreten:" +
                    Environment.NewLine + e.Message, e);
            }
        }

        #endregion FhirPatientHeight

        #region FhirPatientCreatinineValue

        /// <summary>
        /// Erstellt eine VosPatientCreatinineValue von einer FhirObservation
        /// </summary>
        /// <param name="fhirObservation"></param>
        /// <returns></returns>
        public VosObservationCreatinineValue VosPatientCreatinineValue(Observation fhirObservation)
        {
            try
            {
                var vosPatientCreatinineValue = new VosObservationCreatinineValue
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Status != null)
                {
                    if (Enum.IsDefined(typeof(VosObservationState), (int)fhirObservation.Status.Value))
                    {
                        vosPatientCreatinineValue.State = (VosObservationState)fhirObservation.Status;
                    }
                }

                if (fhirObservation.Subject != null)
                {
                    vosPatientCreatinineValue.PatientIdentifier = GetIdFromResourceReference(fhirObservation.Subject);
                }

                // Only the numeric value is read; the Quantity's unit is skipped here.
                if (fhirObservation.Value is Quantity quantity)
                {
                    vosPatientCreatinineValue.Value = quantity.Value;
                }

                return vosPatientCreatinineValue;
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"Beim Konvertieren fhirPatientCreatineValue (Id = {fhirObservation?.Id}) in vosPatientCreatineValue ist ein Fehler aufgetreten:" +
                    Environment.NewLine + e.Message, e);
            }
        }
        #endregion FhirPatientCreatinineValue
    }

    #endregion FhirStu3EntityConverter
}
