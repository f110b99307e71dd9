/*
 * Converts between HL7 FHIR R4 model objects and the Galsavan/Vos entity types. Small readers pull
 * ids, type names, identifier values and name-part qualifiers out of FHIR elements. One builder
 * turns a medication-statement entity into a FHIR MedicationStatement. Checkers test profiles,
 * classify observations by LOINC coding, map MIME types, and recognise insurance identifiers and
 * practitioner qualifications. Static builders create a packaging-size ratio and append DiGA child
 * extensions to a parent extension the caller has already created. The methods keep no shared
 * state and work only on their arguments; the Add helpers change the passed extension in place.
 */
using Hl7.Fhir.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Base;
using System.Reflection;
using ValbeRia.Fhir.Entities.R4;
using Extension = Hl7.Fhir.Model.Extension;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Helper;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        #region Fhir Builder

        /// <summary>
        /// Returns null when the reference or its Reference string is null. Otherwise it hands the
        /// whole reference string to GalsavanEntityHelper.GetIdFromString.
        /// </summary>
        private string GetIdFromResourceReference(ResourceReference resourceReference)
        {
            if (resourceReference?.Reference == null) return null;
            return GalsavanEntityHelper.GetIdFromString(resourceReference.Reference);
        }

        /// <summary>
        /// Takes the text before the first slash, so "Patient/123" gives "Patient". A reference
        /// with no slash gives an empty string rather than null.
        /// </summary>
        private string GetTypeNameFromResourceReference(ResourceReference resourceReference)
        {
            var reference = resourceReference.Reference;

            if (reference.IndexOf("/") > -1) 
                return reference.Substring(0, reference.IndexOf("/"));
            return "";
        }

        /// <summary>
        /// Only the first identifier counts, even when the list holds several. A null or empty list
        /// gives null, and so does a first identifier whose Value is null.
        /// </summary>
        private string GetFirstFhirIdentifierValue(List<Identifier> identifier)
        {
            string result = null;
            if (identifier != null && identifier.Any())
            {
                result = identifier[0].Value;
            }
            return result;
        }

        /// <summary>
        /// Pairs with GetFirstFhirIdentifierValue: both read index 0, so value and system always
        /// come from the same identifier.
        /// </summary>
        private string GetFirstFhirIdentifierSystem(List<Identifier> identifier)
        {
            string result = null;
            if (identifier != null && identifier.Any())
            {
                result = identifier[0].System;
            }
            return result;
        }

        /// <summary>
        /// Joins with a single space, so ["Anna", "Maria"] becomes "Anna Maria". A null list, like
        /// an empty one, gives an empty string, not null as the identifier helpers do.
        /// </summary>
        private string GetStringFromList(IEnumerable<string> list)
        {
            var result = string.Empty;
            if (list != null)
            {
                result = string.Join(" ", list);
            }

            return result;
        }

        /// <summary>
        /// Only the extensions of the first prefix element are searched. Null is returned when the
        /// list is null or empty, or that element has no extensions.
        /// </summary>
        private string GetPrefixPartQualifier(List<FhirString> prefixElement)
        {
            string result = null;

            if (prefixElement == null || !prefixElement.Any() || prefixElement[0].Extension == null)
                return result;

            // The loop never breaks, so when several extensions carry the qualifier URL, the last
            // one whose value is a Code decides the result. A matching extension with a non-Code
            // value leaves the earlier result unchanged.
            foreach (Extension extension in prefixElement[0].Extension)
            {
                if (extension.Url == GalsavanEntity.HumanNameExtensionUrlEntityNamePartQualifier)
                {
                    Code codeValue = extension.Value as Code;
                    if (codeValue != null)
                    {
                        result = codeValue.ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The system must equal the given string exactly (ordinal, case-sensitive). A null
        /// identifier or any other system gives null.
        /// </summary>
        private string GetIdentifierValueBySystem(Identifier identifier, string system)
        {
            string result = null;
            if (identifier != null && identifier.System == system)
            {
                result = identifier.Value;
            }
            return result;
        }

        /// <summary>
        /// Builds a new MedicationStatement with its status fixed to Active and LastUpdated set to
        /// local DateTime.Now. The medication and subject reference strings are copied unchanged.
        /// The profile entry is the profile and version joined by a pipe, so profile P with version
        /// 1.2 becomes "P|1.2".
        /// </summary>
        public MedicationStatement FhirMedicationStatement(GalsavanMedicationStatement galsavanMedicationStatement)
        {
            var fhirMedicationStatement = new MedicationStatement
            {
                Id = galsavanMedicationStatement.Identifier,
                Meta = new Meta()
                {
                    Profile = new List<string>()
                        {GalsavanMedicationStatement.Profile + "|" + galsavanMedicationStatement.ProfileVersion},
                    LastUpdated = DateTime.Now
                },
                Status = MedicationStatement.MedicationStatementStatusCodes.Active,
                Medication = new ResourceReference
                {
                    Reference = galsavanMedicationStatement.MedicationIdentifierReference
                },
                Subject = new ResourceReference
                {
                    Reference = galsavanMedicationStatement.PatientIdentifierReference
                }

            };

            // DerivedFrom is set only for a non-empty document reference; otherwise the model's
            // default is left in place.
            if (!galsavanMedicationStatement.DocumentReferenceIdentifierReference.IsNullOrEmpty())
            {
                fhirMedicationStatement.DerivedFrom = new List<ResourceReference>()
                {
                    new ResourceReference
                    {
                        Reference = galsavanMedicationStatement.DocumentReferenceIdentifierReference
                    }
                };
            }

            // IsPermanent is nullable. The extension list is created only when a value is present,
            // and then holds just this one extension.
            if (galsavanMedicationStatement.IsPermanent != null)
            {
                fhirMedicationStatement.Extension = new List<Extension>()
                {
                    new Extension
                    {
                        Url = GalsavanMedicationStatement.ExtensionUrlIsPermanent,
                        Value = new FhirBoolean(galsavanMedicationStatement.IsPermanent)
                    }
                };
            }

            // Each entity dosage becomes one Dosage with exactly one DoseAndRate entry, appended
            // in source order.
            foreach (var dosageGalsavan in galsavanMedicationStatement.Dosages)
            {
                // Repeat.When starts as an empty sequence, so a dosage without timing still has
                // Timing and Repeat objects. Code, system and unit are copied from the entity
                // quantity as they are.
                Dosage dosage = new Dosage
                {
                    Timing = new Timing
                    {
                        Repeat = new Timing.RepeatComponent
                        {
                            When = Enumerable.Empty<Timing.EventTiming?>()
                        }
                    },
                    DoseAndRate = new List<Dosage.DoseAndRateComponent>
                    {
                        new Dosage.DoseAndRateComponent
                        {
                            // The quantity value is a string parsed with decimal.TryParse in the
                            // current thread culture. "1,5" means 1.5 under a German culture but
                            // 15 under an English one, because thousands separators are allowed.
                            // Unparsable or null text gives a null Value instead of throwing.
                            Dose = new Quantity
                            {
                                Code = dosageGalsavan.Quantity.Code,
                                System = dosageGalsavan.Quantity.System,
                                Unit = dosageGalsavan.Quantity.Unit,
                                Value = decimal.TryParse(dosageGalsavan.Quantity.Value, out var parsed) ? parsed : (decimal?)null
                            }
                        }
                    }
                };

                // When the entity timing is set, the empty When is replaced by a list holding that
                // single event timing.
                if (dosageGalsavan.Timing != null)
                {
                    dosage.Timing.Repeat.When = new List<Timing.EventTiming?>() {dosageGalsavan.Timing};
                }

                fhirMedicationStatement.Dosage.Add(dosage);
            }

            // The free-text reason becomes a CodeableConcept carrying only Text, with no coding.
            if (!galsavanMedicationStatement.ReasonCode.IsNullOrEmpty())
            {
                fhirMedicationStatement.ReasonCode = new List<CodeableConcept>()
                {
                    new CodeableConcept
                    {
                        Text = galsavanMedicationStatement.ReasonCode
                    }
                };
            }

            // The note becomes a single Annotation holding only its text.
            if (!galsavanMedicationStatement.Note.IsNullOrEmpty())
            {
                fhirMedicationStatement.Note = new List<Annotation>()
                {
                    new Annotation()
                    {
                        Text = galsavanMedicationStatement.Note
                    }
                };
            }

            return fhirMedicationStatement;
        }

        #endregion

        #region Checker

        /// <summary>
        /// Matches by substring (culture-sensitive IndexOf), not by equality. A profile URL
        /// therefore also matches a versioned entry such as "URL|1.0", and any longer profile that
        /// contains it. Null Meta or a null Profile list gives false.
        /// </summary>
        private bool CheckProfile(Resource resource, string profile)
        {
            var result = false;
            if (resource.Meta?.Profile != null)
            {
                foreach (var profileItem in resource.Meta.Profile)
                {
                    if (profileItem.IndexOf(profile) > -1)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the name of a Vos observation type as a plain string, or null when Code or
        /// Coding is null or nothing matches. The tests run in a fixed order: breastfeeding,
        /// creatinine, height, pregnant, weight. If the coding carries several recognised LOINC
        /// codes, the first in that order wins.
        /// </summary>
        public string GetObservationObject(Observation fhirObservation)
        {
            if (fhirObservation.Code?.Coding == null) return null;
                            
            var coding = fhirObservation.Code.Coding;

            if (coding.Any(item => item.System == GalsavanEntity.SystemUrlLoincOrg && item.Code == GalsavanObservationBreastFeeding.CodeObservationLoincOrg))
                return nameof(VosObservationBreastFeeding);

            if (coding.Any(item => item.System == GalsavanEntity.SystemUrlLoincOrg && item.Code == GalsavanObservationCreatinineValue.CodeObservationLoincOrg))
                return nameof(VosObservationCreatinineValue);

            if (coding.Any(item => item.System == GalsavanEntity.SystemUrlLoincOrg && item.Code == GalsavanObservationHeight.CodeObservationLoincOrg))
                return nameof(VosObservationHeight);

            if (coding.Any(item => item.System == GalsavanEntity.SystemUrlLoincOrg && item.Code == GalsavanObservationPregnant.CodeObservationLoincOrg))
                return nameof(VosObservationPregnant);

            if (coding.Any(item => item.System == GalsavanEntity.SystemUrlLoincOrg && item.Code == GalsavanObservationWeight.CodeObservationLoincOrg))
                return nameof(VosObservationWeight);

            return null;

        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Application/PDF" or a value with parameters
        /// after a semicolon falls to None. A null string also reaches default and gives None.
        /// </summary>
        private GalsavanDocumentReferenceContentType GetContentType(string contentType)
        {
            switch (contentType)
            {
                case "application/pdf":
                    return GalsavanDocumentReferenceContentType.Pdf;
                case "application/xml":
                    return GalsavanDocumentReferenceContentType.Xml;
                case "application/pkcs7-mime":
                    return GalsavanDocumentReferenceContentType.Pkcs7;
                default:
                    return GalsavanDocumentReferenceContentType.None;
            }
        }

        /// <summary>
        /// A null entity counts as not loaded, so callers can use one check for both cases.
        /// </summary>
        internal static bool IsNotLoaded(Entities.R4.Base.VosEntity galsavanEntity)
        {
            return galsavanEntity == null || !galsavanEntity.IsLoaded;
        }

        /// <summary>
        /// The checks run in order and the first match wins. identifierType is reset to None first,
        /// so it is None whenever false is returned. Each "== true" turns a null from the ?. chains
        /// (no Type or no Coding) into false rather than an error.
        /// </summary>
        internal static bool TryGetInsuranceIdentifierType(Identifier identifier, out GalsavanIdentifierType identifierType)
        {
            identifierType = GalsavanIdentifierType.None;

            if (identifier.System == GalsavanPatient.SystemUrlInsuranceIdGKV &&
                identifier.Type?.Coding?.Any(elem => elem.System == GalsavanPatient.TypeSystemUrlInsuranceKV && elem.Code == GalsavanPatient.TypeCodeInsuranceIdGKV) == true)
            {
                identifierType = GalsavanIdentifierType.GKV;
                return true;
            }

            // PKV is recognised in two ways. This branch needs Use to be Secondary plus the PKV
            // type coding and ignores System. The later branch needs the PKV system plus the same
            // type coding.
            if (identifier.Use == Identifier.IdentifierUse.Secondary &&
                identifier.Type?.Coding?.Any(elem => elem.System == GalsavanPatient.TypeSystemUrlInsuranceKV && elem.Code == GalsavanPatient.TypeCodelInsurancePKV) == true)
            {
                identifierType = GalsavanIdentifierType.PKV;
                return true;
            }

            // KVK uses its own type system, unlike the GKV and PKV checks, which share the KV type
            // system.
            if (identifier.System == GalsavanPatient.SystemUrlInsuranceNumberKVK &&
                identifier.Type?.Coding?.Any(elem => elem.System == GalsavanPatient.TypeSystemUrlInsuranceKVK && elem.Code == GalsavanPatient.TypeCodeInsuranceKVK) == true)
            {
                identifierType = GalsavanIdentifierType.KVK;
                return true;
            }

            // Reached only when the Secondary-use branch did not match, for example an identifier
            // with the PKV system but no Secondary use.
            if (identifier.System == GalsavanPatient.SystemUrlInsuranceIdPKV &&
                identifier.Type?.Coding?.Any(elem => elem.System == GalsavanPatient.TypeSystemUrlInsuranceKV && elem.Code == GalsavanPatient.TypeCodelInsurancePKV) == true)
            {
                identifierType = GalsavanIdentifierType.PKV;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every test reads only the first coding; later codings are ignored.
        /// </summary>
        internal static bool IsQualificationTypeQualification(Practitioner.QualificationComponent item)
        {
            if (item.Code == null)
            {
                return false;
            }
            if (item.Code.Coding == null)
            {
                return false;
            }
            if (!item.Code.Coding.Any<Coding>())
            {
                return false;
            }
            if (item.Code.Coding[0].System != GalsavanPractitioner.SystemUrlQualificationType)
            {
                return false;
            }
            int qualificationType;
            // The code must be numeric text and also a defined value of the qualification-type
            // enum. "abc" fails at the parse, and a number outside the enum fails at IsDefined.
            if (!int.TryParse(item.Code.Coding[0].Code, out qualificationType))
            {
                return false;
            }
            if (!Enum.IsDefined(typeof(GalsavanPractitionerQualificationType), qualificationType))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the qualification-type check, this one requires the code and the system of the
        /// first coding to match fixed constants.
        /// </summary>
        internal static bool IsJobTitleQualification(Practitioner.QualificationComponent item)
        {
            if (item.Code == null)
            {
                return false;
            }
            if (item.Code.Coding == null)
            {
                return false;
            }
            if (!item.Code.Coding.Any<Coding>())
            {
                return false;
            }
            if (item.Code.Coding[0].Code != GalsavanPractitioner.CodeQualificationJobTitle)
            {
                return false;
            }
            if (item.Code.Coding[0].System != GalsavanPractitioner.SystemUrlQualificationJobTitle)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the system of the first coding is checked; the code itself, the team number, is not
        /// validated here.
        /// </summary>
        internal static bool IsAsvTeamNumberQualification(Practitioner.QualificationComponent item)
        {
            if (item.Code == null)
            {
                return false;
            }
            if (item.Code.Coding == null)
            {
                return false;
            }
            if (!item.Code.Coding.Any<Coding>())
            {
                return false;
            }
            if (item.Code.Coding[0].System != GalsavanPractitioner.SystemUrlQualificationASVTeamNumber)
            {
                return false;
            }
            return true;
        }

        #endregion
        
        /// <summary>
        /// The packaging size is carried as a string extension on the numerator, not in
        /// Quantity.Value, which stays unset. A null Numerator leaves code and unit null and puts a
        /// null string into the extension.
        /// </summary>
        private static Ratio CreatePackagingSizeRatio(GalsavanMedicationPZN galsavanMedicationPZN)
        {
            Ratio ratio = new Ratio();
            ratio.Numerator = new Quantity
            {
                Code = galsavanMedicationPZN.Amount.Numerator?.Code,
                System = GalsavanEntity.SystemUrlQuantity,
                Unit = galsavanMedicationPZN.Amount.Numerator?.Unit,
                Extension = new List<Extension>
                {
                    new Extension
                    {
                        Url = GalsavanMedicationPZN.ExtensionUrlPackagingSize,
                        Value = new FhirString(galsavanMedicationPZN.Amount.Numerator?.Value?.ToString())
                    }
                }
            };
            // A denominator is added only when the amount says it has one. Its value is always the
            // fixed GalsavanRatio constant, not taken from the entity.
            if (galsavanMedicationPZN.Amount.HasDenominator)
            {
                ratio.Denominator = new Quantity
                {
                    Value = GalsavanRatio.DenominatorFixedValue
                };
            }
            return ratio;
        }

        /// <summary>
        /// Each of the AddDiga helpers appends at most one child extension to digaExtension and
        /// skips absent input. The children therefore appear in the order the helpers are called.
        /// </summary>
        private static void AddDigaPrescriptionUnit(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            if (!StringExtensions.IsNullOrWhiteSpace(galsavanMedicationDiga.PrescriptionUnit))
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAPrescriptionUnit,
                    Value = new FhirString(galsavanMedicationDiga.PrescriptionUnit)
                });
            }
        }

        /// <summary>
        /// Same pattern as AddDigaPrescriptionUnit, using the module-name URL.
        /// </summary>
        private static void AddDigaModulName(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            if (!StringExtensions.IsNullOrWhiteSpace(galsavanMedicationDiga.ModulName))
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAModulName,
                    Value = new FhirString(galsavanMedicationDiga.ModulName)
                });
            }
        }

        /// <summary>
        /// Same pattern, using the DiGA name URL.
        /// </summary>
        private static void AddDigaName(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            if (!StringExtensions.IsNullOrWhiteSpace(galsavanMedicationDiga.Name))
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAName,
                    Value = new FhirString(galsavanMedicationDiga.Name)
                });
            }
        }

        /// <summary>
        /// All indications go into one extension as one CodeableConcept, with one ICD-10 Coding
        /// each. Two indications give one extension with two codings. A null or empty list adds
        /// nothing.
        /// </summary>
        private static void AddDigaIndications(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            if (galsavanMedicationDiga.Indications != null && galsavanMedicationDiga.Indications.Any())
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAIndications,
                    Value = new CodeableConcept
                    {
                        Coding = galsavanMedicationDiga.Indications.Select((GalsavanIcd10 indication) => new Coding
                        {
                            System = GalsavanIcd10.System,
                            Code = indication.Code,
                            Display = indication.Text
                        }).ToList()
                    }
                });
            }
        }

        /// <summary>
        /// Mirrors AddDigaIndications for contraindications, with the same ICD-10 system and the
        /// same one-extension grouping.
        /// </summary>
        private static void AddDigaContraindications(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            if (galsavanMedicationDiga.Contraindications != null && galsavanMedicationDiga.Contraindications.Any())
            {
                digaExtension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAContraindications,
                    Value = new CodeableConcept
                    {
                        Coding = galsavanMedicationDiga.Contraindications.Select((GalsavanIcd10 contraindication) => new Coding
                        {
                            System = GalsavanIcd10.System,
                            Code = contraindication.Code,
                            Display = contraindication.Text
                        }).ToList()
                    }
                });
            }
        }

        /// <summary>
        /// Unlike the other helpers, this one nests. A parent extension holds one child per gender
        /// group, and each child carries a text-only CodeableConcept.
        /// </summary>
        private static void AddDigaInappropriateGenderGroups(Extension digaExtension, GalsavanMedicationDiga galsavanMedicationDiga)
        {
            // Returning early on an empty list keeps an empty parent extension out of the DiGA
            // extension.
            if (!galsavanMedicationDiga.InappropriateGenderGroups.Any())
            {
                return;
            }
            Extension extension = new Extension
            {
                Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAInappropriateGenderGroups
            };
            foreach (string inappropriateGenderGroup in galsavanMedicationDiga.InappropriateGenderGroups)
            {
                extension.Extension.Add(new Extension
                {
                    Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGAInappropriateGenderGroupsValue,
                    Value = new CodeableConcept
                    {
                        Text = inappropriateGenderGroup
                    }
                });
            }
            // The parent is attached only after all its children are filled in, so digaExtension
            // never holds a partial group.
            digaExtension.Extension.Add(extension);
        }
    }
}
