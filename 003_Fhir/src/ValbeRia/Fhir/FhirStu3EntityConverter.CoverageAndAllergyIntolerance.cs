/*
 * Converts between HL7 FHIR STU3 resources and the program's entity types: a FHIR Coverage is read
 * into a coverage entity, an allergy/intolerance entity is written out as a FHIR
 * AllergyIntolerance, and a FHIR AllergyIntolerance is read back into that entity. The two reading
 * methods walk the resource and its nested extensions, keeping only values that parse, so
 * malformed values leave the entity's defaults in place. Any exception in a reading method is
 * rethrown as a new Exception carrying the resource Id and the inner message, with the original as
 * inner exception. The writing method has no such wrapper, and its exceptions reach the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Stu3;
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Konvertierung zwischen Fhir und Galsavan-Entities.
    /// </summary>
    public partial class FhirStu3EntityConverter
    {
        /// <summary>
        /// Erstellt eine neue GalsavanCoverage aus fhirCoverage 
        /// </summary>
        public VosCoverage VosCoverage(Coverage fhirCoverage)
        {
            try
            {
                // The entity is marked loaded at once. Every later field is set only when the FHIR
                // data holds a usable value, so absent or unparsable parts keep the entity's
                // defaults.
                var galsavanCoverage = new GalsavanCoverage
                {
                    Identifier = fhirCoverage.Id,
                    IsLoaded = true,
                };

                galsavanCoverage.Identifier = fhirCoverage.Id;
                // Both identifiers are picked from the same Identifier list by their system URL,
                // so the list order does not matter.
                galsavanCoverage.ElectronicHealthCardId = GetFhirIdentifierValueBySystem(fhirCoverage.Identifier, Entities.Stu3.VosCoverage.SystemUrlElectronicHealthCardId);
                galsavanCoverage.InsuranceID = GetFhirIdentifierValueBySystem(fhirCoverage.Identifier, Entities.Stu3.VosCoverage.SystemUrlInsuranceId);
                if (fhirCoverage.Status.HasValue)
                {
                    // The cast goes by underlying number, so the FHIR status enum and the entity
                    // enum must keep matching numeric values.
                    galsavanCoverage.FinancialResourceStatusCode = (VosCoverageFinancialResourceStatusCode)fhirCoverage.Status.Value;
                }

                // CostUnitType (Kostenträgertyp)
                if (fhirCoverage.Type != null)
                {
                    CodeableConcept fhirCodeableConcept = fhirCoverage.Type;
                    // Only the first coding is read. Enum.IsDefined with a string compares member
                    // names case-sensitively, so the code must equal an enum member name exactly;
                    // a numeric string such as "1" is not accepted, and that entry is skipped.
                    if (fhirCodeableConcept.Coding != null && fhirCodeableConcept.Coding.Any() && Enum.IsDefined(typeof(GalsavanCoverageInsuranceProvider), fhirCodeableConcept.Coding[0].Code))
                    {
                        galsavanCoverage.CostUnitType = (GalsavanCoverageInsuranceProvider) Enum.Parse(typeof(GalsavanCoverageInsuranceProvider), fhirCodeableConcept.Coding[0].Code);
                    }
                }

                galsavanCoverage.PrincipallyInsuredPersonIdentifier = GetIdFromResourceReference(fhirCoverage.Beneficiary);
                galsavanCoverage.InsuredPersonIdentifier = GetIdFromResourceReference(fhirCoverage.Subscriber);

                // This one variable is reused by every date parse below; each assignment reads it
                // only right after its own successful TryParse.
                DateTime dateTime;

                // TryParse uses the current culture, and a failed or missing start date leaves
                // InsuranceStartDate unset rather than throwing.
                if (fhirCoverage.Period != null && DateTime.TryParse(fhirCoverage.Period.Start, out dateTime))
                {
                    galsavanCoverage.InsuranceStartDate = dateTime;
                }

                if (fhirCoverage.Period != null && DateTime.TryParse(fhirCoverage.Period.End, out dateTime))
                {
                    galsavanCoverage.InsuranceEndDate = dateTime;
                }

                // Außer der Referenz auf Organization kann auch der Name, die IK-Nr und/oder die Vertragspartnernummer (VPNR) gespeichert werden.
                if (fhirCoverage.Payor != null && fhirCoverage.Payor.Any())
                {
                    // Only the first payor reference is read; any further payors are ignored.
                    // Logical identifier, system, display text and reference id are kept side by
                    // side, so a payor given only by name or only by identifier still survives.
                    ResourceReference fhirResourceReference = fhirCoverage.Payor[0];
                    galsavanCoverage.PayorIdentifierValue = GetIdentifierValue(fhirResourceReference.Identifier);
                    galsavanCoverage.PayorIdentifierSystem = GetIdentifierSystem(fhirResourceReference.Identifier);
                    galsavanCoverage.PayorDisplayName = fhirResourceReference.Display;
                    galsavanCoverage.PayorIdentifier = GetIdFromResourceReference(fhirResourceReference);
                }

                if (fhirCoverage.Extension != null && fhirCoverage.Extension.Any())

                {
                    // Extensions are matched by URL in a chain of else-if branches, and each match
                    // overwrites the field. If a URL appears twice, the last occurrence wins;
                    // unknown URLs are skipped.
                    foreach (Extension extension in fhirCoverage.Extension)
                    {
                        // -> other-payor-additional-information
                        if (extension.Url == Entities.Stu3.VosCoverage.ExtensionUrlOtherPayorAdditionalInformation)
                        {
                            FhirString fhirString = extension.Value as FhirString;
                            if (fhirString != null)
                            {
                                galsavanCoverage.OtherPayorAdditionalInformation = fhirString.ToString();
                            }
                        }

                        // -> reading-date
                        else if (extension.Url == Entities.Stu3.VosCoverage.ExtensionUrlReadingDate)
                        {
                            // The value is turned into text and then parsed. A null Value throws
                            // here, and the catch block wraps it.
                            if (DateTime.TryParse(extension.Value.ToString(), out dateTime))
                            {
                                galsavanCoverage.ReadingDate = dateTime;
                            }
                        }

                        // -> SystemUrlCommonAdditionalInformation
                        else if (extension.Url == Entities.Stu3.VosCoverage.SystemUrlCommonAdditionalInformation)
                        {
                            // The common-additional-information extension holds only
                            // sub-extensions, and every field comes from one of these children.
                            Extension commonAdditionalInformation = extension;
                            if (commonAdditionalInformation.Extension != null)
                            {
                                int iValue;

                                foreach (Extension cai in commonAdditionalInformation.Extension)
                                {
                                    // -> insurance-type
                                    if (cai.Url == Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationInsuranceType && int.TryParse(cai.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageInsuranceType), iValue))
                                    {
                                        galsavanCoverage.InsuranceType = (GalsavanCoverageInsuranceType) iValue;
                                    }

                                    // -> wop
                                    else if (cai.Url == Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationWop && int.TryParse(cai.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageWop), iValue))
                                    {
                                        galsavanCoverage.Wop = (GalsavanCoverageWop) iValue;
                                    }

                                    // -> cost-reimbursement
                                    else if (cai.Url == Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursement)
                                    {
                                        // Cost reimbursement is nested one level deeper, with one
                                        // child extension per area.
                                        List<Extension> extensions = cai.Extension;
                                        if (extensions != null)
                                        {
                                            foreach (Extension costReimbursement in extensions)
                                            {
                                                if (costReimbursement.Url ==Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementMedical)
                                                {
                                                    // Exactly the text "1" gives true. Any other value,
                                                    // such as "0", "true" or " 1", gives false, and the
                                                    // field is still assigned.
                                                    galsavanCoverage.CostReimbursementMedical = costReimbursement.Value.ToString() == "1";
                                                }
                                                else if (costReimbursement.Url ==Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementDental)
                                                {
                                                    galsavanCoverage.CostReimbursementDental = costReimbursement.Value.ToString() == "1";
                                                }
                                                else if (costReimbursement.Url ==Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementStationaryArea)
                                                {
                                                    galsavanCoverage.CostReimbursementStationaryArea = costReimbursement.Value.ToString() == "1";
                                                }
                                                else if (costReimbursement.Url ==Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementInducedService)
                                                {
                                                    galsavanCoverage.CostReimbursementInducedService = costReimbursement.Value.ToString() == "1";
                                                }
                                                
                                            }
                                        }
                                    }

                                    // patient-without-payor-identifier-value
                                    else if (cai.Url == Entities.Stu3.VosCoverage.ExtensionUrlCommonAdditionalInformationPatientWithoutPayorIdentifierValue)
                                    {
                                        // Only a FhirBoolean value is accepted. A FhirBoolean with
                                        // no inner value maps to false, and any other value type
                                        // leaves the field unchanged.
                                        FhirBoolean value = cai.Value as FhirBoolean;
                                        if (value != null)
                                        {
                                            galsavanCoverage.PatientWithoutPayorIdentifierValue = value.Value.GetValueOrDefault();
                                        }
                                    }
                                }
                            }
                        }

                        // -> SystemUrlProtectedAdditionalInformation
                        else if (extension.Url == Entities.Stu3.VosCoverage.SystemUrlProtectedAdditionalInformation)
                        {
                            // The protected-additional-information extension is read the same way
                            // as the common block: by child URL, with int values checked against
                            // the target enum where shown.
                            Extension protectedAdditionalInformation = extension;
                            if (protectedAdditionalInformation.Extension != null && protectedAdditionalInformation.Extension.Any())
                            {
                                foreach (Extension pai in protectedAdditionalInformation.Extension)
                                {
                                    int iValue;

                                    // -> persons-special-group
                                    if (pai.Url == Entities.Stu3.VosCoverage.ExtensionUrlPersonsSpecialGroup && int.TryParse(pai.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoveragePersonsSpecialGroup), iValue))
                                    {
                                        galsavanCoverage.PersonsSpecialGroup = (GalsavanCoveragePersonsSpecialGroup)iValue;
                                    }

                                    // -> dmp
                                    else if (pai.Url == Entities.Stu3.VosCoverage.ExtensionUrlDmp && int.TryParse(pai.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageDmp), iValue))
                                    {
                                        galsavanCoverage.Dmp = (GalsavanCoverageDmp)iValue;
                                    }

                                    // -> dormant-benefit-entitlement
                                    else if (pai.Url == Entities.Stu3.VosCoverage.ExtensionUrlDormantBenefitEntitlement && pai.Extension != null && pai.Extension.Any())
                                    {
                                        // The dormant benefit entitlement holds a start date, an
                                        // end date and a type as separate child extensions, and
                                        // each is applied only when it parses.
                                        List<Extension> extensionDormantBenefitEntitlement = pai.Extension;

                                        if ((extensionDormantBenefitEntitlement != null) && extensionDormantBenefitEntitlement.Any())
                                        {
                                            foreach (Extension dbeEtension in extensionDormantBenefitEntitlement)
                                            {
                                                if (dbeEtension.Url == Entities.Stu3.VosCoverage.ExtensionUrlDormantBenefitEntitlementBeginn && DateTime.TryParse(dbeEtension.Value.ToString(), out dateTime))
                                                {
                                                    galsavanCoverage.DormantBenefitEntitlementStart = dateTime;
                                                }
                                                else if (dbeEtension.Url == Entities.Stu3.VosCoverage.ExtensionUrlDormantBenefitEntitlementEnde && DateTime.TryParse(dbeEtension.Value.ToString(), out dateTime))
                                                {
                                                    galsavanCoverage.DormantBenefitEntitlementEnd = dateTime;
                                                }
                                                else if (dbeEtension.Url == Entities.Stu3.VosCoverage.ExtensionUrlDormantBenefitEntitlementType && int.TryParse(dbeEtension.Value.ToString(), out iValue))
                                                {
                                                    // Unlike the other enum fields, this type is cast
                                                    // after int.TryParse alone, without an
                                                    // Enum.IsDefined check.
                                                    galsavanCoverage.DormantBenefitEntitlementType = (GalsavanCoverageDormantBenefitEntitlementType)iValue;
                                                }
                                            }
                                        }
                                    }

                                    // -> copayment-state
                                    else if (pai.Url == Entities.Stu3.VosCoverage.ExtensionUrlCopaymentState && pai.Extension != null && pai.Extension.Any())
                                    {
                                        // Copayment state pairs a state enum with a valid-until
                                        // date. Each is set on its own, so one can be present
                                        // without the other.
                                        List<Extension> extensionCopaymentState = pai.Extension;
                                        if (extensionCopaymentState != null && extensionCopaymentState.Any())
                                        {
                                            foreach (Extension coPaymentExtension in extensionCopaymentState)
                                            {
                                                if (coPaymentExtension.Url == Entities.Stu3.VosCoverage.ExtensionUrlCopaymentStateState && int.TryParse(coPaymentExtension.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageCoPaymentState), iValue))
                                                {
                                                    galsavanCoverage.CoPaymentState = (GalsavanCoverageCoPaymentState)iValue;
                                                }
                                                else if (coPaymentExtension.Url == Entities.Stu3.VosCoverage.ExtensionUrlCopaymentStateValidUntil && DateTime.TryParse(coPaymentExtension.Value.ToString(), out dateTime))
                                                {
                                                    galsavanCoverage.CoPaymentStateValidUntil = dateTime;
                                                }
                                            }
                                        }
                                    }

                                    // -> selective-contract
                                    else if (pai.Url == Entities.Stu3.VosCoverage.ExtensionUrlSelectiveContract && pai.Extension != null && pai.Extension.Any())
                                    {
                                        // A selective contract carries medical and dental enum
                                        // values, plus a four-character flag string for the
                                        // contract kinds.
                                        List<Extension> extensionSelectiveContract = pai.Extension;
                                        if (extensionSelectiveContract != null)
                                        {
                                            foreach (Extension selectiveContract in extensionSelectiveContract)
                                            {
                                                if (selectiveContract.Url == Entities.Stu3.VosCoverage.ExtensionUrlSelectiveContractMedical && int.TryParse(selectiveContract.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageSelectiveContract), iValue))
                                                {
                                                    galsavanCoverage.SelectiveContractMedical = (GalsavanCoverageSelectiveContract)iValue;
                                                }
                                                else if (selectiveContract.Url == Entities.Stu3.VosCoverage.ExtensionUrlSelectiveContractDental && int.TryParse(selectiveContract.Value.ToString(), out iValue) && Enum.IsDefined(typeof(GalsavanCoverageSelectiveContract), iValue))
                                                {
                                                    galsavanCoverage.SelectiveContractDental = (GalsavanCoverageSelectiveContract)iValue;
                                                }
                                                else if (selectiveContract.Url == Entities.Stu3.VosCoverage.ExtensionUrlSelectiveContractType)
                                                {
                                                    // Each character position is one flag, where '1'
                                                    // means true and anything else false. For example,
                                                    // "1010" sets family-doctor-centred care and
                                                    // structured treatment programmes to true and the
                                                    // other two to false. Strings whose length is not
                                                    // exactly 4 are ignored, and the flags are left
                                                    // unchanged.
                                                    char[] valueCode = selectiveContract.Value.ToString().ToCharArray();
                                                    if (valueCode.Length == 4)
                                                    {
                                                        galsavanCoverage.SelectiveContractFamilyDoctorCenteredCare = valueCode[0] == '1';
                                                        galsavanCoverage.SelectiveContractSpecialOutpatientMedicalCare = valueCode[1] == '1';
                                                        galsavanCoverage.SelectiveContractStructuredTreatmentProgramms = valueCode[2] == '1';
                                                        galsavanCoverage.SelectiveContractIntegratedCare = valueCode[3] == '1';
                                                    }
                                                }
                                            }
                                        }
                                    }
                                   
                                }
                            }
                        }
                    }
                }
                // The entity is returned even when no optional part was present, so callers get an
                // object with only Identifier and IsLoaded set in that case.
                return galsavanCoverage;
            }

            catch (Exception ex)
            {
                // A null fhirCoverage ends up here, because the first member access throws. The
                // null-conditional Id keeps the message building from throwing again.
                throw new Exception("Beim Konvertieren fhirCoverage (ID = " + fhirCoverage?.Id + ") in galsavanCoverage ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Erstellt eine neue FhirPatientAllergyIntolerance aus galsavanPatientAllergyIntolerance
        /// </summary>
        public AllergyIntolerance FhirAllergyIntolerance(GalsavanAllergyIntolerance galsavanPatientAllergyIntolerance)
        {
            // The reaction list starts empty, so the loop below can add to it, and the result has
            // an empty list rather than null when there are no reactions.
            var fhirAllergyIntolerance = new AllergyIntolerance
            {
                Id = galsavanPatientAllergyIntolerance.Identifier,
                Meta = new Meta {Profile = new List<string> {GalsavanAllergyIntolerance.Profile + "|" + galsavanPatientAllergyIntolerance.ProfileVersion} },
                ClinicalStatus = galsavanPatientAllergyIntolerance.ClinicalStatus,
                VerificationStatus = galsavanPatientAllergyIntolerance.VerificationStatus,
                Patient = new ResourceReference
                {
                    Reference = galsavanPatientAllergyIntolerance.PatientIdentifierReference
                },
                Reaction = new List<AllergyIntolerance.ReactionComponent>()
            };

            // This is a second name for the same object, not a copy, so settings made through it
            // land on the returned resource.
            var fhirAllergyIntoleranceSummary = fhirAllergyIntolerance;
            // None means no type, and FHIR Type is then left unset. Other values are cast by
            // number, so both enums must keep matching numeric values.
            if (galsavanPatientAllergyIntolerance.Type != GalsavanAllergyIntoleranceType.None)
            {
                fhirAllergyIntoleranceSummary.Type = (AllergyIntolerance.AllergyIntoleranceType)galsavanPatientAllergyIntolerance.Type;
            }

            // A null or empty description produces no Code at all, rather than an empty
            // CodeableConcept.
            if (!galsavanPatientAllergyIntolerance.Description.IsNullOrEmpty())
            {
                fhirAllergyIntoleranceSummary.Code = new CodeableConcept {Text=galsavanPatientAllergyIntolerance.Description};
            }

            // Reactions must be non-null, and so must each reaction's Substance and its two code
            // collections, because there is no null check before they are enumerated.
            foreach (GalsavanAllergyIntoleranceReaction galsavanAllergyIntoleranceReaction in galsavanPatientAllergyIntolerance.Reactions)
            {
                var fhirReaction = new AllergyIntolerance.ReactionComponent
                {
                    Manifestation = new List<CodeableConcept>
                    {
                        new CodeableConcept {Text = GalsavanAllergyIntoleranceReaction.TextManifestation}
                    },
                    Substance = new CodeableConcept()
                    {
                        Coding = new List<Coding>(),
                        Text = galsavanAllergyIntoleranceReaction.Substance.Text
                    }
                };

                // ATC codes are added before PZN codes, and the reading method below tells them
                // apart by system URL, so the order is not needed to read them back.
                foreach (string atc in galsavanAllergyIntoleranceReaction.Substance.AtcCollection)
                {
                    fhirReaction.Substance.Coding.Add(new Coding
                    {
                        System = GalsavanEntity.SystemUrlAtc,
                        Code = atc
                    });
                }

                foreach (string pzn in galsavanAllergyIntoleranceReaction.Substance.PznCollection)
                {
                    fhirReaction.Substance.Coding.Add(new Coding
                    {
                        System = GalsavanEntity.SystemUrlPzn,
                        Code = pzn
                    });
                }
                // Each reaction is appended in the entity's order, so the order of the FHIR
                // Reaction list matches the source collection.
                fhirAllergyIntolerance.Reaction.Add(fhirReaction);
            }

            return fhirAllergyIntolerance;
        }

        /// <summary>
        /// Erstellt eine neue GalsavanPatientAllergyIntolerance aus fhirAllergyIntolerance 
        /// </summary>

        public VosAllergyIntolerance VosPatientAllergyIntolerance(AllergyIntolerance fhirAllergyIntolerance)
        {
            try
            {
                // Clinical and verification status are copied by plain assignment, without any
                // mapping.
                var galsavanPatientAllergyIntolerance = new GalsavanAllergyIntolerance
                {
                    Identifier = fhirAllergyIntolerance.Id,
                    IsLoaded = true,
                    ClinicalStatus = fhirAllergyIntolerance.ClinicalStatus,
                    VerificationStatus = fhirAllergyIntolerance.VerificationStatus
                };

                // A missing FHIR type maps to None, which mirrors the writing method. A type whose
                // number is not defined in the entity enum leaves Type at its default instead.
                if (!fhirAllergyIntolerance.Type.HasValue)
                {
                    galsavanPatientAllergyIntolerance.Type = GalsavanAllergyIntoleranceType.None;
                }
                else if (Enum.IsDefined(typeof(GalsavanAllergyIntoleranceType), (int)fhirAllergyIntolerance.Type.Value))
                {
                    galsavanPatientAllergyIntolerance.Type = (GalsavanAllergyIntoleranceType)fhirAllergyIntolerance.Type.Value;
                }

                // Only the free text of Code is kept; any codings under Code are not read.
                if (fhirAllergyIntolerance.Code != null)
                {
                    galsavanPatientAllergyIntolerance.Description = fhirAllergyIntolerance.Code.Text;
                }

                galsavanPatientAllergyIntolerance.PatientIdentifier = GetIdFromResourceReference(fhirAllergyIntolerance.Patient);

                if (fhirAllergyIntolerance.Reaction != null)
                {
                    foreach (AllergyIntolerance.ReactionComponent reaction in fhirAllergyIntolerance.Reaction)
                    {
                        // A reaction without a substance, or whose substance has no coding list,
                        // is dropped entirely, along with its substance text.
                        if (reaction.Substance?.Coding == null)
                        {
                            continue;
                        }

                        // This nested initializer sets Text on the Substance object the reaction
                        // already holds, rather than replacing it. It relies on the reaction's
                        // constructor having created a non-null Substance.
                        var galsavanAllergyIntoleranceReaction = new GalsavanAllergyIntoleranceReaction
                        {
                            Substance =
                            {
                                Text = reaction.Substance.Text
                            }
                        };

                        // Codings are sorted into the ATC or PZN list by exact system URL. Codings
                        // from any other system are ignored, and null or empty codes are skipped.
                        foreach (Coding coding in reaction.Substance.Coding)
                        {
                            if (coding.System == GalsavanEntity.SystemUrlAtc)
                            {
                                if (!coding.Code.IsNullOrEmpty())
                                {
                                    galsavanAllergyIntoleranceReaction.Substance.AtcCollection.Add(coding.Code);
                                }
                                // This continue skips the PZN check once the coding has matched
                                // the ATC system.
                                continue;
                            }

                            if (coding.System == GalsavanEntity.SystemUrlPzn)
                            {
                                if (!coding.Code.IsNullOrEmpty())
                                {
                                    galsavanAllergyIntoleranceReaction.Substance.PznCollection.Add(coding.Code);
                                }
                            }
                        }
                        // Manifestations are not read back. A written-then-read reaction therefore
                        // keeps only its substance text and its ATC and PZN codes.
                        galsavanPatientAllergyIntolerance.Reactions.Add(galsavanAllergyIntoleranceReaction);
                    }
                }

                return galsavanPatientAllergyIntolerance;
            }

            catch (Exception ex)
            {
                // As in the coverage reader, a null input or any failure inside is wrapped. The
                // message names the resource Id, and the original exception is kept as the inner
                // exception.
                throw new Exception("Beim Konvertieren FhirAllergyIntolerance (Id = " + fhirAllergyIntolerance?.Id + ") in GalsavanAllergyIntolerance ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
    }
}
