/*
 * Turns a GalsavanCoverage into an HL7 FHIR STU3 Coverage resource. FhirCoverage first builds the
 * four-character selective-contract flag string with GetSelectiveContractFromGalsavanCoverage,
 * then fills the resource's fixed fields: id, versioned profile, status, cost-unit type,
 * subscriber, beneficiary and period. It then adds identifiers, one payor and a fixed order of
 * top-level extensions: reading date, the protected-information group, the common-information
 * group and other-payor text. Optional parts appear only when their source value is set or differs
 * from a None enum member. The two groups are always present, and each has nested sub-extensions.
 */
using Hl7.Fhir.Model;
using System.Collections.Generic;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Constants;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    public partial class FhirStu3EntityConverter
    {
        public Coverage FhirCoverage(GalsavanCoverage galsavanCoverage)
        {
            // Computed before the resource is built because both the outer condition and the inner
            // condition of the selective-contract block compare it with "0000".
            var selectiveContractString = GetSelectiveContractFromGalsavanCoverage(galsavanCoverage);
            // The Identifier, Payor and Extension lists and the Period start out empty, so the
            // steps below only add entries or set Start and End on them.
            var coverage = new Coverage
            {
                Id = galsavanCoverage.Identifier,
                Meta = new Meta
                {
                    Profile = new List<string> {GalsavanCoverage.Profile + "|" + galsavanCoverage.ProfileVersion}
                },
                Identifier = new List<Identifier>(),
                Status = (FinancialResourceStatusCodes)galsavanCoverage.FinancialResourceStatusCode,
                Type = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding
                        {
                            // The cost unit type goes out as the enum's ToString text, so the code
                            // holds the member name rather than its number; this differs from the
                            // other enum-valued fields, which are sent as integer strings.
                            System = GalsavanCoverage.SystemUrlCostUnitType,
                            Code = galsavanCoverage.CostUnitType.ToString()
                        }
                    }
                },
                Subscriber = new ResourceReference {Reference = galsavanCoverage.InsuredPersonReference},
                Beneficiary = new ResourceReference {Reference = galsavanCoverage.PrincipallyInsuredPersonReference},
                Payor = new List<ResourceReference>(),
                Period = new Period(),
                Extension = new List<Extension>()
            };

            // The insurance ID becomes an identifier only when IsNullOrEmpty reports false, so a
            // coverage can end up with zero, one or two identifiers.
            if (!galsavanCoverage.InsuranceID.IsNullOrEmpty())
            {
                coverage.Identifier.Add(new Identifier
                {
                    System = GalsavanCoverage.SystemUrlInsuranceId,
                    Value = galsavanCoverage.InsuranceID
                });
            }

            // The health-card identifier is added after the insurance ID, so when both exist the
            // list order is insurance ID, then card ID.
            if (!galsavanCoverage.ElectronicHealthCardId.IsNullOrEmpty())
            {
                coverage.Identifier.Add(new Identifier
                {
                    System = GalsavanCoverage.SystemUrlElectronicHealthCardId,
                    Value = galsavanCoverage.ElectronicHealthCardId
                });
            }

            // Start stays unset when the date is missing. The format's K part appends the
            // time-zone portion, so the string depends on the value's kind or offset.
            if (galsavanCoverage.InsuranceStartDate != null)
            {
                coverage.Period.Start = galsavanCoverage.InsuranceStartDate.Value.ToString("yyyy-MM-ddTHH:mm:ssK");
            }

            // End is handled the same way as Start and independently of it, so an open-ended
            // period with only a start is possible.
            if (galsavanCoverage.InsuranceEndDate != null)
            {
                coverage.Period.End = galsavanCoverage.InsuranceEndDate.Value.ToString("yyyy-MM-ddTHH:mm:ssK");
            }

            // Exactly one payor is always added. Its identifier object is created even when the
            // system and value are empty, so the reference carries an Identifier in every case.
            var resourceReference = new ResourceReference
            {
                Reference = galsavanCoverage.PayorReference,
                Identifier = new Identifier {System = galsavanCoverage.PayorIdentifierSystem, Value = galsavanCoverage.PayorIdentifierValue}
            };

            // Display is left unset when the name is empty, so no blank display text is written.
            if (!galsavanCoverage.PayorDisplayName.IsNullOrEmpty())
            {
                resourceReference.Display = galsavanCoverage.PayorDisplayName;
            }

            coverage.Payor.Add(resourceReference);

            // The reading date is the first top-level extension when present and uses the same
            // date-time format as the period, stored as a FhirString.
            if (galsavanCoverage.ReadingDate != null)
            {
                coverage.Extension.Add(new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlReadingDate,
                    Value = new FhirString(galsavanCoverage.ReadingDate.Value.ToString("yyyy-MM-ddTHH:mm:ssK"))
                });
            }

            // This group is added to the coverage unconditionally at the end of its block. Its
            // PersonsSpecialGroup and Dmp children are always first, followed by whichever
            // optional dormant-benefit, co-payment and selective-contract children apply, in that
            // order.
            var generalExtension = new Extension {Url = GalsavanCoverage.SystemUrlProtectedAdditionalInformation};

            generalExtension.Extension = new List<Extension>
            {
                new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlPersonsSpecialGroup,
                    Value = new FhirString(((int)galsavanCoverage.PersonsSpecialGroup).ToString())
                },
                new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlDmp,
                    Value = new FhirString(((int)galsavanCoverage.Dmp).ToString())
                }
            };
            
            // The dormant-benefit child exists only when a start date is set; an end date without
            // a start date is dropped.
            if (galsavanCoverage.DormantBenefitEntitlementStart != null)
            {
                // The start date is written date-only with "yyyy-MM-dd", unlike the reading date
                // and period, which include time and zone.
                var dormantBenefitEntitlementExtension = new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlDormantBenefitEntitlement,
                    Extension = new List<Extension>
                    {
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlDormantBenefitEntitlementBeginn,
                            Value = new FhirString(galsavanCoverage.DormantBenefitEntitlementStart.Value.ToString("yyyy-MM-dd"))
                        }
                    }
                };

                // The end is optional inside the block; because it is added before the type, the
                // children read start, end, type when an end exists and start, type when it
                // doesn't.
                if (galsavanCoverage.DormantBenefitEntitlementEnd != null)
                {
                    dormantBenefitEntitlementExtension.Extension.Add(new Extension
                    {
                        Url = GalsavanCoverage.ExtensionUrlDormantBenefitEntitlementEnde,
                        Value = new FhirString(galsavanCoverage.DormantBenefitEntitlementEnd.Value.ToString("yyyy-MM-dd"))
                    });
                }

                // The type is written as the enum's integer value even when no end date was set.
                dormantBenefitEntitlementExtension.Extension.Add(new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlDormantBenefitEntitlementType,
                    Value = new FhirString(((int) galsavanCoverage.DormantBenefitEntitlementType).ToString())
                });

                generalExtension.Extension.Add(dormantBenefitEntitlementExtension);
            }

            // Only a co-payment state other than None produces this child; ValidUntil is then
            // appended only when it has a value.
            if (galsavanCoverage.CoPaymentState != GalsavanCoverageCoPaymentState.None)
            {
                var coPaymentStateExtension = new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlCopaymentState,
                    Extension = new List<Extension>
                    {
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlCopaymentStateState,
                            Value = new FhirString(((int) galsavanCoverage.CoPaymentState).ToString())
                        }
                    }
                    
                };
                
                if (galsavanCoverage.CoPaymentStateValidUntil != null)
                {
                    coPaymentStateExtension.Extension.Add(new Extension
                    {
                        Url = GalsavanCoverage.ExtensionUrlCopaymentStateValidUntil,
                        Value = new FhirString(galsavanCoverage.CoPaymentStateValidUntil.Value.ToString("yyyy-MM-dd"))
                    });
                }

                generalExtension.Extension.Add(coPaymentStateExtension);
            }

            // The block is built when either enum differs from None or any of the four boolean
            // flags is set. For example, with both enums at None and only integrated care true,
            // the string is "0001", so the block is still emitted.
            if (galsavanCoverage.SelectiveContractMedical != GalsavanCoverageSelectiveContract.None || galsavanCoverage.SelectiveContractDental != GalsavanCoverageSelectiveContract.None || selectiveContractString != "0000")
            {
                // Medical and dental are always written as their enum integers once the block
                // exists, even if one of them is None.
                var selectiveContractExtension = new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlSelectiveContract,
                    Extension = new List<Extension>
                    {
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlSelectiveContractMedical,
                            Value = new FhirString(((int) galsavanCoverage.SelectiveContractMedical).ToString())
                        },
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlSelectiveContractDental,
                            Value = new FhirString(((int) galsavanCoverage.SelectiveContractDental).ToString())
                        }
                    }
                };

                // The type child carries the raw flag string, so a coverage with only
                // family-doctor care set adds "1000".
                if (selectiveContractString != "0000")
                {
                    selectiveContractExtension.Extension.Add(new Extension
                    {
                        Url = GalsavanCoverage.ExtensionUrlSelectiveContractType,
                        Value = new FhirString(selectiveContractString)
                    });
                }

                generalExtension.Extension.Add(selectiveContractExtension);
            }
            
            // Added after all optional children so the group goes out complete.
            coverage.Extension.Add(generalExtension);
            
            // The insurance type child is always first in this group; Wop, cost reimbursement and
            // the patient-without-payor flag follow in that order.
            var commonAdditionalInformationExtension = new Extension
            {
                Url = GalsavanCoverage.SystemUrlCommonAdditionalInformation,
                Extension = new List<Extension>
                {
                    new Extension
                    {
                        Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationInsuranceType,
                        Value = new FhirString(((int) galsavanCoverage.InsuranceType).ToString())
                    }
                }
            };

            // Wop is skipped when it equals None, so a missing child means None rather than a zero
            // value.
            if (galsavanCoverage.Wop != GalsavanCoverageWop.None)
            {
                commonAdditionalInformationExtension.Extension.Add(new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationWop,
                    Value = new FhirString(((int) galsavanCoverage.Wop).ToString())
                });
            }

            // When any one flag is true, all four are written as "1" or "0". For example, only the
            // dental flag true gives medical "0", dental "1", stationary "0", induced "0".
            if (galsavanCoverage.CostReimbursementMedical || galsavanCoverage.CostReimbursementDental || galsavanCoverage.CostReimbursementStationaryArea || galsavanCoverage.CostReimbursementInducedService)
            {
                commonAdditionalInformationExtension.Extension.Add(new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursement,
                    Extension = new List<Extension>
                    {
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementMedical,
                            Value = new FhirString(galsavanCoverage.CostReimbursementMedical ? "1" : "0")
                        },
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementDental,
                            Value = new FhirString(galsavanCoverage.CostReimbursementDental ? "1" : "0")
                        },
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementStationaryArea,
                            Value = new FhirString(galsavanCoverage.CostReimbursementStationaryArea ? "1" : "0")
                        },
                        new Extension
                        {
                            Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationCostReimbursementInducedService,
                            Value = new FhirString(galsavanCoverage.CostReimbursementInducedService ? "1" : "0")
                        }
                    }
                });
            }

            // Unlike its siblings, this value is a FhirBoolean and is always written, whether true
            // or false.
            commonAdditionalInformationExtension.Extension.Add(new Extension
            {
                Url = GalsavanCoverage.ExtensionUrlCommonAdditionalInformationPatientWithoutPayorIdentifierValue,
                Value = new FhirBoolean(galsavanCoverage.PatientWithoutPayorIdentifierValue)
            });

            // Added after the protected group, so the top-level extension order stays reading
            // date, protected group, common group, other payor.
            coverage.Extension.Add(commonAdditionalInformationExtension);

                // Other-payor text is the last top-level extension and is present only when
                // IsNullOrEmpty reports false.
                if (!galsavanCoverage.OtherPayorAdditionalInformation.IsNullOrEmpty())
            {
                coverage.Extension.Add(new Extension
                {
                    Url = GalsavanCoverage.ExtensionUrlOtherPayorAdditionalInformation,
                    Value = new FhirString(galsavanCoverage.OtherPayorAdditionalInformation)
                });
            }

            return coverage;
        }

        /// <summary>
        /// Builds a fixed four-character string of "0" and "1". The positions are family-doctor
        /// care, special outpatient care, structured treatment programmes and integrated care, so
        /// "0000" means none of them are set.
        /// </summary>
        private string GetSelectiveContractFromGalsavanCoverage(GalsavanCoverage galsavanCoverage)
        {
            // Each of the four checks appends exactly one character, so the result always has
            // length four and position order matches the check order.
            var result = "";
            if (galsavanCoverage.SelectiveContractFamilyDoctorCenteredCare)
                result += "1";
            else
                result += "0";

            if (galsavanCoverage.SelectiveContractSpecialOutpatientMedicalCare)
                result += "1";
            else
                result += "0";

            if (galsavanCoverage.SelectiveContractStructuredTreatmentProgramms)
                result += "1";
            else
                result += "0";
            
            if (galsavanCoverage.SelectiveContractIntegratedCare)
                result += "1";
            else
                result += "0";

            return result;
        }
    }
}
