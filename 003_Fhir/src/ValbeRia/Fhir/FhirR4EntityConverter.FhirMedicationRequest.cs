/*
 * Maps one GalsavanMedicationRequest entity onto a new FHIR R4 MedicationRequest from the Firely
 * Hl7.Fhir model and returns it. The fixed fields come first. Extensions are then appended to one
 * list in a fixed sequence, so their order in the output matches the order of the blocks below.
 * Most optional data is emitted only when its source value is non-null or non-empty. The method
 * reads only its argument and static URL and system constants, and builds a fresh resource on
 * every call, so it keeps no state between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.Base;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        /// <summary>
        /// Throws if the Kennzeichen branch runs with a null Nummerierung or ZeitraumStart, or with
        /// Nummerierung values that do not parse as decimals. Optional values that are missing
        /// elsewhere simply leave their extension or element out.
        /// </summary>
        public MedicationRequest FhirMedicationRequest(GalsavanMedicationRequest galsavanMedicationRequest)

        {
            // Intent and Status are always Order and Active whatever the entity holds. The profile
            // is the canonical URL joined to the version with a bar, as "profile|version".
            // LastUpdated is the local machine time at conversion, not a value from the entity.
            var medicationRequest = new MedicationRequest()

            {
                Id = galsavanMedicationRequest.Identifier,

                Meta = new Meta()

                {
                    Profile = new List<string>() { $"{GalsavanMedicationRequest.Profile}|{galsavanMedicationRequest.ProfileVersion}" },

                    LastUpdated = System.DateTime.Now,
                },

                Intent = MedicationRequest.MedicationRequestIntent.Order,
                Status = MedicationRequest.MedicationrequestStatus.Active,
                Medication = new ResourceReference()
                {
                    Reference = galsavanMedicationRequest.MedicationIdentifierReference
                },

                Subject = new ResourceReference()
                {
                    Reference = galsavanMedicationRequest.PatientIdentifierReference
                }
            };
            // Starts from an empty list so each Add below appends in program order; every later
            // block relies on this list existing.
            medicationRequest.Extension = new List<Extension>();
            medicationRequest.AuthoredOn = galsavanMedicationRequest.AuthoredOn;
            // The nullable booleans here and below are emitted only when they have a value, so
            // null means "no extension" rather than false.
            if (galsavanMedicationRequest.IsEmergencyServicesFee != null)

            {
                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlEmergencyServicesFee,
                    Value = new FhirBoolean(galsavanMedicationRequest.IsEmergencyServicesFee)
                });
            }
            if (galsavanMedicationRequest.IsBVG != null)

            {
                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlBVG,
                    Value = new FhirBoolean(galsavanMedicationRequest.IsBVG)
                });
            }

            if (galsavanMedicationRequest.ConsultationHoursRequired != null)

            {
                medicationRequest.Extension.Add(new Extension()

                {
                    Url = Entities.Base.VosEntity.ExtensionUrlAdditionalInformationConsultationHoursRequired,
                    Value = new FhirBoolean(galsavanMedicationRequest.ConsultationHoursRequired)
                });
            }
            // When Kennzeichen is true the Mehrfachverordnung extension carries four nested parts;
            // when false it carries only the false flag. Either way exactly one Mehrfachverordnung
            // extension is added.
            if (galsavanMedicationRequest.Kennzeichen)

            {
                var extensionKennzeichen = new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionKennzeichenUrl,
                    Value = new FhirBoolean(true)
                };

                // decimal.Parse uses the current culture and throws FormatException on text that
                // is not a number. For example, Numerator "1" and Denominator "4" give a Ratio of
                // 1/4.
                var extensionNummerierung = new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionNummerierungUrl,
                    Value = new Ratio()

                    {
                        Numerator = new Quantity

                        {
                            Value = decimal.Parse(galsavanMedicationRequest.Nummerierung.Numerator.Value)
                        },

                        Denominator = new Quantity

                        {
                            Value = decimal.Parse(galsavanMedicationRequest.Nummerierung.Denominator.Value)
                        }
                    }
                };

                // ZeitraumStart is required here, since .Value throws if it is null. ZeitraumEnd
                // is optional and leaves End null when absent. Both are written as year-month-day
                // with no time part.
                var extensionZeitraum = new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionZeitraumUrl,
                    Value = new Period()

                    {
                        Start = galsavanMedicationRequest.ZeitraumStart.Value.ToString("yyyy-MM-dd"),
                        End = galsavanMedicationRequest.ZeitraumEnd?.ToString("yyyy-MM-dd")
                    }
                };

                // The identifier value is the static ExtensionIdValue prefix with the entity's Id
                // appended directly, with no separator.
                var extensionId = new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionIdUrl,

                    Value = new Identifier()

                    {
                        System = GalsavanMedicationRequest.ExtensionIdSystem,
                        Value = $@"{GalsavanMedicationRequest.ExtensionIdValue}{galsavanMedicationRequest.Id}"
                    }
                };

                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionMehrfachverordnungUrl,

                    Extension =
                    [extensionKennzeichen, extensionNummerierung, extensionZeitraum, extensionId]
                });
            }
            else

            {
                // The false branch still writes the flag explicitly, so consumers always find a
                // Kennzeichen value inside Mehrfachverordnung.
                var extensionKennzeichen = new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionKennzeichenUrl,
                    Value = new FhirBoolean(false)
                };

                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionMehrfachverordnungUrl,
                    Extension = [extensionKennzeichen]
                });
            }
            // The accident group is created when any one of three sources is present: an
            // accident-flag coding, a non-empty place, or a date. Only the parts actually present
            // are nested, in the order flag, place, date.
            if (galsavanMedicationRequest.Codings.Any(item => item.ExtensionUrl == GalsavanEntity.ExtensionUrlAccidentFlag)

                || !galsavanMedicationRequest.AccidentPlace.IsNullOrEmpty() || galsavanMedicationRequest.AccidentDate != null)

            {
                var extensionAccident = new Extension()

                {
                    Url = GalsavanEntity.ExtensionUrlAccident,
                    Extension = []
                };

                // Only the first coding with the accident-flag URL is used. The Codings loop below
                // skips that URL, so accident-flag codings never appear as top-level extensions.
                var accidentFlag = galsavanMedicationRequest.Codings.FirstOrDefault(item => item.ExtensionUrl == GalsavanEntity.ExtensionUrlAccidentFlag);

                if (accidentFlag != null)

                {
                    var extensionAccidentFlag = new Extension()

                    {
                        Url = GalsavanEntity.ExtensionUrlAccidentFlag,

                        Value = new Coding()

                        {
                            System = accidentFlag.System,
                            Code = accidentFlag.Code,
                            Display = accidentFlag.Display,

                            Version = accidentFlag.Version
                        }
                    };

                    extensionAccident.Extension.Add(extensionAccidentFlag);
                }

                if (!galsavanMedicationRequest.AccidentPlace.IsNullOrEmpty())

                {
                    var extensionAccidentPlace = new Extension()

                    {
                        Url = GalsavanEntity.ExtensionUrlAccidentPlace,
                        Value = new FhirString(galsavanMedicationRequest.AccidentPlace)
                    };

                    extensionAccident.Extension.Add(extensionAccidentPlace);
                }

                if (galsavanMedicationRequest.AccidentDate != null)

                {
                    var extensionAccidentDate = new Extension()

                    {
                        Url = GalsavanEntity.ExtensionUrlAccidentDate,
                        Value = new FhirDateTime(galsavanMedicationRequest.AccidentDate.Value)
                    };

                    extensionAccident.Extension.Add(extensionAccidentDate);
                }

                medicationRequest.Extension.Add(extensionAccident);
            }
            // The four prescription-mark booleans are emitted together or not at all. If any one
            // of them is null, none is written, even when the other three have values.
            if (galsavanMedicationRequest.IsSafetyRegulations != null)

            {
                if (galsavanMedicationRequest.IsInformationsmaterial != null)

                {
                    if (galsavanMedicationRequest.IsInLabel != null)

                    {
                        if (galsavanMedicationRequest.IsOffLabel != null)

                        {
                            medicationRequest.Extension.Add(new Extension()

                            {
                                Url = GalsavanMedicationRequest.ExtensionUrlTPrescriptionMarks,

                                Extension = new List<Extension>()

                                {
                                    new()

                                    {
                                        Url = GalsavanMedicationRequest.ExtensionUrlTPrescriptionMarksSafetyRegulations,
                                        Value = new FhirBoolean(galsavanMedicationRequest.IsSafetyRegulations)
                                    },

                                    new()

                                    {
                                        Url = GalsavanMedicationRequest.ExtensionUrlTPrescriptionMarksInformationsmaterial,
                                        Value = new FhirBoolean(galsavanMedicationRequest.IsInformationsmaterial)
                                    },

                                    new()

                                    {
                                        Url = GalsavanMedicationRequest.ExtensionUrlTPrescriptionMarksInLabel,
                                        Value = new FhirBoolean(galsavanMedicationRequest.IsInLabel)
                                    },

                                    new()

                                    {
                                        Url = GalsavanMedicationRequest.ExtensionUrlTPrescriptionMarksOffLabel,
                                        Value = new FhirBoolean(galsavanMedicationRequest.IsOffLabel)
                                    }
                                }
                            });
                        }
                    }
                }
            }
            // Only non-Normal types produce this extension. The code string comes from
            // GetDescription2 on the enum value.
            if (galsavanMedicationRequest.Type != GalsavanPrescriptionType.Normal)

            {
                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlPrescriptionType,

                    Value = new CodeableConcept()

                    {
                        Coding = new List<Coding>()
                        {
                            new()
                            {
                                System = GalsavanMedicationRequest.SystemUrlPrescriptionType,
                                Code = galsavanMedicationRequest.Type.GetDescription2()
                            }
                        }
                    }
                });
            }
            // The code is the enum's integer value, zero-padded to two digits. For example, a
            // value of 3 gives "03", and 12 stays "12".
            if (galsavanMedicationRequest.FlagState != GalsavanFlagState.None)

            {
                medicationRequest.Extension.Add(new Extension()

                {
                    Url = GalsavanEntity.ExtensionUrlFlagState,

                    Value = new Coding()

                    {
                        System = GalsavanEntity.SystemUrlFlagState,
                        Code = $@"{(int)galsavanMedicationRequest.FlagState:D2}"
                    }
                });
            }
            // Each coding becomes one top-level extension under its own URL, so duplicate URLs
            // give duplicate extensions. Prescription-type codings are wrapped in a
            // CodeableConcept; accident-flag codings are skipped because the accident block
            // already handled them; all others become a bare Coding.
            foreach (var item in galsavanMedicationRequest.Codings)

            {
                // This runs independently of the Type check above, so a coding with the
                // prescription-type URL is added even when that block also added one.
                if (item.ExtensionUrl == GalsavanMedicationRequest.ExtensionUrlPrescriptionType)

                {
                    medicationRequest.Extension.Add(new Extension()

                    {
                        Url = item.ExtensionUrl,

                        Value = new CodeableConcept

                        {
                            Coding = new List<Coding>()
                            {
                                new()

                                {
                                    Code = item.Code,
                                    Display = item.Display,

                                    System = item.System,
                                    Version = item.Version
                                }
                            }
                        }
                    });
                }
                else if (item.ExtensionUrl != GalsavanEntity.ExtensionUrlAccidentFlag)

                {
                    medicationRequest.Extension.Add(new Extension()

                    {
                        Url = item.ExtensionUrl,
                        Value = new Coding()

                        {
                            Code = item.Code,
                            Display = item.Display,
                            System = item.System,
                            Version = item.Version
                        }
                    });
                }
            }
            // The presence test is on RequesterIdentifier, but the reference is built from
            // RequesterIdentifierReference.
            if (!galsavanMedicationRequest.RequesterIdentifier.IsNullOrEmpty())

            {
                medicationRequest.Requester = new ResourceReference(galsavanMedicationRequest.RequesterIdentifierReference);
            }

            // GroupIdentifier and Insurance are always set, even when RecipeGrouping or the
            // insurance reference is null.
            medicationRequest.GroupIdentifier = new Identifier()
            {
                Value = galsavanMedicationRequest.RecipeGrouping
            };

            medicationRequest.Insurance = new List<ResourceReference>()
            {
                new(galsavanMedicationRequest.InsuranceIdentifierReference)
            };
            if (!galsavanMedicationRequest.Note.IsNullOrEmpty())

            {
                medicationRequest.Note = new List<Annotation>()
                {
                    new()
                    {
                        // The Markdown wrapper is cast straight back to string, so the annotation
                        // text is the note unchanged.
                        Text = (string)new Markdown(galsavanMedicationRequest.Note)
                    }
                };
            }
            // Dosage is keyed on DosageFlag alone. If the flag is null, any DosageInstructions
            // text is dropped; if the flag is set, the text is added only when it is non-empty.
            if (galsavanMedicationRequest.DosageFlag != null)

            {
                var dosageInstruction = new Dosage()

                {
                    Extension = new()

                    {
                        new Extension()

                        {
                            Url = GalsavanMedicationRequest.ExtensionUrlDosageFlag,
                            Value = new FhirBoolean(galsavanMedicationRequest.DosageFlag)
                        }
                    }
                };

                if (!galsavanMedicationRequest.DosageInstructions.IsNullOrEmpty())

                {
                    dosageInstruction.Text = galsavanMedicationRequest.DosageInstructions;
                }

                medicationRequest.DosageInstruction = new List<Dosage>()
                {
                    dosageInstruction
                };
            }
            // Unlike the Nummerierung parsing, TryParse does not throw. For example, "2" gives 2
            // and "abc" or null leaves Value null, while Code, System and Unit are still copied.
            if (galsavanMedicationRequest.DispenseRequest != null)

            {
                medicationRequest.DispenseRequest = new MedicationRequest.DispenseRequestComponent()

                {
                    Quantity = new Quantity()

                    {
                        Code = galsavanMedicationRequest.DispenseRequest.Code,
                        System = galsavanMedicationRequest.DispenseRequest.System,
                        Unit = galsavanMedicationRequest.DispenseRequest.Unit,

                        Value = decimal.TryParse(galsavanMedicationRequest.DispenseRequest.Value, out decimal value)

                            ? value

                            : null
                    }
                };
            }
            // Substitution is present only when SubstitutionAllowed has a value.
            if (galsavanMedicationRequest.SubstitutionAllowed != null)

            {
                medicationRequest.Substitution = new MedicationRequest.SubstitutionComponent()

                {
                    Allowed = new FhirBoolean(galsavanMedicationRequest.SubstitutionAllowed)
                };
            }
            // The co-payment checks run in order of precedence. ArtificialInsemination true gives
            // "2" regardless of FreeOfCharge. Otherwise FreeOfCharge true gives "1" and false
            // gives "0". With FreeOfCharge null and ArtificialInsemination not true, no co-payment
            // extension is written.
            if (galsavanMedicationRequest.ArtificialInsemination == true)

            {
                medicationRequest.Extension.Add(new()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlStatusCoPayment,

                    Value = new Coding()

                    {
                        System = GalsavanMedicationRequest.SystemUrlStatusCoPayment,
                        Code = "2"

                    }
                });
            }
            else if (galsavanMedicationRequest.FreeOfCharge == true)

            {
                medicationRequest.Extension.Add(new()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlStatusCoPayment,

                    Value = new Coding()

                    {
                        System = GalsavanMedicationRequest.SystemUrlStatusCoPayment,
                        Code = "1"

                    }
                });
            }
            else if (galsavanMedicationRequest.FreeOfCharge == false)

            {
                medicationRequest.Extension.Add(new()

                {
                    Url = GalsavanMedicationRequest.ExtensionUrlStatusCoPayment,

                    Value = new Coding()

                    {
                        System = GalsavanMedicationRequest.SystemUrlStatusCoPayment,
                        Code = "0"

                    }
                });
            }
            // The returned resource is newly built on every call and shares no objects with any
            // other returned resource.
            return medicationRequest;
        }
    }
}
