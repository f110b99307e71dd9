/*
 * Converts between an internal medication model and HL7 FHIR STU3 resources. FhirMedication builds
 * a Medication resource in stages: base fields first, then either a PZN branch or an HMV branch
 * that decides Code and Package, then form, ingredients and norm sizes, and finally the millesimal
 * pricing step. VosMedication reads such a resource back. It finds PZN, ATC, dosage form, AVP and
 * package content by position (the first coding, extension or content entry), so the order in
 * which FhirMedication adds these entries matters for a round trip. FhirMedicationStatement builds
 * a MedicationStatement and adds one Dosage per time of day through AddDosage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.Stu3;

namespace ValbeRia.Fhir
{
    public partial class FhirStu3EntityConverter
    {
        /// <summary>
        /// Builds a FHIR Medication from the internal model. Code.Text starts as
        /// RegulationDescription and is overwritten when a PZN or an HMV classification code is
        /// present. If neither is present, Code has text but no coding, and Package is created only
        /// when norm sizes exist.
        /// </summary>
        public Hl7.Fhir.Model.Medication FhirMedication(GalsavanMedication galsavanMedication)
        {
            // The profile is written as "profile|version". Manufacturer is carried only as display
            // text, not as a real resource reference.
            var fhirMedication = new Hl7.Fhir.Model.Medication
            {
                Id = galsavanMedication.Identifier,
                Meta = new Hl7.Fhir.Model.Meta
                {
                    Profile = new List<string>() { $"{Entities.Stu3.VosMedication.Profile}|{galsavanMedication.ProfileVersion}" }
                },
                Code = new Hl7.Fhir.Model.CodeableConcept
                {
                    Text = galsavanMedication.RegulationDescription
                },
                Manufacturer = new Hl7.Fhir.Model.ResourceReference
                {
                    Display = galsavanMedication.Manufacturer
                }
            };

            // PZN takes precedence: when it is set, all HMV fields are ignored, even if an HMV
            // classification code is also filled.
            if (!galsavanMedication.Pzn.IsNullOrEmpty())
            {
                fhirMedication.Code.Text = galsavanMedication.TradeName;

                // The PZN coding must be the first entry in Code.Coding, because VosMedication
                // detects a PZN medication only by checking the system of Coding[0].
                fhirMedication.Code.Coding.Add(new Hl7.Fhir.Model.Coding
                {
                    Display = galsavanMedication.TradeName,
                    System = Entities.Stu3.Base.VosEntity.SystemUrlPzn,
                    Code = galsavanMedication.Pzn
                });

                fhirMedication.IsOverTheCounter = galsavanMedication.IsOverTheCounter;

                // The AVP price extension is the first and only extension here, and VosMedication
                // reads AVP only from Extension[0]. Adding another extension before it would stop
                // the price being read back.
                fhirMedication.Package = new Hl7.Fhir.Model.Medication.PackageComponent
                {
                    Extension = new List<Hl7.Fhir.Model.Extension>()
                    {
                        new Hl7.Fhir.Model.Extension
                        {
                            // VosMedication accepts the Money value only if Code, Unit and System
                            // all match these same constants, so all three must stay in step with
                            // the reading side.
                            Url = GalsavanEntity.ExtensionUrlAvp,
                            Value = new Hl7.Fhir.Model.Money
                            {
                                Code = GalsavanEntity.CodePackageExtensionAvp,
                                Unit = GalsavanEntity.CodePackageExtensionAvp,
                                System = GalsavanEntity.SystemUriPackage_ExtensionAvp,
                                Value = galsavanMedication.Avp
                            }
                        }
                    },
                    Content = new List<Hl7.Fhir.Model.Medication.ContentComponent>
                    {
                        new Hl7.Fhir.Model.Medication.ContentComponent
                        {
                            // The content item carries only the fixed text "Item"; the package
                            // size lives entirely in Amount.
                            Item = new Hl7.Fhir.Model.CodeableConcept { Text = "Item"},
                            Amount = new Hl7.Fhir.Model.SimpleQuantity
                            {
                                Code = galsavanMedication.PackageSizeCode,
                                Value = galsavanMedication.PackageSizeValue,
                                Unit = galsavanMedication.PackageSizeUnit
                            }
                        }
                    }
                };
            }
            else if (galsavanMedication.Pzn.IsNullOrEmpty() && !galsavanMedication.HmvClassificationCode.IsNullOrEmpty())
            {
                // HMV branch: the product name replaces RegulationDescription as the code text.
                // The classification coding goes in first, followed by the optional product
                // coding.
                fhirMedication.Code.Text = galsavanMedication.HmvProductName;

                fhirMedication.Code.Coding.Add(new Hl7.Fhir.Model.Coding
                {
                    System = GalsavanEntity.SystemUrlHmvClassificationCode,
                    Code = galsavanMedication.HmvClassificationCode
                });

                // The product code is a nullable number that is written as its string form. When
                // reading, it is parsed back with ToInt32OrNull.
                if (galsavanMedication.HmvProductCode != null)
                {
                    fhirMedication.Code.Coding.Add(new Hl7.Fhir.Model.Coding
                    {
                        System = GalsavanEntity.SystemUrlHmvProductCode,
                        Code = galsavanMedication.HmvProductCode.Value.ToString()
                    });
                }

                // Package and its extension list are created on demand, so the three HMV
                // extensions below always have a list to go into.
                if (fhirMedication.Package == null)
                {
                    fhirMedication.Package = new Hl7.Fhir.Model.Medication.PackageComponent();
                }

                if (fhirMedication.Package.Extension == null)
                {
                    fhirMedication.Package.Extension = new List<Hl7.Fhir.Model.Extension>();
                }

                // Condition, justification and period are added as string extensions.
                // VosMedication matches them by URL, not by position, so their order here does not
                // matter for reading them back.
                fhirMedication.Package.Extension.Add(new Hl7.Fhir.Model.Extension
                {
                    Url = GalsavanEntity.ExtensionUrlHmvCondition,
                    Value = new Hl7.Fhir.Model.FhirString(galsavanMedication.HmvCondition)
                });

                fhirMedication.Package.Extension.Add(new Hl7.Fhir.Model.Extension
                {
                    Url = GalsavanEntity.ExtensionUrlHmvJustification,
                    Value = new Hl7.Fhir.Model.FhirString(galsavanMedication.HmvJustification)
                });

                fhirMedication.Package.Extension.Add(new Hl7.Fhir.Model.Extension
                {
                    Url = GalsavanEntity.ExtensionUrlHmvPeriod,
                    Value = new Hl7.Fhir.Model.FhirString(galsavanMedication.HmvPeriod)
                });
            }

            // Form stays null unless there is dosage-form text or a BMP dosage form. This keeps an
            // empty CodeableConcept out of the resource.
            Hl7.Fhir.Model.CodeableConcept fhirMedicationForm = null;

            if (!galsavanMedication.DosageFormText.IsNullOrEmpty())
            {
                fhirMedicationForm = new Hl7.Fhir.Model.CodeableConcept
                {
                    Text = galsavanMedication.DosageFormText
                };
            }

            // The enum member name becomes the code, and VosMedication turns it back with
            // Enum.Parse on Form.Coding[0]. Renaming an enum member therefore breaks reading of
            // resources that were already written. When the text is empty, Form holds only this
            // coding.
            if (galsavanMedication.BMPDosageForm != GalsavanMedicationDosageForm.None)
            {
                if (fhirMedicationForm == null) fhirMedicationForm = new Hl7.Fhir.Model.CodeableConcept();

                fhirMedicationForm.Coding.Add(new Hl7.Fhir.Model.Coding
                {
                    System = Entities.Stu3.VosMedication.SystemUrlDosageFormBmp,
                    Code = galsavanMedication.BMPDosageForm.ToString()
                });
            }

            if (fhirMedicationForm != null)
            {
                fhirMedication.Form = fhirMedicationForm;
            }

            // Each ingredient gets exactly one ATC coding. Its strength is a Ratio: potency is the
            // numerator and drug release rate is the denominator, both using the quantity system
            // URL that the reader requires on both sides.
            foreach (GalsavanMedicationIngredient galsavanMedicationIngredient in galsavanMedication.MedicationIngredients)
            {
                fhirMedication.Ingredient.Add(new Hl7.Fhir.Model.Medication.IngredientComponent
                {
                    Item = new Hl7.Fhir.Model.CodeableConcept
                    {
                        Text = galsavanMedicationIngredient.Name,
                        Coding = new List<Hl7.Fhir.Model.Coding>
                        {
                            new Hl7.Fhir.Model.Coding
                            {
                                System = Entities.Stu3.VosMedication.SystemUrlIngredientAtc,
                                Code = galsavanMedicationIngredient.AtcCode
                            }
                        }
                    },
                    Amount = new Hl7.Fhir.Model.Ratio
                    {
                        Numerator = new Hl7.Fhir.Model.Quantity
                        {
                            Code = galsavanMedicationIngredient.PotencyCode,
                            System = GalsavanEntity.SystemUrlQuantity,
                            Unit = galsavanMedicationIngredient.PotencyUnit,
                            Value = galsavanMedicationIngredient.PotencyValue
                        },
                        Denominator = new Hl7.Fhir.Model.Quantity
                        {
                            Code = galsavanMedicationIngredient.DrugReleaseRateCode,
                            System = GalsavanEntity.SystemUrlQuantity,
                            Unit = galsavanMedicationIngredient.DrugReleaseRateUnit,
                            Value = galsavanMedicationIngredient.DrugReleaseRateValue
                        }
                    },
                    IsActive = galsavanMedicationIngredient.IsActive
                });
            }

            // Norm sizes go into Package.Container as codings named after the enum members.
            // Package is created here if neither the PZN nor the HMV branch created one. With no
            // norm sizes, no container is added.
            foreach (GalsavanMedicationNormSize galsavanMedicationNormSize in galsavanMedication.NormSizes)
            {
                if (fhirMedication.Package == null)
                {
                    fhirMedication.Package = new Hl7.Fhir.Model.Medication.PackageComponent();
                }

                if (fhirMedication.Package.Container == null)
                {
                    fhirMedication.Package.Container = new Hl7.Fhir.Model.CodeableConcept();
                    // The coding list is set explicitly, so the Add below works whether or not the
                    // new CodeableConcept already has a list.
                    fhirMedication.Package.Container.Coding = new List<Hl7.Fhir.Model.Coding>();
                }

                fhirMedication.Package.Container.Coding.Add(new Hl7.Fhir.Model.Coding
                {
                    System = Entities.Stu3.VosMedication.SystemUrlPackageContainerNormSize,
                    Code = galsavanMedicationNormSize.ToString()
                });
            }

            // Runs last, after every other part of the resource has been filled in.
            SetExtensionMillesimalPricing(fhirMedication, ref galsavanMedication);

            return fhirMedication;
        }

        /// <summary>
        /// Builds the internal model from a FHIR Medication and marks it as loaded. Any exception
        /// thrown along the way is wrapped with the resource Id in the message. This covers a
        /// missing Id-carrying resource and Enum.Parse failing on an unknown norm size or dosage
        /// form code.
        /// </summary>
        public VosMedication VosMedication(Hl7.Fhir.Model.Medication fhirMedication)
        {
            try
            {
                var galsavanMedication = new GalsavanMedication
                {
                    Identifier = fhirMedication.Id,
                    IsLoaded = true
                };

                // A PZN medication is recognised only when the first coding uses the PZN system. A
                // PZN coding at any later position falls through to the HMV scan.
                if (fhirMedication.Code != null && fhirMedication.Code.Coding != null
                    && fhirMedication.Code.Coding.Any()
                    && fhirMedication.Code.Coding[0].System == Entities.Stu3.Base.VosEntity.SystemUrlPzn)
                {
                    if (!fhirMedication.Code.Text.IsNullOrEmpty())
                    {
                        // Code.Text is preferred for the trade name. Display is used only when it
                        // is non-empty and differs from the code itself, so a display that just
                        // repeats the PZN does not become the trade name.
                        galsavanMedication.TradeName = fhirMedication.Code.Text;
                    }
                    else if (!fhirMedication.Code.Coding[0].Display.IsNullOrEmpty() && fhirMedication.Code.Coding[0].Display != fhirMedication.Code.Coding[0].Code)
                    {
                        galsavanMedication.TradeName = fhirMedication.Code.Coding[0].Display;
                    }

                    galsavanMedication.Pzn = fhirMedication.Code.Coding[0].Code;
                }
                else if (fhirMedication.Code != null && fhirMedication.Code.Coding != null)
                {
                    // Scans every coding for the two HMV systems. If a system appears twice, the
                    // last one wins. HmvProductName takes Code.Text even when no HMV coding is
                    // found.
                    foreach (var cod in fhirMedication.Code.Coding)
                    {
                        if (cod.System == GalsavanEntity.SystemUrlHmvClassificationCode)
                        {
                            galsavanMedication.HmvClassificationCode = cod.Code;
                        }
                        else if (cod.System == GalsavanEntity.SystemUrlHmvProductCode)
                        {
                            galsavanMedication.HmvProductCode = cod.Code.ToInt32OrNull();
                        }
                    }

                    galsavanMedication.HmvProductName = fhirMedication.Code.Text;
                }

                // RegulationDescription takes Code.Text whenever there is no HMV classification,
                // and that includes PZN medications. Example: a resource written with PZN has Text
                // = trade name, so after reading both TradeName and RegulationDescription hold the
                // trade name.
                if (fhirMedication.Code != null && galsavanMedication.HmvClassificationCode.IsNullOrEmpty())
                {
                    galsavanMedication.RegulationDescription = fhirMedication.Code.Text;
                }

                #region Inhaltsstoffe

                if (fhirMedication.Ingredient != null)
                {
                    foreach (Hl7.Fhir.Model.Medication.IngredientComponent fhirMedicationIngredient in fhirMedication.Ingredient)
                    {
                        var galsavanMedicationIngredient = new GalsavanMedicationIngredient();

                        if (fhirMedicationIngredient.Item != null)
                        {
                            // An STU3 ingredient item may be a CodeableConcept or a reference.
                            // Only the CodeableConcept form is read; for a reference, Name and
                            // AtcCode stay empty.
                            if (fhirMedicationIngredient.Item is Hl7.Fhir.Model.CodeableConcept cableconcept)
                            {
                                galsavanMedicationIngredient.Name = cableconcept.Text;

                                if (cableconcept.Coding != null && cableconcept.Coding.Any()
                                    && cableconcept.Coding[0].System == Entities.Stu3.VosMedication.SystemUrlIngredientAtc)
                                {
                                    galsavanMedicationIngredient.AtcCode = cableconcept.Coding[0].Code;
                                }
                            }
                        }

                        // All six strength values are copied only when both numerator and
                        // denominator use the quantity system URL. If either side differs, all of
                        // them keep their defaults.
                        if (fhirMedicationIngredient.Amount?.Numerator?.System == GalsavanEntity.SystemUrlQuantity)
                        {
                            if (fhirMedicationIngredient.Amount?.Denominator?.System == GalsavanEntity.SystemUrlQuantity)
                            {
                                galsavanMedicationIngredient.PotencyCode = fhirMedicationIngredient.Amount.Numerator.Code;
                                galsavanMedicationIngredient.PotencyUnit = fhirMedicationIngredient.Amount.Numerator.Unit;
                                galsavanMedicationIngredient.PotencyValue = fhirMedicationIngredient.Amount.Numerator.Value;
                                galsavanMedicationIngredient.DrugReleaseRateCode = fhirMedicationIngredient.Amount.Denominator.Code;
                                galsavanMedicationIngredient.DrugReleaseRateUnit = fhirMedicationIngredient.Amount.Denominator.Unit;
                                galsavanMedicationIngredient.DrugReleaseRateValue = fhirMedicationIngredient.Amount.Denominator.Value;
                            }
                        }

                        // A missing IsActive becomes false.
                        galsavanMedicationIngredient.IsActive = fhirMedicationIngredient.IsActive.GetValueOrDefault();

                        galsavanMedication.MedicationIngredients.Add(galsavanMedicationIngredient);
                    }
                }

                #endregion Inhaltsstoffe

                if (fhirMedication.Package != null)
                {
                    // AVP is read only from the first package extension. For a resource written by
                    // the HMV branch, that extension is a string, so the Money check fails and no
                    // AVP is set.
                    if (fhirMedication.Package.Extension != null && fhirMedication.Package.Extension.Any()
                        && fhirMedication.Package.Extension[0].Value != null)
                    {
                        if (fhirMedication.Package.Extension[0].Value is Hl7.Fhir.Model.Money money)
                        {
                            if (money.Code == GalsavanEntity.CodePackageExtensionAvp
                                && money.Unit == GalsavanEntity.CodePackageExtensionAvp
                                && money.System == GalsavanEntity.SystemUriPackage_ExtensionAvp)
                            {
                                galsavanMedication.Avp = money.Value;
                            }
                        }
                    }

                    // Only the first content entry supplies the package size; any further entries
                    // are ignored.
                    if (fhirMedication.Package.Content != null && fhirMedication.Package.Content.Any()
                        && fhirMedication.Package.Content[0].Amount != null)
                    {
                        galsavanMedication.PackageSizeCode = fhirMedication.Package.Content[0].Amount.Code;
                        galsavanMedication.PackageSizeUnit = fhirMedication.Package.Content[0].Amount.Unit;
                        galsavanMedication.PackageSizeValue = fhirMedication.Package.Content[0].Amount.Value;
                    }

                    if (fhirMedication.Package.Container != null && fhirMedication.Package.Container.Coding != null)
                    {
                        foreach (var coding in fhirMedication.Package.Container.Coding)
                        {
                            // Each container code must be the name or numeric value of a norm size
                            // member. Anything else throws and is wrapped by the catch below.
                            galsavanMedication.NormSizes.Add((GalsavanMedicationNormSize)Enum.Parse(typeof(GalsavanMedicationNormSize), coding.Code));
                        }
                    }

                    // The HMV extensions are read only when no PZN was found. Extensions whose
                    // value is not a FhirString are skipped.
                    if (galsavanMedication.Pzn.IsNullOrEmpty())
                    {
                        if (fhirMedication.Package?.Extension != null)
                        {
                            foreach (var extension in fhirMedication.Package.Extension)
                            {
                                if (extension.Url == GalsavanEntity.ExtensionUrlHmvCondition)
                                {
                                    if (extension.Value is Hl7.Fhir.Model.FhirString str)
                                    {
                                        galsavanMedication.HmvCondition = str.ToString();
                                        continue;
                                    }
                                }
                                else if (extension.Url == GalsavanEntity.ExtensionUrlHmvJustification)
                                {
                                    if (extension.Value is Hl7.Fhir.Model.FhirString str)
                                    {
                                        galsavanMedication.HmvJustification = str.ToString();
                                        continue;
                                    }
                                }
                                else if (extension.Url == GalsavanEntity.ExtensionUrlHmvPeriod)
                                {
                                    if (extension.Value is Hl7.Fhir.Model.FhirString str)
                                    {
                                        // A period is kept only if it is one of the fixed labels
                                        // accepted by IsValidValue. Otherwise HmvPeriod stays
                                        // unset, although the extension itself is consumed.
                                        if (IsValidValue(str))
                                        {
                                            galsavanMedication.HmvPeriod = str.ToString();
                                        }

                                        continue;
                                    }

                                }
                            }
                        }
                    }
                }

                if (fhirMedication.Form != null)
                {
                    galsavanMedication.DosageFormText = fhirMedication.Form.Text;
                }

                // The BMP dosage form is taken only from the first form coding, and only when that
                // coding uses the BMP system.
                if (fhirMedication.Form != null && fhirMedication.Form.Coding.Any()
                    && fhirMedication.Form.Coding[0].System == Entities.Stu3.VosMedication.SystemUrlDosageFormBmp)
                {
                    galsavanMedication.BMPDosageForm = (GalsavanMedicationDosageForm)Enum.Parse(typeof(GalsavanMedicationDosageForm), fhirMedication.Form.Coding[0].Code);
                }

                if (fhirMedication.Manufacturer != null)
                {
                    galsavanMedication.Manufacturer = fhirMedication.Manufacturer.Display;
                }

                return galsavanMedication;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren fhirMedication (Id = {fhirMedication?.Id}) in galsavanMedication ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }
        /// <summary>
        /// Accepts a period text only if it exactly matches one of five labels, compared
        /// case-sensitively. Any other text, including an empty string, returns false.
        /// </summary>
        private bool IsValidValue(Hl7.Fhir.Model.FhirString period)
        {
            switch (period.ToString())
            {
                case "Kein":
                    return true;
                case "1-2 Wochen":
                    return true;
                case "1 Monat":
                    return true;
                case "3 Monate":
                    return true;
                case "6 Monate":
                    return true;
                default:
                    return false;
            }
        }

        #region MedicationStatement

        /// <summary>
        /// Builds a MedicationStatement with a fixed status of Active and Taken set to Na.
        /// Medication and subject are carried as plain reference strings. Start and end dates use
        /// the "K" format specifier, which writes a UTC offset or Z; a missing date leaves that end
        /// of the period null.
        /// </summary>
        public Hl7.Fhir.Model.MedicationStatement FhirMedicationStatement(GalsavanMedicationStatement galsavanMedicationStatement)
        {
            Hl7.Fhir.Model.MedicationStatement fhirMedicationStatement = new Hl7.Fhir.Model.MedicationStatement
            {
                Id = galsavanMedicationStatement.Identifier,
                Meta = new Hl7.Fhir.Model.Meta
                {
                    Profile = new List<string>() { $"{Entities.Stu3.VosMedicationStatement.Profile}|{galsavanMedicationStatement.ProfileVersion}" }
                },
                Status = Hl7.Fhir.Model.MedicationStatement.MedicationStatementStatus.Active,
                Taken = Hl7.Fhir.Model.MedicationStatement.MedicationStatementTaken.Na,
                Medication = new Hl7.Fhir.Model.ResourceReference()
                {
                    Reference = galsavanMedicationStatement.MedicamentIdentifierReference
                },
                Subject = new Hl7.Fhir.Model.ResourceReference()
                {
                    Reference = galsavanMedicationStatement.PatientIdentifierReference
                },
                Effective = new Hl7.Fhir.Model.Period()
                {
                    Start = galsavanMedicationStatement.EffectivePeriodStart?.ToString("yyyy-MM-ddTHH:mm:ssK"),
                    End = galsavanMedicationStatement.EffectivePeriodEnd?.ToString("yyyy-MM-ddTHH:mm:ssK"),
                },
                Extension = new List<Hl7.Fhir.Model.Extension>
                {
                    new Hl7.Fhir.Model.Extension
                    {
                        // The plan flag is always written as a boolean extension, even when it is
                        // false.
                        Url = Entities.Stu3.Base.VosEntity.ExtensionUrlMpFlag,
                        Value = new Hl7.Fhir.Model.FhirBoolean(galsavanMedicationStatement.MedicalPlanFlag)
                    }
                }
            };

            // The free-text dosage, when present, comes before the timed dosages.
            if (!galsavanMedicationStatement.DoseFreetext.IsNullOrEmpty())
            {
                fhirMedicationStatement.Dosage.Add(new Hl7.Fhir.Model.Dosage
                {
                    Text = galsavanMedicationStatement.DoseFreetext
                });
            }

            // Adds up to four timed dosages in a fixed order: morning, noon, evening, night. Each
            // is added only when its value and unit are both set.
            AddDosage(fhirMedicationStatement.Dosage, galsavanMedicationStatement.DoseMorgensValue, galsavanMedicationStatement.DoseMorgensCode, GalsavanMedicationStatementTimingCode.CM);
            AddDosage(fhirMedicationStatement.Dosage, galsavanMedicationStatement.DoseNoonValue, galsavanMedicationStatement.DoseNoonCode, GalsavanMedicationStatementTimingCode.CD);
            AddDosage(fhirMedicationStatement.Dosage, galsavanMedicationStatement.DoseEveningsValue, galsavanMedicationStatement.DoseEveningsCode, GalsavanMedicationStatementTimingCode.CV);
            AddDosage(fhirMedicationStatement.Dosage, galsavanMedicationStatement.DoseNightValue, galsavanMedicationStatement.DoseNightCode, GalsavanMedicationStatementTimingCode.HS);

            return fhirMedicationStatement;
        }

        /// <summary>
        /// Appends one dosage with a timing event code and a dose quantity. Nothing is added when
        /// the value is null or the unit is None. A value of zero is still added.
        /// </summary>
        private void AddDosage(List<Hl7.Fhir.Model.Dosage> dosageList, decimal? doseValue, GalsavanMedicationStatementDosisUnit doseCode, GalsavanMedicationStatementTimingCode timingCode)
        {
            if (doseValue == null || doseCode == GalsavanMedicationStatementDosisUnit.None) return;

            // The unit code is the enum member name with every occurrence of "Code" removed. For
            // example, a member named "RouteCode" becomes "Route", which the next line turns into
            // "#".
            var code = doseCode.ToString().Replace("Code", "");

            if (code == "Route") code = "#";

            dosageList.Add(new Hl7.Fhir.Model.Dosage
            {
                Timing = new Hl7.Fhir.Model.Timing
                {
                    Code = new Hl7.Fhir.Model.CodeableConcept
                    {
                        Coding = new List<Hl7.Fhir.Model.Coding>
                        {
                            new Hl7.Fhir.Model.Coding
                            {
                                // The timing enum member name is written directly as the event
                                // code.
                                System = Entities.Stu3.VosMedicationStatement.SystemUrlDosageTimingEvent,
                                Code = timingCode.ToString()
                            }
                        }
                    }
                },
                Dose = new Hl7.Fhir.Model.Quantity
                {
                    Code = code,
                    System = GalsavanEntity.SystemUrlQuantity,
                    Unit = doseCode.GetDescription(),
                    Value = doseValue
                }
            });
        }
        #endregion MedicationStatement
    }
}
