/*
 * Converts medication requests in both directions between the project's STU3 entity and the
 * Hl7.Fhir MedicationRequest resource. FhirMedicationRequest fills the resource's fixed fields in
 * one initializer and then appends optional extensions only for source values that are set.
 * VosMedicationRequest reads the resource back by matching extension URLs, and leaves a field
 * unset when a value is missing or has an unexpected type. Both directions use the same URL and
 * system values from the entity classes, so a change to one side must be made on the other.
 * Reading back depends on the formats written here: yyyy-MM-dd dates, a two-digit flag-state code,
 * and enum names with hyphens in place of underscores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using Stu3 = ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    public partial class FhirStu3EntityConverter
    {
        #region MedicationRequest

        /// <summary>
        /// Builds a new MedicationRequest from the entity. The profile entry joins Profile and
        /// ProfileVersion with a pipe, so profile "P" with version "1.0" gives "P|1.0". Intent is
        /// set to Order for every request. The reference strings are copied as they are and are not
        /// checked.
        /// </summary>
        public MedicationRequest FhirMedicationRequest(Stu3.VosMedicationRequest galsavanMedicationRequest)
        {
            // The initializer always creates Requester (with both Agent and OnBehalfOf),
            // Substitution, GroupIdentifier and the flag-state extension, even when the source
            // values are null. The Extension list is created here so the later Add calls have a
            // list to append to.
            MedicationRequest fr = new MedicationRequest
            {
                Id = galsavanMedicationRequest.Identifier,
                Meta = new Meta
                {
                    Profile = new List<string> { $"{Stu3.VosMedicationRequest.Profile}|{galsavanMedicationRequest.ProfileVersion}" }
                }
            ,
                Intent = MedicationRequest.MedicationRequestIntent.Order,
                Medication = new ResourceReference
                {
                    Reference = galsavanMedicationRequest.MedicationIdentifierReference,
                },

                Subject = new ResourceReference
                {
                    Reference = galsavanMedicationRequest.PatientIdentifierReference,
                },
                Requester = new MedicationRequest.RequesterComponent
                {
                    Agent = new ResourceReference
                    {
                        Reference = galsavanMedicationRequest.PractiotionerIdentifierReference
                    },
                    OnBehalfOf = new ResourceReference
                    {
                        Reference = galsavanMedicationRequest.OrganizationIdentifierReference
                    }
                },
                Substitution = new MedicationRequest.SubstitutionComponent
                {
                    Allowed = galsavanMedicationRequest.SubstitutionAllowed
                },
                GroupIdentifier = new Identifier { Value = galsavanMedicationRequest.RecipeGrouping },
                Extension = new List<Extension>
                {
                    new Extension
                    {
                        // The flag-state extension is created here, so it is always the first
                        // entry in the Extension list; every other extension is appended after it.
                        Url=Stu3.Base.VosEntity.ExtensionUrlFlagState,
                        Value=new CodeableConcept
                        {
                            Coding=new List<Coding>
                            {
                                new Coding
                                {
                                    // The enum is cast to int and padded to two digits, so 3
                                    // becomes "03" and 12 stays "12". The reader uses
                                    // int.TryParse, which accepts the leading zero.
                                    System = Stu3.Base.VosEntity.SystemUrlFlagState,
                                    Code = ((int)galsavanMedicationRequest.FlagState).ToString("D2")
                                }
                            }
                        }
                    }
                }
            };

            // AuthoredOn is set only when there is an issue date. Only the date part is written in
            // the invariant culture, so the time of day is dropped.
            if (galsavanMedicationRequest.Issuedate != null)
            {
                fr.AuthoredOn = galsavanMedicationRequest.Issuedate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            // The container extension is added only when at least one of these nine nullable
            // fields is set, so no empty container is written. WorkAccidentDate and
            // WorkAccidentPlace are not part of this check. They are written only inside the
            // WorkAccident branch below.
            if (galsavanMedicationRequest.ChargeFree != null || galsavanMedicationRequest.Accident != null || galsavanMedicationRequest.WorkAccident != null || galsavanMedicationRequest.BVG != null || galsavanMedicationRequest.Hmv != null ||
                galsavanMedicationRequest.Vaccine != null || galsavanMedicationRequest.ConsultationHoursRequired != null || galsavanMedicationRequest.Noctu != null || galsavanMedicationRequest.DutyToGiveReasons != null)
            {
                // This container holds its values as sub-extensions in its own Extension list,
                // which starts empty and is filled by the checks below.
                Extension ex = new Extension
                {
                    Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformation,
                    Extension = new List<Extension>()
                };

                // Each flag is tested for null, not for true, so an explicit false is still
                // written as a FhirBoolean sub-extension and survives a round trip.
                if (galsavanMedicationRequest.ChargeFree != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationChargeFree,
                        Value = new FhirBoolean(galsavanMedicationRequest.ChargeFree)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.Accident != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationAccident,
                        Value = new FhirBoolean(galsavanMedicationRequest.Accident)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.WorkAccident != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccident,
                        Value = new FhirBoolean(galsavanMedicationRequest.WorkAccident)
                    };
                    ex.Extension.Add(subex);

                    // The date and place are written whenever WorkAccident is non-null, even when
                    // it is false. The date is stored as a FhirString in yyyy-MM-dd form, not as a
                    // FHIR date type.
                    if (galsavanMedicationRequest.WorkAccidentDate != null)
                    {
                        Extension WorkAccidentDateEx = new Extension
                        {
                            Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccidentDate,
                            Value = new FhirString(galsavanMedicationRequest.WorkAccidentDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))
                        };
                        ex.Extension.Add(WorkAccidentDateEx);
                    }

                    // The place is added only when the IsNullOrEmpty helper reports a value. It is
                    // written as a plain string right after the date, so it follows the
                    // WorkAccident sub-extension in the list.
                    if (!galsavanMedicationRequest.WorkAccidentPlace.IsNullOrEmpty())
                    {
                        Extension WorkAccidentPlaceEx = new Extension
                        {
                            Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccidentPlace,
                            Value = new FhirString(galsavanMedicationRequest.WorkAccidentPlace)
                        };
                        ex.Extension.Add(WorkAccidentPlaceEx);

                    }
                }

                if (galsavanMedicationRequest.BVG != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationBVG,
                        Value = new FhirBoolean(galsavanMedicationRequest.BVG)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.Hmv != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationHmv,
                        Value = new FhirBoolean(galsavanMedicationRequest.Hmv)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.Vaccine != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationVaccine,
                        Value = new FhirBoolean(galsavanMedicationRequest.Vaccine)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.ConsultationHoursRequired != null)
                {
                    // This URL comes from Entities.Base.VosEntity and not from the Stu3 class. The
                    // reader compares against the same member, so both places must change
                    // together.
                    Extension subex = new Extension
                    {
                        Url = Entities.Base.VosEntity.ExtensionUrlAdditionalInformationConsultationHoursRequired,
                        Value = new FhirBoolean(galsavanMedicationRequest.ConsultationHoursRequired)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.Noctu != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationNoctu,
                        Value = new FhirBoolean(galsavanMedicationRequest.Noctu)
                    };
                    ex.Extension.Add(subex);
                }

                if (galsavanMedicationRequest.DutyToGiveReasons != null)
                {
                    Extension subex = new Extension
                    {
                        Url = Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationDutyToGiveReasons,
                        Value = new FhirBoolean(galsavanMedicationRequest.DutyToGiveReasons)
                    };
                    ex.Extension.Add(subex);
                }

                // The container is appended after the flag-state extension. The resulting order is
                // flag state, additional information, type, MP flag, ASV number.
                fr.Extension.Add(ex);
            }

            // The type extension is left out when the type is Undefined. Otherwise the code is the
            // enum member name with underscores turned into hyphens, so a member named A_B is
            // written as "A-B".
            if (galsavanMedicationRequest.Type != GalsavanMedicationRequestType.Undefined)
            {
                Extension typeEx = new Extension
                {
                    Url = Stu3.VosMedicationRequest.ExtensionUrlType,
                    Value = new CodeableConcept
                    {
                        Coding = new List<Coding>
                        {
                            new Coding
                            {
                                System = Stu3.VosMedicationRequest.SystemUrlType,
                                Code = galsavanMedicationRequest.Type.ToString().Replace("_", "-")
                            }
                        }
                    }
                };
                fr.Extension.Add(typeEx);
            }

            if (galsavanMedicationRequest.MPFlag != null)
            {
                // Like the additional-information flags, MPFlag is tested for null only, so false
                // is written as well.
                Extension mpEx = new Extension { Url = Stu3.Base.VosEntity.ExtensionUrlMpFlag, Value = new FhirBoolean(galsavanMedicationRequest.MPFlag) };
                fr.Extension.Add(mpEx);
            }

            // The ASV number is wrapped in an Identifier with its own system. The reader accepts
            // it only when that system matches.
            if (!galsavanMedicationRequest.AsvNumber.IsNullOrEmpty())
            {
                Extension tmpEx = new Extension
                {
                    Url = Stu3.Base.VosEntity.ExtensionUrlAsvNumber,
                    Value = new Identifier { System = Entities.Base.VosEntity.SystenUrlAsvNumber, Value = galsavanMedicationRequest.AsvNumber }
                };
                fr.Extension.Add(tmpEx);
            }

            // DispenseRequest is created only when both a quantity value and a unit are present.
            // With either one missing, the resource has no DispenseRequest. The quantity code is
            // always the fixed string "1".
            if (galsavanMedicationRequest.DispenseRequestQuantityValue != null && !galsavanMedicationRequest.DispenseRequestQuantityUnit.IsNullOrEmpty() )
            {
                fr.DispenseRequest = new MedicationRequest.DispenseRequestComponent
                {
                    Quantity = new SimpleQuantity
                    {
                        Code = "1",
                        System = Entities.Base.VosEntity.SystemUrlQuantity,
                        Unit = galsavanMedicationRequest.DispenseRequestQuantityUnit,
                        Value = galsavanMedicationRequest.DispenseRequestQuantityValue
                    }
                };
            }

            // The caller gets a new resource object that is filled in on every call.
            return fr;
        }
        /// <summary>
        /// Rebuilds the entity from a FHIR resource and marks it as loaded. Any exception thrown
        /// while reading is caught and rethrown with the resource Id and the inner message. A null
        /// argument ends up there too, because reading Id throws, and the message builder uses ?.
        /// so it does not throw a second time.
        /// </summary>
        public Stu3.VosMedicationRequest VosMedicationRequest(MedicationRequest fhirMedicationRequest)
        {
            try
            {
                Stu3.VosMedicationRequest galsavanMedicationRequest = new Stu3.VosMedicationRequest
                {
                    Identifier = fhirMedicationRequest.Id,
                    IsLoaded = true
                };

                // In STU3, medication is a choice type. Only the reference form is read here; any
                // other form leaves MedicationIdentifier unset.
                if (fhirMedicationRequest.Medication is ResourceReference medicationRef)
                {
                    galsavanMedicationRequest.MedicationIdentifier = GetIdFromResourceReference(medicationRef);
                }

                if (fhirMedicationRequest.Subject is ResourceReference subjectRef)
                {
                    galsavanMedicationRequest.PatientIdentifier = GetIdFromResourceReference(subjectRef);
                }

                // Agent and OnBehalfOf are passed to GetIdFromResourceReference even when they are
                // null. That helper's behaviour decides the result in that case.
                if (fhirMedicationRequest.Requester != null)
                {
                    galsavanMedicationRequest.PractiotionerIdentifier = GetIdFromResourceReference(fhirMedicationRequest.Requester.Agent);
                    galsavanMedicationRequest.OrganizationIdentifier = GetIdFromResourceReference(fhirMedicationRequest.Requester.OnBehalfOf);
                }

                // Only the quantity value and unit are copied back. The system and the fixed code
                // written by FhirMedicationRequest are ignored.
                if (fhirMedicationRequest.DispenseRequest != null && fhirMedicationRequest.DispenseRequest.Quantity != null)
                {
                    galsavanMedicationRequest.DispenseRequestQuantityValue = fhirMedicationRequest.DispenseRequest.Quantity.Value;
                    galsavanMedicationRequest.DispenseRequestQuantityUnit = fhirMedicationRequest.DispenseRequest.Quantity.Unit;
                }

                if (fhirMedicationRequest.Substitution != null)
                {
                    galsavanMedicationRequest.SubstitutionAllowed = fhirMedicationRequest.Substitution.Allowed;
                }

                // If there is no group identifier, RecipeGrouping becomes null rather than keeping
                // any earlier value.
                galsavanMedicationRequest.RecipeGrouping = fhirMedicationRequest.GroupIdentifier?.Value;

                // When AuthoredOn is null or cannot be parsed, TryParse returns false and
                // Issuedate is left unset. Parsing uses the current culture, while writing used
                // the invariant culture.
                if (DateTime.TryParse(fhirMedicationRequest.AuthoredOn, out DateTime temp))
                {
                    galsavanMedicationRequest.Issuedate = temp;
                }

                if (fhirMedicationRequest.Extension != null)
                {
                    // Extensions are read in list order, and unknown URLs are skipped. If a URL
                    // appears twice, the later entry overwrites what the earlier one set.
                    foreach (Extension extension in fhirMedicationRequest.Extension)
                    {
                        if (extension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformation)
                        {
                            if (extension.Extension != null)
                            {
                                // Each sub-extension is tested against every URL with separate if
                                // statements rather than else-if, so one sub-extension passes
                                // through every check.
                                foreach (Extension subextension in extension.Extension)
                                {
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationChargeFree)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.ChargeFree = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationAccident)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.Accident = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccident)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.WorkAccident = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationBVG)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.BVG = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationHmv)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.Hmv = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationVaccine)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.Vaccine = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Entities.Base.VosEntity.ExtensionUrlAdditionalInformationConsultationHoursRequired)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.ConsultationHoursRequired = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationNoctu)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.Noctu = value.Value;
                                        }
                                    }
                                    if (subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationDutyToGiveReasons)
                                    {
                                        if (subextension.Value is FhirBoolean value)
                                        {
                                            galsavanMedicationRequest.DutyToGiveReasons = value.Value;
                                        }
                                    }
                                    // The date and place are read only if a WorkAccident
                                    // sub-extension with value true was seen earlier in the loop.
                                    // FhirMedicationRequest writes date and place after
                                    // WorkAccident, so its output meets this order. A date or
                                    // place written while WorkAccident is false is dropped here.
                                    if (galsavanMedicationRequest.WorkAccident.HasValue)
                                    {
                                        if (galsavanMedicationRequest.WorkAccident.Value && subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccidentDate)
                                        {
                                            // The date is taken from the value's string form. If a
                                            // matching sub-extension has no value, ToString throws
                                            // and the outer catch wraps the error.
                                            if (DateTime.TryParse(subextension.Value.ToString(), out DateTime dt))
                                            {
                                                galsavanMedicationRequest.WorkAccidentDate = dt;
                                            }
                                        }
                                    }
                                    if (galsavanMedicationRequest.WorkAccident.HasValue)
                                    {
                                        if (galsavanMedicationRequest.WorkAccident.Value && subextension.Url == Stu3.VosMedicationRequest.ExtensionUrlAdditionalInformationWorkAccidentPlace)
                                        {
                                            galsavanMedicationRequest.WorkAccidentPlace = subextension.Value.ToString();
                                        }
                                    }
                                }
                            }
                        }
                        else if (extension.Url == Stu3.Base.VosEntity.ExtensionUrlFlagState)
                        {
                            // Only the first coding is read. It must carry the flag-state system
                            // and an integer code. Enum.IsDefined then rejects numbers that are
                            // not members, so a code such as "99" that is not defined leaves
                            // FlagState at its default.
                            if (extension.Value is CodeableConcept cc && cc.Coding != null && cc.Coding.Any())
                            {
                                Coding coding = cc.Coding[0];
                                if (coding.System == Stu3.Base.VosEntity.SystemUrlFlagState && int.TryParse(coding.Code, out int state))
                                {
                                    if (Enum.IsDefined(typeof(GalsavanFlagState), state))
                                    {
                                        galsavanMedicationRequest.FlagState = (GalsavanFlagState)state;
                                    }
                                }
                            }
                        }
                        else if (extension.Url == Stu3.VosMedicationRequest.ExtensionUrlType)
                        {
                            if (extension.Value is CodeableConcept cc && cc.Coding != null && cc.Coding.Any())
                            {
                                Coding coding = cc.Coding[0];
                                if (coding.System == Stu3.VosMedicationRequest.SystemUrlType)
                                {
                                    // This reverses the writer's underscore-to-hyphen change.
                                    // Enum.IsDefined with a string matches member names exactly
                                    // and case-sensitively, so a numeric code such as "3" is
                                    // rejected even though Enum.Parse would accept it. A coding
                                    // with a null code throws at Replace, and the catch below
                                    // wraps that error.
                                    if (Enum.IsDefined(typeof(GalsavanMedicationRequestType), coding.Code.Replace("-", "_")))
                                    {
                                        galsavanMedicationRequest.Type = (GalsavanMedicationRequestType)Enum.Parse(typeof(GalsavanMedicationRequestType), coding.Code.Replace("-", "_"));
                                    }
                                }
                            }
                        }
                        else if (extension.Url == Stu3.Base.VosEntity.ExtensionUrlMpFlag)
                        {
                            // The MP flag is read only when the value is a FhirBoolean. Any other
                            // value type leaves MPFlag unset.
                            if (extension.Value is FhirBoolean fb)
                            {
                                galsavanMedicationRequest.MPFlag = fb.Value;
                            }
                        }
                        else if (extension.Url == Stu3.Base.VosEntity.ExtensionUrlAsvNumber)
                        {
                            // The ASV number is taken only when the identifier's system matches
                            // the one FhirMedicationRequest writes. Otherwise AsvNumber stays
                            // unset.
                            if (extension.Value is Identifier identifier && identifier.System == Entities.Base.VosEntity.SystenUrlAsvNumber)
                            {
                                galsavanMedicationRequest.AsvNumber = identifier.Value;
                            }
                        }
                    }
                }

                // Fields with no matching element in the resource keep their defaults from the
                // entity's construction.
                return galsavanMedicationRequest;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, so its stack trace is
                // preserved for callers.
                throw new Exception("Beim Konvertieren fhirMedicationRequest (Id = " + fhirMedicationRequest?.Id + ") in galsavanMedicationRequest ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
        #endregion
    }
}
