/*
 * Turns a FHIR R4 Bundle into a VosBundlePvsVos by walking its entries once and dispatching on
 * each resource's runtime class name. List-valued kinds are merged by resource id, so a later
 * entry with the same id replaces the earlier one. Single-valued kinds are filled only while their
 * slot is empty or holds an entity whose IsLoaded is false. A Composition entry seeds the bundle
 * with identifier-only entities taken from its references and sections, which full conversions of
 * matching entries can replace or, for medication, move out of the free-text list. Any failure is
 * rethrown wrapped with the bundle id.
 */
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ValbeRia.Fhir.Entities;
using System.Reflection;
using System.Collections.ObjectModel;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Medication;
using Condition = Hl7.Fhir.Model.Condition;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Enthält zum Austausch von FHIR-R4-Entitäten und in Vos-Entitäten die benötigten Umwandlungsmethoden.
    /// </summary>
    public partial class FhirR4EntityConverter
    {
        /// <summary>
        /// Basis-URL, in der die ID eingesetzt wird.
        /// </summary>
        public string BaseUrl { get; private set; }

        /// <summary>
        /// Konstruktor für die Klasse <see cref="FhirR4EntityConverter"/>
        /// </summary>
        /// <param name="baseUrl">Basis-URL, in der die ID eingesetzt wird.</param>
        public FhirR4EntityConverter(string baseUrl)
        {
            // The null-conditional call leaves BaseUrl null when baseUrl is null instead of
            // throwing; otherwise the value goes through EnsureEndsWith with a slash so an id can
            // be appended directly.
            BaseUrl = baseUrl?.EnsureEndsWith("/");
        }

        /// <summary>
        /// Copies each FHIR ContactPoint field by field into a new VosContactPoint, keeping input
        /// order; a missing Period gives null PeriodStart and PeriodEnd, and a null list throws as
        /// soon as the foreach starts.
        /// </summary>
        private ObservableCollection<VosContactPoint> VosContactPoints(List<Hl7.Fhir.Model.ContactPoint> contactPoints)
        {
            var vosContactPoint = new ObservableCollection<VosContactPoint>();

            foreach (var cp in contactPoints)
            {
                vosContactPoint.Add(new VosContactPoint
                {
                    System = cp.System,
                    Value = cp.Value,
                    Use = cp.Use,
                    Rank = cp.Rank,
                    PeriodEnd = cp.Period?.End,
                    PeriodStart = cp.Period?.Start
                });
            }

            return vosContactPoint;
        }

        /// <summary>
        /// konvertiert einen FHIR-Bundle in VosBundlePvsVos
        /// </summary>
        /// <param name="fhirBundle">Bundle</param>
        /// <returns></returns>
        public VosBundlePvsVos VosBundlePvsVos(Bundle fhirBundle)
        {
            // True when the slot is empty or its entity reports IsLoaded false; single-valued
            // slots use it so that once a converted entity with IsLoaded true is stored, later
            // entries of the same kind are skipped.
            bool NeedEntityRead(VosEntity vosEntity) => vosEntity == null || !vosEntity.IsLoaded;

            // Everything runs inside one try block, so a null bundle or a failure in any
            // per-resource converter surfaces as the wrapping exception thrown in the catch below.
            try
            {
                // The lists of a fresh VosBundlePvsVos are used directly with FindIndex and Add
                // below, so they must already exist after construction.
                var vosBundlePvsVos = new VosBundlePvsVos
                {
                    Identifier = fhirBundle.Id
                };

                // Entries are processed strictly in bundle order, and entries without a resource
                // are skipped.
                foreach (var entry in fhirBundle.Entry)
                {
                    if (entry.Resource == null)
                    {
                        continue;
                    }

                    // Dispatch uses the runtime class name of the resource, so only the class
                    // names listed below are converted and every other resource type reaches the
                    // default branch and is ignored; inside this switch, continue moves on to the
                    // next bundle entry, which here has the same effect as break.
                    switch (entry.Resource.GetType().Name)
                    {
                        case "AllergyIntolerance":

                            // List kinds merge by id: FindIndex looks for an item whose Identifier
                            // equals the resource id; on -1 the conversion is appended, otherwise
                            // it overwrites that item in place, so with two entries of id A the
                            // later one wins and the list keeps a single item for A. The same
                            // pattern repeats for the other list kinds below.
                            var findListIndexAllergyIntolerance = vosBundlePvsVos.VosAllergyIntolerances.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (findListIndexAllergyIntolerance == -1)
                            {
                                vosBundlePvsVos.VosAllergyIntolerances.Add(VosAllergyIntolerance(entry.Resource as AllergyIntolerance));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosAllergyIntolerances[findListIndexAllergyIntolerance] = VosAllergyIntolerance(entry.Resource as AllergyIntolerance);
                            }
                            break;

                        case "Composition":
                            // A Composition is taken only while the bundle's EntryComponentFullUrl
                            // is null or empty; otherwise this entry is skipped.
                            if (!vosBundlePvsVos.EntryComponentFullUrl.IsNullOrEmpty())
                            {
                                continue;
                            } 

                            // Copies the composition header and extensions and seeds author,
                            // custodian, subject and section references as identifier-only
                            // entities; see AddCompositionToVosBundle.
                            AddCompositionToVosBundle(ref vosBundlePvsVos, entry.Resource as Composition, entry.FullUrl);

                            break;

                        case "Condition":

                            var findListIndexCondition = vosBundlePvsVos.VosConditions.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (findListIndexCondition == -1)
                            {
                                vosBundlePvsVos.VosConditions.Add(VosCondition(entry.Resource as Condition));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosConditions[findListIndexCondition] = VosCondition(entry.Resource as Condition);
                            }
                            break;

                        case "Coverage":
                            // Coverage is single-valued and follows the NeedEntityRead rule, so
                            // after a loaded coverage is stored, further Coverage entries are
                            // ignored.
                            if (!NeedEntityRead(vosBundlePvsVos.VosCoverage))
                            {
                                continue;
                            }

                            vosBundlePvsVos.VosCoverage = VosCoverage(entry.Resource as Coverage);

                            break;

                        case "DocumentReference":

                            var findListIndexDocumentReference = vosBundlePvsVos.VosDocumentReferences.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (findListIndexDocumentReference == -1)
                            {
                                vosBundlePvsVos.VosDocumentReferences.Add(VosDocumentReference(entry.Resource as DocumentReference));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosDocumentReferences[findListIndexDocumentReference] = VosDocumentReference(entry.Resource as DocumentReference);
                            }
                            break;

                        case "Medication":
                            // Medication kinds are told apart by profile through CheckProfile:
                            // Medication_PZN and Medication_Diga go to their own lists, anything
                            // else is treated as free text. Because PZN is tested first, a
                            // resource matching both profiles lands only in the PZN list.
                            if (CheckProfile(entry.Resource, "Medication_PZN"))
                            {
                                var findListIndexMedicationPZN = vosBundlePvsVos.VosMedicationPZNs.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexMedicationPZN == -1)
                                {
                                    vosBundlePvsVos.VosMedicationPZNs.Add(VosMedicationPZN(entry.Resource as Medication));
                                }
                                else
                                {
                                    // Liste aktualiseren
                                    vosBundlePvsVos.VosMedicationPZNs[findListIndexMedicationPZN] = VosMedicationPZN(entry.Resource as Medication);
                                }

                                // The Composition's medication-list section files every Medication
                                // reference as a free-text entry because the profile is unknown
                                // there; once the entry shows a PZN profile, the free-text item
                                // with the same id is removed. For example, a free-text item with
                                // Identifier M1 followed by a PZN entry with Id M1 leaves M1 only
                                // in VosMedicationPZNs.
                                var findListIndexMedicationFreeText = vosBundlePvsVos.VosMedicationFreeTexts.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexMedicationFreeText > -1)
                                {
                                    vosBundlePvsVos.VosMedicationFreeTexts.RemoveAt(findListIndexMedicationFreeText);
                                }
                            }
                            else if (CheckProfile(entry.Resource, "Medication_Diga"))
                            {
                                var findListIndexMedicationDiga = vosBundlePvsVos.VosMedicationDigas.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexMedicationDiga == -1)
                                {
                                    vosBundlePvsVos.VosMedicationDigas.Add(VosMedicationDiga(entry.Resource as Medication));
                                }
                                else
                                {
                                    // Liste aktualiseren
                                    vosBundlePvsVos.VosMedicationDigas[findListIndexMedicationDiga] = VosMedicationDiga(entry.Resource as Medication);
                                }

                                // Same removal as for PZN, here for a Diga medication.
                                var findListIndexMedicationFreeText = vosBundlePvsVos.VosMedicationFreeTexts.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexMedicationFreeText > -1)
                                {
                                    vosBundlePvsVos.VosMedicationFreeTexts.RemoveAt(findListIndexMedicationFreeText);
                                }
                            }
                            else
                            {
                                // A medication without a recognised profile adds or replaces a
                                // free-text item, which also turns an identifier-only item of the
                                // same id into a full conversion.
                                var findListIndexMedicationFreeText = vosBundlePvsVos.VosMedicationFreeTexts.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexMedicationFreeText == -1)
                                {
                                    vosBundlePvsVos.VosMedicationFreeTexts.Add(VosMedicationFreeText(entry.Resource as Medication));
                                }
                                else
                                {
                                    // Liste aktualiseren
                                    vosBundlePvsVos.VosMedicationFreeTexts[findListIndexMedicationFreeText] = VosMedicationFreeText(entry.Resource as Medication);
                                }
                            }

                            break;

                        case "MedicationRequest":

                            var findListIndexMedicationRequest = vosBundlePvsVos.VosMedicationRequests.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (findListIndexMedicationRequest == -1)
                            {
                                vosBundlePvsVos.VosMedicationRequests.Add(VosMedicationRequest(entry.Resource as MedicationRequest));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosMedicationRequests[findListIndexMedicationRequest] = VosMedicationRequest(entry.Resource as MedicationRequest);
                            }
                            break;

                        case "MedicationStatement":

                            var findListIndexMedicationStatement = vosBundlePvsVos.VosMedicationStatements.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (findListIndexMedicationStatement == -1)
                            {
                                vosBundlePvsVos.VosMedicationStatements.Add(VosMedicationStatement(entry.Resource as MedicationStatement));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosMedicationStatements[findListIndexMedicationStatement] = VosMedicationStatement(entry.Resource as MedicationStatement);
                            }
                            break;

                        case "Observation":
                            var fhirObservation = entry.Resource as Observation;

                            // GetObservationObject maps the observation to the name of its target
                            // property; each known name fills its single slot under the
                            // NeedEntityRead rule, and any other result falls into default and the
                            // observation is dropped.
                            switch (GetObservationObject(fhirObservation))
                            {
                                case "VosObservationBreastFeeding":

                                    if (!NeedEntityRead(vosBundlePvsVos.VosObservationBreastFeeding))
                                    {
                                        continue;
                                    }

                                    vosBundlePvsVos.VosObservationBreastFeeding = VosObservationBreastFeeding(fhirObservation);
                                    break;

                                case "VosObservationCreatinineValue":

                                    if (!NeedEntityRead(vosBundlePvsVos.VosObservationCreatinineValue))
                                    {
                                        continue;
                                    }

                                    vosBundlePvsVos.VosObservationCreatinineValue = VosObservationCreatineValue(fhirObservation);
                                    break;

                                case "VosObservationHeight":

                                    if (!NeedEntityRead(vosBundlePvsVos.VosObservationHeight))
                                    {
                                        continue;
                                    }

                                    vosBundlePvsVos.VosObservationHeight = VosObservationHeight(fhirObservation);
                                    break;

                                case "VosObservationPregnant":

                                    if (!NeedEntityRead(vosBundlePvsVos.VosObservationPregnant))
                                    {
                                        continue;
                                    }

                                    vosBundlePvsVos.VosObservationPregnant = VosObservationPregnant(fhirObservation);
                                    break;

                                case "VosObservationWeight":

                                    if (!NeedEntityRead(vosBundlePvsVos.VosObservationWeight))
                                    {
                                        continue;
                                    }

                                    vosBundlePvsVos.VosObservationWeight = VosObservationWeight(fhirObservation);
                                    break;

                                default:
                                    continue;
                            }

                            break;

                        case "Organization":
                            // Organization and Patient are single-valued; a slot already holding a
                            // loaded entity keeps it and the entry is ignored.
                            if (!NeedEntityRead(vosBundlePvsVos.VosOrganization))
                            {
                                continue;
                            }

                            vosBundlePvsVos.VosOrganization = VosOrganization(entry.Resource as Organization);
                            break;

                        case "Patient":
                            if (!NeedEntityRead(vosBundlePvsVos.VosPatient))
                            {
                                continue;
                            }

                            vosBundlePvsVos.VosPatient = VosPatient(entry.Resource as Patient);
                            break;

                        case "Practitioner":
                            // Only Practitioner resources matching the Practitioner profile are
                            // merged; others are skipped.
                            if (!CheckProfile(entry.Resource, "Practitioner"))
                            {
                                continue;
                            }

                            // Same id-based merge as the other lists, with the resource cast to
                            // Practitioner to read its Id.
                            var findListIndexPracitioner = vosBundlePvsVos.VosPractitioners.FindIndex(vosPractitioner => vosPractitioner.Identifier == (entry.Resource as Hl7.Fhir.Model.Practitioner).Id);

                            if (findListIndexPracitioner == -1)
                            {
                                vosBundlePvsVos.VosPractitioners.Add(VosPractitioner(entry.Resource as Hl7.Fhir.Model.Practitioner));
                            }
                            else
                            {
                                // Liste aktualiseren
                                vosBundlePvsVos.VosPractitioners[findListIndexPracitioner] = VosPractitioner(entry.Resource as Hl7.Fhir.Model.Practitioner);
                            }
                            break;

                        case "PractitionerRole":
                            if (!NeedEntityRead(vosBundlePvsVos.VosPractitionerRole))
                            {
                                continue;
                            }

                            // PractitionerRole follows the single-valued rule; an entity the
                            // Composition placed in this slot is replaced only if NeedEntityRead
                            // holds for it.
                            vosBundlePvsVos.VosPractitionerRole = VosPractitionerRole(entry.Resource as PractitionerRole);   
                            break;

                        case "Provenance":
                            // Only Provenance resources with the Provenance_ePrescription profile
                            // are merged by id; any other Provenance reaches the break without
                            // being stored.
                            if (CheckProfile(entry.Resource, "Provenance_ePrescription"))
                            {
                                var findListIndexProvenance = vosBundlePvsVos.VosProvenanceEPrescriptions.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                                if (findListIndexProvenance == -1)
                                {
                                    vosBundlePvsVos.VosProvenanceEPrescriptions.Add(VosProvenanceEPrescription(entry.Resource as Provenance));
                                }
                                else
                                {
                                    // Liste aktualiseren
                                    vosBundlePvsVos.VosProvenanceEPrescriptions[findListIndexProvenance] = VosProvenanceEPrescription(entry.Resource as Provenance);
                                }
                            }

                            break;

                        default:
                            continue;
                    }
                }

                // An empty Entry list yields a result carrying only the bundle Identifier.
                return vosBundlePvsVos;
            }
            catch (Exception regularEx)
            {
                // Wraps any failure in a generic Exception whose message carries the bundle id and
                // the inner message, keeping the original as InnerException; fhirBundle?.Id keeps
                // the message from failing when the bundle itself was null, leaving the id blank.
                throw new Exception($"Beim Konvertieren von fhirBundle (Id = {fhirBundle?.Id}) in {nameof(VosBundlePvsVos)} ist ein Fehler aufgetreten:{Environment.NewLine}{regularEx.Message}", regularEx);
            }
        }

        /// <summary>
        /// Copies id, date, full URL and first non-empty profile of the Composition, sorts its
        /// extensions into typed fields or generic codings, and seeds the bundle with
        /// identifier-only entities for each author, custodian, subject and section reference it
        /// recognises, so the caller's branches can later fill or replace them.
        /// </summary>
        private void AddCompositionToVosBundle(ref VosBundlePvsVos vosBundle, Hl7.Fhir.Model.Composition fhirComposition, string fullUrl)
        {
            // CompositionId and CompositionDate sit on the bundle itself, while full URL, profile,
            // codings and accident data go to its VosComposition, which must already exist.
            vosBundle.CompositionId = fhirComposition.Id;
            vosBundle.CompositionDate = fhirComposition.Date;
            vosBundle.VosComposition.EntryComponentFullUrl = fullUrl;
            // Takes the first non-empty profile entry; a missing Meta gives null.
            vosBundle.VosComposition.RecievedProfile = fhirComposition.Meta?.Profile.FirstOrDefault(elem => !elem.IsNullOrEmpty());

            // Each extension is tested in a fixed order: start-up context, accident, flag state,
            // then any other Coding. A branch ends with continue only when its value was actually
            // used, so an extension whose URL matches but whose value has the wrong shape falls
            // through to the later checks and may end up as a generic coding.
            if (fhirComposition.Extension?.Any() ?? false)
            {
                foreach (var compositionExt in fhirComposition.Extension)
                {
                    if (compositionExt.Url == VosComposition.ExtensionUrlStartUpContext)
                    {
                        if (compositionExt.Value is CodeableConcept cocoStartUpContext)
                        {
                            if (cocoStartUpContext.Coding?.Any(elem => elem.System == VosComposition.SystemUrlStartUpContext) ?? false)
                            {
                                // Only the first coding whose system matches the start-up context
                                // system is kept, stored with the start-up context URL as
                                // ExtensionUrl; other codings of the same concept are dropped.
                                var codingStartUpContext = cocoStartUpContext.Coding.First(elem => elem.System == VosComposition.SystemUrlStartUpContext);

                                vosBundle.VosComposition.Codings.Add(new VosCoding
                                {
                                    Code = codingStartUpContext.Code,
                                    Display = codingStartUpContext.Display,
                                    ExtensionUrl = VosComposition.ExtensionUrlStartUpContext,
                                    System = codingStartUpContext.System,
                                    Version = codingStartUpContext.Version
                                });
                                continue;
                            }
                        }
                    }

                    // Unfall
                    if (compositionExt.Url == VosEntity.ExtensionUrlAccident)
                    {
                        // The accident extension is read only when at least one sub-extension has
                        // a known URL with the expected value type (Coding for the flag,
                        // FhirString for the place, FhirDateTime for the date); otherwise it falls
                        // through to the later checks.
                        if (compositionExt.Extension?.Any(elem => (elem.Url == VosEntity.ExtensionUrlAccidentFlag && elem.Value is Coding) ||
                                                                  (elem.Url == VosEntity.ExtensionUrlAccidentPlace && elem.Value is FhirString) ||
                                                                  (elem.Url == VosEntity.ExtensionUrlAccidentDate && elem.Value is FhirDateTime)) ?? false)
                        {
                            foreach (var unfall in compositionExt.Extension)
                            {
                                if (unfall.Url == VosEntity.ExtensionUrlAccidentFlag)
                                {
                                    var coding = unfall.Value as Coding;
                                    // Accepts only codes equal to the integer value of one of the
                                    // three VosAccidentType members written as text, so Enum.Parse
                                    // cannot fail here; any other code leaves
                                    // CompositionIsAccident unchanged.
                                    if (coding != null && (coding.Code == $"{(int)VosAccidentType.AccidentNo}" ||
                                                           coding.Code == $"{(int)VosAccidentType.AccidentYesGeneral}" ||
                                                           coding.Code == $"{(int)VosAccidentType.AccidentYesAtWork}"))
                                    {
                                        vosBundle.CompositionIsAccident = (VosAccidentType)Enum.Parse(typeof(VosAccidentType), coding.Code);
                                        continue;
                                    }
                                }

                                if (unfall.Url == VosEntity.ExtensionUrlAccidentPlace)
                                {
                                    var fhirString = unfall.Value as FhirString;
                                    if (fhirString != null)
                                    {
                                        // The place text is taken from the FhirString through
                                        // ToString.
                                        vosBundle.VosComposition.AccidentPlace = fhirString.ToString();
                                        continue;
                                    }
                                }

                                if (unfall.Url == VosEntity.ExtensionUrlAccidentDate)
                                {
                                    // The date is parsed from its string form with
                                    // DateTime.TryParse, which uses the current culture, and
                                    // stored as text in dd.MM.yy form; an unparsable value is
                                    // skipped.
                                    if (DateTime.TryParse(unfall.Value?.ToString(), out DateTime parseResult))
                                    {
                                        vosBundle.VosComposition.AccidentDate = parseResult.ToStringInvariant("dd.MM.yy");
                                        continue;
                                    }
                                }
                            }
                            // Once the sub-extension check above passed, the accident extension
                            // always ends here, so it never reaches the generic Coding capture.
                            continue;
                        }
                    }

                    if (compositionExt.Url == VosEntity.ExtensionUrlFlagState)
                    {
                        // Flag state needs a Coding whose code parses as an int defined in
                        // VosFlagState; a numeric code not defined there falls through and, being
                        // a Coding, is then stored as a generic coding.
                        if (compositionExt.Value is Coding cocoFlagState && int.TryParse(cocoFlagState.Code, out int codeFlagState) && Enum.IsDefined(typeof(VosFlagState), codeFlagState))
                        {
                            vosBundle.VosComposition.FlagState = (VosFlagState)codeFlagState;
                            continue;
                        }
                    }

                    // Catch-all: any remaining extension with a Coding value is kept with its own
                    // URL, so unrecognised coded extensions are carried along; extensions with
                    // other value types are dropped.
                    if (compositionExt.Value is Coding cocoOthers)
                    {
                        vosBundle.VosComposition.Codings.Add(new VosCoding
                        {
                            Code = cocoOthers.Code,
                            Display = cocoOthers.Display,
                            ExtensionUrl = compositionExt.Url,
                            System = cocoOthers.System,
                            Version = cocoOthers.Version
                        });
                    }
                }
            }

            // Only authors typed as PractitionerRole are used; with several, the last one
            // determines VosPractitionerRole.
            foreach (var fhirAuthor in fhirComposition.Author)
            {
                if (fhirAuthor.Type == VosComposition.TypeAutorPractitionerRole)
                {
                    // Unlike the caller's single-valued branches, these assignments do not consult
                    // NeedEntityRead and replace whatever the slot held before; the same holds for
                    // the custodian and subject below.
                    vosBundle.VosPractitionerRole = new VosPractitionerRole { Identifier = GetIdFromResourceReference(fhirAuthor) };
                }
            }

            if (fhirComposition.Custodian != null)
            {
                vosBundle.VosOrganization = new VosOrganization { Identifier = GetIdFromResourceReference(fhirComposition.Custodian) };
            }

            // The subject is used only when its Reference text is set, while the custodian needs
            // just a non-null reference object.
            if (fhirComposition.Subject?.Reference != null)
            {
                vosBundle.VosPatient = new VosPatient { Identifier = GetIdFromResourceReference(fhirComposition.Subject) };
            }

            // Each section is located as the first section with a coding matching the section
            // system and code; only that section is read even if several share the code.
            var sectionAllergyAndIntolerance = fhirComposition.Section.FirstOrDefault(elem => elem.Code.Coding.Any(coding => coding.System == VosComposition.SystemUrlSection && coding.Code == VosComposition.CodingUrlSectionAllergien));
            if (sectionAllergyAndIntolerance != null && sectionAllergyAndIntolerance.Entry.Any())
            {
                foreach (var entry in sectionAllergyAndIntolerance.Entry)
                {
                    // Entries are routed by the resource type named in the reference; list kinds
                    // get an identifier-only item only if no item with that id exists yet, so an
                    // entry converted earlier in the bundle is not duplicated, and other types are
                    // ignored.
                    switch (GetTypeNameFromResourceReference(entry))
                    {
                        case "AllergyIntolerance":
                            if (!vosBundle.VosAllergyIntolerances.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosAllergyIntolerances.Add(new VosAllergyIntolerance { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                        case "Condition":
                            if (!vosBundle.VosConditions.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosConditions.Add(new VosCondition { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                        case "Coverage":
                            // Coverage checks for null rather than NeedEntityRead, so only the
                            // first Coverage reference is used and an existing coverage, loaded or
                            // not, is kept; continue moves on to the next section entry.
                            if (vosBundle.VosCoverage != null)
                            {
                                continue;
                            }

                            vosBundle.VosCoverage = new VosCoverage { Identifier = GetIdFromResourceReference(entry) };

                            break;
                        // Observation references go to the generic VosObservations list, not to
                        // the typed observation slots the caller fills.
                        case "Observation":
                            if (!vosBundle.VosObservations.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosObservations.Add(new VosObservation<object> { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                    }
                }
            }

            // From this section only DocumentReference references are taken, each id once.
            var sectionMedikationOTC = fhirComposition.Section.FirstOrDefault(elem => elem.Code.Coding.Any(coding => coding.System == VosComposition.SystemUrlSection && coding.Code == VosComposition.CodingUrlSectionMedikationVerordnung));
            if (sectionMedikationOTC != null && sectionMedikationOTC.Entry.Any())
            {
                foreach (var entry in sectionMedikationOTC.Entry)
                {
                    if (GetTypeNameFromResourceReference(entry) == "DocumentReference" &&
                        !vosBundle.VosDocumentReferences.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                    {
                        vosBundle.VosDocumentReferences.Add(new VosDocumentReference { Identifier = GetIdFromResourceReference(entry) });
                    }
                }
            }

            var sectionMedikationsliste = fhirComposition.Section.FirstOrDefault(elem => elem.Code.Coding.Any(coding => coding.System == VosComposition.SystemUrlSection && coding.Code == VosComposition.CodingUrlSectionMedikationsliste));
            if (sectionMedikationsliste != null && sectionMedikationsliste.Entry.Any())
            {
                foreach (var entry in sectionMedikationsliste.Entry)
                {
                    switch (GetTypeNameFromResourceReference(entry))
                    {
                        // Medication references become free-text items here because their profile
                        // is unknown until the Medication entry itself is converted; the caller
                        // then removes PZN and Diga medications from this list.
                        case "Medication":
                            if (!vosBundle.VosMedicationFreeTexts.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosMedicationFreeTexts.Add(new VosMedicationFreeText { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                        case "MedicationRequest":
                            if (!vosBundle.VosMedicationRequests.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosMedicationRequests.Add(new VosMedicationRequest { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                        case "MedicationStatement":
                            if (!vosBundle.VosMedicationStatements.Any(elem => elem.Identifier == GetIdFromResourceReference(entry)))
                            {
                                vosBundle.VosMedicationStatements.Add(new VosMedicationStatement { Identifier = GetIdFromResourceReference(entry) });
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Wandelt eine <see cref="AllergyIntolerance"/> in eine <see cref="VosAllergyIntolerance"/>
        /// </summary>
        /// <param name="fhirAllergyIntolerance">Die zu konvertierende AllergyIntolerance</param>
        /// <returns></returns>
        public VosAllergyIntolerance VosAllergyIntolerance(AllergyIntolerance fhirAllergyIntolerance)
        {
            // Maps only the id and the code's text; IsLoaded is set to true so single-valued and
            // merge logic treat the result as a full conversion, and a missing Code leaves
            // Description null.
            try
            {
                var voAllergyIntolerance = new VosAllergyIntolerance
                {
                    Identifier = fhirAllergyIntolerance.Id,
                    IsLoaded = true,
                    Description = fhirAllergyIntolerance.Code?.Text
                };

                return voAllergyIntolerance;
            }
            catch (Exception regularEx)
            {
                // A null argument fails on the Id access and is rethrown wrapped; the ?. keeps the
                // message from failing, leaving the id blank.
                throw new Exception($"Beim Konvertieren von fhirAllergyIntolerance (ID = {fhirAllergyIntolerance?.Id}) in {nameof(VosAllergyIntolerance)} ist ein Fehler aufgetreten:{Environment.NewLine}{regularEx.Message}", regularEx);
            }
        }
    }
}
