/*
 * Builds the DiGA part of a FHIR R4 medication from parserObjects.vosMedicationDiga and adds small
 * ratio and quantity helpers. Each Add method appends one child extension to
 * parserObjects.digaExtension, which they all share through the ref parameter. Because each call
 * appends, the order in which callers invoke them sets the order of the children. Most of them
 * skip empty data, but AddOptionalRequiredNecessity always appends. The quantity converters parse
 * value text with the invariant culture and fall back to 0.
 */
using Hl7.Fhir.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;
using static ValbeRia.Fhir.Entities.Base.VosOrganization;
using Identifier = Hl7.Fhir.Model.Identifier;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        // DiGa Converters 

        private static void AddAgeGroups(ref ae parserObjects)
        {
            // An empty list adds no parent extension, so no container without values is written.
            // Any throws if AgeGroups is null, so the list must exist.
            if (parserObjects.vosMedicationDiga.AgeGroups.Any())
            {
                var ageGroupsExtension = new Extension { Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAAgeGroups };

                // Each age group becomes its own nested child holding only free text, with no
                // coding. Duplicates are kept, so two equal entries give two children.
                foreach (var ageGroup in parserObjects.vosMedicationDiga.AgeGroups)
                {
                    var valueExtension = new Extension
                    {
                        Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAAgeGroupsValue,
                        Value = new CodeableConcept { Text = ageGroup }
                    };
                    ageGroupsExtension.Extension.Add(valueExtension);
                }
                // The parent is attached only after all its children are filled in, so the DiGA
                // extension never holds a partly built list.
                parserObjects.digaExtension.Extension.Add(ageGroupsExtension);
            }
        }

        private static void AddUseDuration(ref ae parserObjects)
        {
            // A blank duration adds nothing, so the DiGA extension simply lacks this child rather
            // than carrying an empty string.
            if (!parserObjects.vosMedicationDiga.UseDuration.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAUseDuration,
                    Value = new FhirString(parserObjects.vosMedicationDiga.UseDuration)
                });
            }
        }

        private static void AddDiGAStatus(ref ae parserObjects)
        {
            // The value undefined stands for no status, and only the other values produce an
            // extension.
            if (parserObjects.vosMedicationDiga.Status != VosMedicationDiga.DigaStatus.undefined)
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAStatus,
                    Value = new CodeableConcept
                    {
                        Coding = new List<Coding> {
                            new Coding
                            {
                                System = VosMedicationDiga.SystemUrlMedicationPZNDiGAStatus,
                                Code = parserObjects.vosMedicationDiga.Status.ToString().ToLower(),
                                Display = parserObjects.vosMedicationDiga.Status.GetDescription()
                            }
                        }
                    }
                });
            }
        }

        private static void AddOptionalRequiredNecessity(ref ae parserObjects)
        {
            // There is no guard here, so this child is appended on every call, even when the
            // necessity still holds its default enum value.
            parserObjects.digaExtension.Extension.Add(new Extension
            {
                Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAOptionalDevicesNecessity,
                Value = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding
                        {
                            System = VosMedicationDiga.SystemUrlMedicationPZNDiGAOptionalDevicesNecessity,
                            Code = parserObjects.vosMedicationDiga.OptionalDevicesNecessity.GetDescription()
                        }
                    }
                }
            });
        }

        private static void AddRequiredOptionalDevices(ref ae parserObjects)
        {
            // Free-text device requirements are written only when not blank, in the same way as
            // the duration.
            if (!parserObjects.vosMedicationDiga.RequiredOptionalDevices.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGARequiredOptionalDevices,
                    Value = new FhirString(parserObjects.vosMedicationDiga.RequiredOptionalDevices)
                });
            }
        }

        /// <summary>
        /// Manufacturer name, contact person and contact details each follow the same pattern. Each
        /// is blank-skipped and written as a FhirString under its own URL.
        /// </summary>
        private static void AddManufacturerName(ref ae parserObjects)
        {
            if (!parserObjects.vosMedicationDiga.ManufacturerName.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAManufacturerName,
                    Value = new FhirString(parserObjects.vosMedicationDiga.ManufacturerName)
                });
            }
        }

        private static void AddManufacturerContactPerson(ref ae parserObjects)
        {
            if (!parserObjects.vosMedicationDiga.ManufacturerContactPerson.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAManufacturerContactPerson,
                    Value = new FhirString(parserObjects.vosMedicationDiga.ManufacturerContactPerson)
                });
            }
        }

        private static void AddManufacturerContactDetails(ref ae parserObjects)
        {
            if (!parserObjects.vosMedicationDiga.ManufacturerContactDetails.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAManufacturerContactDetails,
                    Value = new FhirString(parserObjects.vosMedicationDiga.ManufacturerContactDetails)
                });
            }
        }

        private static void AddExclusionCriteria(ref ae parserObjects)
        {
            // Exclusion criteria are kept as one free-text string. They are not split into
            // separate codes.
            if (!parserObjects.vosMedicationDiga.ExclusionCriteria.IsNullOrWhiteSpace())
            {
                parserObjects.digaExtension.Extension.Add(new Extension
                {
                    Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAExclusionCriteria,
                    Value = new FhirString(parserObjects.vosMedicationDiga.ExclusionCriteria)
                });
            }
        }

        private static void AddAvailableLanguageVersions(ref ae parserObjects)
        {
            // This mirrors AddAgeGroups: an empty list writes nothing, and a null list makes Any
            // throw.
            if (parserObjects.vosMedicationDiga.AvailableLanguageVersions.Any())
            {
                var languageVersionsExtension = new Extension { Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAAvailableLanguageVersions };

                foreach (var languageVersion in parserObjects.vosMedicationDiga.AvailableLanguageVersions)
                {
                    var valueExtension = new Extension
                    {
                        Url = VosMedicationDiga.ExtensionUrlMedicationPZNDiGAAvailableLanguageVersionsValue,
                        Value = new CodeableConcept { Text = languageVersion }
                    };
                    languageVersionsExtension.Extension.Add(valueExtension);
                }
                parserObjects.digaExtension.Extension.Add(languageVersionsExtension);
            }
        }



        // ---------------------- Ratio ----------------------

        internal static bool NumeratorTest(Entities.R4.Helper.VosRatio ratio)
        {

            // Returns true only when the ratio and its numerator exist and both Code and Unit are
            // non-empty. Any null on the ?. chain yields null, which ?? true turns into "empty".
            // For example, Code "mg" with an empty Unit gives false.
            return !(ratio?.Numerator?.Code.IsNullOrEmpty() ?? true) && !(ratio?.Numerator?.Unit.IsNullOrEmpty() ?? true);
        }
        internal static bool DenominatorTest(Entities.R4.Helper.VosRatio ratio)
        {

            // The denominator is checked on Value and Unit, not on Code as the numerator is, so a
            // denominator without a code still passes.
            return !(ratio?.Denominator?.Value.IsNullOrEmpty() ?? true) && !(ratio?.Denominator?.Unit.IsNullOrEmpty() ?? true);
        }


        internal static Quantity ConvertQuantity(VosQuantity vosQuantity)
        {

            // A null vosQuantity still yields a Quantity with the fixed system, null Code and
            // Unit, and Value 0. The value text "2.5" parses to 2.5, while null or non-numeric
            // text gives 0, which cannot be told apart from a real zero.
            return new Quantity
            {
                Code = vosQuantity?.Code,
                System = VosQuantity.SystemUrlQuantity,
                Unit = vosQuantity?.Unit,
                Value = decimal.TryParse(vosQuantity?.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var decimalValue) ? decimalValue : 0
            };

        }

        internal static Quantity ConvertQuantityNoSystem(VosQuantity vosQuantity)
        {

            // The same conversion without Code or System, so only the unit and the parsed value (0
            // when unparsable) are emitted.
            return new Quantity
            {

                Unit = vosQuantity?.Unit,
                Value = decimal.TryParse(vosQuantity?.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var decimalValue) ? decimalValue : 0
            };

        }

    }
}
