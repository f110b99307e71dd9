/*
 * Helpers that each append one child extension, built from one DiGA field of a medication, to a
 * parent DiGA extension supplied by the caller. Because every helper appends to
 * digaExtension.Extension, the order in which they are called is the order of the children. The
 * indications, contraindications and status helpers add nothing when there is no value to write.
 * The other helpers always add their child, whatever the source value holds. The medication is
 * passed by ref, but none of the helpers reassigns it or writes to its properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Entities.Stu3;

#pragma warning disable 1591

namespace ValbeRia.Fhir
{
    #region "Conversion VosEntities->FHIR (FhirStu3EntityConverter)"

    public partial class FhirStu3EntityConverter
    {
        #region Member
        //---------------------------------------------------------------------------------------------
        // Hilfsmethoden
        //---------------------------------------------------------------------------------------------

        private static void AddDiGAIndicationsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            // A null list and an empty list are both skipped, so no extension with an empty
            // CodeableConcept is produced.
            if (vosMedication.DiGAIndications != null && vosMedication.DiGAIndications.Any())
            {
                // All indications go into a single child extension, as one Coding each in the
                // order of the list, all using the ICD-10 system. For example, two indications
                // give one child holding two codings.
                digaExtension.Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAIndications,
                    Value = new CodeableConcept
                    {
                        Coding = vosMedication.DiGAIndications
                            .Select(indication => new Coding()
                            {
                                System = VosIcd10.System,
                                Code = indication.Code,
                                Display = indication.Text
                            })
                            .ToList()
                    }
                });
            }
        }

        /// <summary>
        /// Works the same way as the indications helper, but reads the contraindication list and
        /// uses its own extension URL.
        /// </summary>
        private static void AddDiGAContraindicationsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            // Skips null and empty lists, so a medication with no contraindications adds no child.
            if (vosMedication.DiGAContraindications != null && vosMedication.DiGAContraindications.Any())
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAContraindications,
                    Value = new CodeableConcept
                    {
                        Coding = vosMedication.DiGAContraindications
                            .Select(contraindication => new Coding()
                            {
                                System = VosIcd10.System,
                                Code = contraindication.Code,
                                Display = contraindication.Text
                            })
                            .ToList()
                    }
                });
            }
        }

        /// <summary>
        /// The stored gender text is passed through unchanged as a single FhirString and is not
        /// checked against any code list.
        /// </summary>
        private static void AddDiGAInappropriateGenderGroupsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAInappropriateGenderGroups,
                Value =
                    new FhirString(
                        vosMedication
                            .DiGANonIndexedGenderCharacteristics)
            }); // z.B. Mann
        }

        /// <summary>
        /// The age-group text is copied as one string and is not parsed. A value like 18;50-65
        /// stays one FhirString and is not split into ranges.
        /// </summary>
        private static void AddDiGAAgeGroupsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAAgeGroups,
                Value = new FhirString(vosMedication.DiGAAgeGroups) // z.B. 18;50-65 ; relevant
            });
        }

        /// <summary>
        /// Free-text use duration is added without any check, so the child is present even when the
        /// property is empty.
        /// </summary>
        private static void AddDiGAUseDurationExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAUseDuration,
                Value = new FhirString(vosMedication.DiGAUseDuration) // relevant
            });
        }

        /// <summary>
        /// Status is the only coded enum field here with a guard: Undefined adds no child at all.
        /// </summary>
        private static void AddDiGAStatusExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            if (vosMedication.DiGAStatus != Entities.VosMedicationPZNDiGAStatus.Undefined)
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAStatus,
                    Value = new CodeableConcept
                    {
                        Coding = new List<Coding>()
                        {
                            new Coding()
                            {
                                // The code is the enum member name in lower case, and the display
                                // is its description text. For example, a member named Active
                                // would give the code "active".
                                System = Entities.Stu3.VosMedication.SystemUrlMedicationPZNDiGAStatus,
                                Code = vosMedication.DiGAStatus.ToString().ToLower(),
                                Display = vosMedication.DiGAStatus.GetDescription()
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Unlike the status helper, this one does not check for an undefined value, so the child
        /// is added for every medication.
        /// </summary>
        private static void AddDiGAOptionalDevicesNecessityExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAOptionalDevicesNecessity,
                Value = new CodeableConcept
                {
                    Coding = new List<Coding>
                    {
                        new Coding()
                        {
                            // The code here is the enum's description text, not its lowercased
                            // name as in the status helper, and no Display is set.
                            System = Entities.Stu3.VosMedication.SystemUrlMedicationPZNDiGAOptionalDevicesNecessity,
                            Code = vosMedication.DiGAOptionalDevicesNecessity.GetDescription() // relevant
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The required devices are written as free text in a single FhirString.
        /// </summary>
        private static void AddDiGARequiredOptionalDevicesExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGARequiredOptionalDevices,
                Value = new FhirString(vosMedication.DiGARequiredOptionalDevices) // relevant
            });
        }

        /// <summary>
        /// The manufacturer name is added as a plain string under its own URL, even when the value
        /// is empty.
        /// </summary>
        private static void AddDiGAManufacturerNameExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAManufacturerName,
                Value = new FhirString(vosMedication.DiGAManufacturerName)
            });
        }

        /// <summary>
        /// The contact person is copied unchanged into a FhirString.
        /// </summary>
        private static void AddDiGAManufacturerContactPersonExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAManufacturerContactPerson,
                Value = new FhirString(vosMedication.DiGAManufacturerContactPerson)
            });
        }

        /// <summary>
        /// The contact details go in as one unstructured string, not as FHIR ContactPoint elements.
        /// </summary>
        private static void AddDiGAManufacturerContactDetailsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAManufacturerContactDetails,
                Value = new FhirString(vosMedication.DiGAManufacturerContactDetails)
            });
        }

        /// <summary>
        /// The exclusion criteria are written as one free-text string, not as coded values.
        /// </summary>
        private static void AddDiGAExclusionCriteriaExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAExclusionCriteria,
                Value = new FhirString(vosMedication.DiGAExclusionCriteria) // relevant
            });
        }

        /// <summary>
        /// The language versions are passed through as the stored string, with no split into
        /// separate languages.
        /// </summary>
        private static void AddDiGAAvailableLanguageVersionsExtension(Extension digaExtension, ref VosMedication vosMedication)
        {
            digaExtension.Extension.Add(new Extension
            {
                Url = Entities.Stu3.VosMedication.ExtensionUrlMedicationPZNDiGAAvailableLanguageVersions,
                Value = new FhirString(vosMedication.DiGAAvailableLanguageVersions) // relevant
            });
        }
        #endregion
    }
    #endregion
}
