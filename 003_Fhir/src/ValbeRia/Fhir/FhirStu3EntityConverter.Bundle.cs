using Hl7.Fhir.Model;

using System;
using System.Collections.Generic;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Stu3;
using ValbeRia.Fhir.Entities.Stu3.Base;
using static Hl7.Fhir.Model.Bundle;
using static Hl7.Fhir.Model.Composition;
using VosCoverage = ValbeRia.Fhir.Entities.Stu3.VosCoverage;
using VosPractitioner = ValbeRia.Fhir.Entities.Stu3.VosPractitioner;
using VosPractitionerRole = ValbeRia.Fhir.Entities.Stu3.VosPractitionerRole;

namespace ValbeRia.Fhir;

public partial class FhirStu3EntityConverter
{
    /// <summary>
    /// Konvertiert VosBundlePvsVos in Bundle.
    /// </summary>
    /// <returns>Bundle</returns>
    public Bundle FhirBundle(VosBundlePvsVos vosBundle)
    {
        // The issuing practitioner always becomes the first section entry and is added without the
        // empty check. Every later entity is added only when it is present and not empty.
        List<ResourceReference> compositionSectionEntries = new()
        {
            new ResourceReference{
                Reference = vosBundle.VosPractitionerIssuing.Reference
            }
        };

        // The order of these calls sets the order of the section entries in the output.
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPractitionerResponsible);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPractitionerRole);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatient);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosCoverage);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatientWeight);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatientHeight);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatientCreatinineValue);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatientPregnant);
        AddEntityToCompositionSectionEntry(compositionSectionEntries, vosBundle.VosPatientBreastFeeding);

        // The list properties of vosBundle must not be null. Empty elements inside them are
        // skipped by the helper.
        foreach (VosDocumentReference vosDocumentReference in vosBundle.VosDocumentReferences)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosDocumentReference);

        foreach (VosAllergyIntolerance vosAllergyIntolerance in vosBundle.VosPatientAllergyIntolerances)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosAllergyIntolerance);

        foreach (VosCondition vosCondition in vosBundle.VosPatientConditions)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosCondition);

        foreach (VosMedicationRequest vosMedicationRequest in vosBundle.VosMedicationRequests)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosMedicationRequest);

        foreach (VosMedication vosMedication in vosBundle.VosMedications)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosMedication);

        foreach (VosMedicationStatement vosMedicationStatement in vosBundle.VosMedicationStatements)
            AddEntityToCompositionSectionEntry(compositionSectionEntries, vosMedicationStatement);

        // The profile is written as a canonical with version. For example, profile P with
        // ProfileVersion 1.1 becomes "P|1.1".
        Bundle fhirBundle = new()
        {
            Id = vosBundle.Identifier,
            Meta = new Meta()
            {
                Profile = new List<string> {
                    $"{ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.Profile}|{vosBundle.ProfileVersion}" }
            },
            Type = Bundle.BundleType.Document,
            Entry = new List<EntryComponent>()
            {
                new EntryComponent
                {
                    // Entry holds only the Composition. The other resources appear only as
                    // references in its section and are not embedded here.
                    FullUrl = vosBundle.EntryComponentFullUrl,
                    Resource = new Composition()
                    {
                        Id = vosBundle.CompositionId,
                        Date = vosBundle.CompositionDate,
                        Title = vosBundle.CompositionTitle,
                        Status = CompositionStatus.Final,
                        // Primärsystem
                        Author = new List<ResourceReference>
                        {
                            new ResourceReference
                            {
                                // The two authors, primary-system user and device, are told apart
                                // only by the type code on their identifier.
                                Reference = vosBundle.VosUserPrimarySystem.Reference,
                                Identifier = new Identifier
                                {
                                    Type = new CodeableConcept()
                                    {
                                        Coding = new List<Coding>()
                                        {
                                            new Coding()
                                            {
                                                System = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType,
                                                Code = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.CodeAuthorTypeUserPrimarySystem
                                            }
                                        }
                                    }
                                }
                            },
                            // Device
                            new ResourceReference
                            {
                                Reference = vosBundle.VosDevice.Reference,
                                Identifier = new Identifier
                                {
                                    Type = new CodeableConcept()
                                    {
                                        Coding = new List<Coding>()
                                        {
                                            new Coding()
                                            {
                                                System = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.SystemUrlCompositionAuthorType,
                                                Code = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.CodeAuthorTypeDevice
                                            }
                                        }
                                    }
                                }
                            }
                        },
                        Custodian = new ResourceReference
                        {
                            Reference = vosBundle.VosOrganization.Reference
                        },
                        Section = new List<SectionComponent>()
                        {
                            new SectionComponent
                            {
                                // All references share a single section.
                                Entry = compositionSectionEntries
                            }
                        },
                        Subject = new ResourceReference
                        {
                            Extension = new List<Extension>
                            {
                                new Extension()
                                {
                                    Url = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.ExtensionUrlCallContext,
                                    Value = new CodeableConcept()
                                    {
                                        Coding = new List<Coding>()
                                        {
                                            new Coding()
                                            {
                                                // The call context is written as the numeric value
                                                // of the enum. A member with value 2 becomes "2".
                                                System = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.SystemUrlCallContext,
                                                Code = ((int)vosBundle.FhirCallContext).ToString()
                                            }
                                        }
                                    }
                                }
                            }
                        },
                        Type = new CodeableConcept()
                        {
                            Coding = new List<Coding>()
                            {
                                new Coding()
                                {
                                    System = VosEntity.SystemUrlLoincOrg,
                                    Code = ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos.CodeCompositionType
                                }
                            }
                        }
                    }
                }
            }
        };

        return fhirBundle;
    }

    /// <summary>
    /// Fügt den Entity in den SectionEntry hinzu.
    /// </summary>
    private void AddEntityToCompositionSectionEntry(List<ResourceReference> compositionSectionEntry, VosEntity vosEntity)
    {
        // Null or empty entities get no reference, so the section never points at resources with
        // no content.
        if ((vosEntity != null) && (vosEntity.IsEmpty == false))
        {
            compositionSectionEntry.Add(new ResourceReference
            {
                Reference = vosEntity.Reference
            });
        }
    }

    /// <summary>
    /// Konvertiert ein Fhir-Bundle in ein VosBundlePvsVos.
    /// </summary>
    /// <param name="fhirBundle">Das Fhir-Bundle, das konvertiert werden soll.</param>
    /// <returns> Das konvertierte VosBundlePvsVos.</returns>
    public VosBundlePvsVos VosBundlePvsVos(Bundle fhirBundle)
    {
        try
        {
            VosBundlePvsVos vosBundle = new();
            vosBundle.Identifier = fhirBundle.Id;

            foreach (EntryComponent entry in fhirBundle.Entry)
            {
                if (entry.Resource == null)
                    continue;

                // The dispatch uses the .NET class name, which matches the FHIR resource type
                // name. Unknown types are ignored. Because nothing follows the switch in the loop,
                // continue and break both just end this entry.
                switch (entry.Resource.GetType().Name)
                {
                    case "Composition":
                        {
                            // Only the first Composition is used. This depends on
                            // EntryComponentFullUrl staying empty until a Composition has been
                            // processed.
                            if (vosBundle.EntryComponentFullUrl.IsNullOrEmpty())
                                AddCompositionToVosBundle(ref vosBundle, entry.Resource as Composition, entry.FullUrl);

                            break;
                        }

                    case "Practitioner":
                        {
                            // While the user is not loaded, a practitioner becomes the user if its
                            // profile contains "Anwender" or its Id equals the Identifier already
                            // on VosUserPrimarySystem. An "Anwender" entry that arrives after the
                            // user is loaded is dropped and never added to VosPractitioners.
                            if (NeedEntityRead(vosBundle.VosUserPrimarySystem))
                            {
                                if ((CheckProfile(entry.Resource, "Anwender")) ||
                                    (vosBundle.VosUserPrimarySystem.Identifier == (entry.Resource as Practitioner).Id))
                                {
                                    vosBundle.VosUserPrimarySystem = VosUserPrimarySystem(entry.Resource as Practitioner);
                                    continue;
                                }
                            }

                            //  1 Anwender und (1..n) VosPractitioner
                            if (CheckProfile(entry.Resource, "Anwender"))
                                continue; // Ist (bereits) der Anwender/verantwortlich

                            // Matching is by Id. A later entry with the same Id replaces the
                            // earlier one in place, so the position of the first occurrence is
                            // kept.
                            int index = vosBundle.VosPractitioners.FindIndex(vosPractitioner =>
                                vosPractitioner.Identifier == (entry.Resource as Practitioner).Id);

                            if (index == -1)
                                vosBundle.VosPractitioners.Add(VosPractitioner(entry.Resource as Practitioner));
                            else
                                vosBundle.VosPractitioners[index] = VosPractitioner(entry.Resource as Practitioner);

                            break;
                        }

                    case "Device":
                        {
                            // Skipping depends on the converter marking its result IsLoaded. A
                            // later entry of the same type is then ignored, so the first one wins.
                            if (!NeedEntityRead(vosBundle.VosDevice)) continue;
                            vosBundle.VosDevice = VosDevice(entry.Resource as Device);
                            break;
                        }
                    case "Organization":
                        {
                            if (!NeedEntityRead(vosBundle.VosOrganization)) continue;
                            vosBundle.VosOrganization = VosOrganization(entry.Resource as Organization);
                            break;
                        }
                    case "PractitionerRole":
                        {
                            if (!NeedEntityRead(vosBundle.VosPractitionerRole)) continue;
                            vosBundle.VosPractitionerRole = VosPractitionerRole(entry.Resource as PractitionerRole);
                            break;
                        }
                    case "Patient":
                        {
                            if (!NeedEntityRead(vosBundle.VosPatient)) continue;
                            vosBundle.VosPatient = VosPatient(entry.Resource as Patient);
                            break;
                        }
                    case "Coverage":
                        {
                            if (!NeedEntityRead(vosBundle.VosCoverage)) continue;
                            vosBundle.VosCoverage = VosCoverage(entry.Resource as Coverage);
                            break;
                        }
                    case "Observation":
                        {
                            Observation fhirObservation = entry.Resource as Observation;

                            // Observations that GetObservationObject does not recognise return
                            // null, match no case and are dropped.
                            switch (GetObservationObject(fhirObservation))
                            {
                                case "VosObservationWeight":
                                    {
                                        if (!NeedEntityRead(vosBundle.VosPatientWeight)) continue;
                                        vosBundle.VosPatientWeight = VosPatientWeight(fhirObservation);
                                        break;
                                    }

                                case "VosObservationHeight":
                                    {
                                        if (!NeedEntityRead(vosBundle.VosPatientHeight)) continue;
                                        vosBundle.VosPatientHeight = VosPatientHeight(fhirObservation);
                                        break;
                                    }

                                case "VosObservationCreatinineValue":
                                    {
                                        if (!NeedEntityRead(vosBundle.VosPatientCreatinineValue)) continue;
                                        vosBundle.VosPatientCreatinineValue = VosPatientCreatinineValue(fhirObservation);
                                        break;
                                    }

                                case "VosObservationPregnant":
                                    {
                                        if (!NeedEntityRead(vosBundle.VosPatientPregnant)) continue;
                                        vosBundle.VosPatientPregnant = VosPatientPregnant(fhirObservation);
                                        break;
                                    }

                                case "VosObservationBreastFeeding":
                                    {
                                        if (!NeedEntityRead(vosBundle.VosPatientBreastFeeding)) continue;
                                        vosBundle.VosPatientBreastFeeding = VosPatientBreastFeeding(fhirObservation);
                                        break;
                                    }
                            }

                            break;
                        }

                    case "DocumentReference":
                        {
                            // Same replace-by-Id rule as for practitioners, and likewise for the
                            // lists below.
                            int index = vosBundle.VosDocumentReferences.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosDocumentReferences.Add(VosDocumentReference(entry.Resource as DocumentReference));
                            else
                                vosBundle.VosDocumentReferences[index] = VosDocumentReference(entry.Resource as DocumentReference);
                            break;
                        }

                    case "AllergyIntolerance":
                        {
                            int index = vosBundle.VosPatientAllergyIntolerances.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosPatientAllergyIntolerances.Add(VosPatientAllergyIntolerance(entry.Resource as AllergyIntolerance));
                            else
                                vosBundle.VosPatientAllergyIntolerances[index] = VosPatientAllergyIntolerance(entry.Resource as AllergyIntolerance);
                            break;
                        }

                    case "Condition":
                        {
                            int index = vosBundle.VosPatientConditions.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosPatientConditions.Add(VosPatientCondition(entry.Resource as Condition));
                            else
                                vosBundle.VosPatientConditions[index] = VosPatientCondition(entry.Resource as Condition);
                            break;
                        }

                    case "MedicationRequest":
                        {
                            int index = vosBundle.VosMedicationRequests.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosMedicationRequests.Add(VosMedicationRequest(entry.Resource as MedicationRequest));
                            else
                                vosBundle.VosMedicationRequests[index] = VosMedicationRequest(entry.Resource as MedicationRequest);
                            break;
                        }

                    case "Medication":
                        {
                            int index = vosBundle.VosMedications.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosMedications.Add(VosMedication(entry.Resource as Medication));
                            else
                                vosBundle.VosMedications[index] = VosMedication(entry.Resource as Medication);
                            break;
                        }

                    case "MedicationStatement":
                        {
                            int index = vosBundle.VosMedicationStatements.FindIndex(elem => elem.Identifier == entry.Resource.Id);

                            if (index == -1)
                                vosBundle.VosMedicationStatements.Add(VosMedicationStatement(entry.Resource as MedicationStatement));
                            else
                                vosBundle.VosMedicationStatements[index] = VosMedicationStatement(entry.Resource as MedicationStatement);
                            break;
                        }
                }
            }

            return vosBundle;
        }
        catch (Exception ex)
        {
            // Any failure, including a null bundle, reaches the caller as a plain Exception
            // wrapping the original.
            throw new Exception($"Beim Konvertieren fhirBundle (ID = {fhirBundle?.Id}) in vosBundlePvsVos ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
        }
    }

    /// <summary>
    /// Überprüft die Profilklasse.
    /// </summary>
    bool CheckProfile(Resource resource, string profile)
    {
        // The match is a case-sensitive substring search, so "Anwender" matches any profile URL
        // that contains it anywhere.
        bool isFound = false;

        if (resource.Meta?.Profile != null)
        {
            foreach (string value in resource.Meta.Profile)
            {
                if (value.IndexOf(profile) > -1)
                {
                    isFound = true;
                    break;
                }
            }
        }

        return isFound;
    }

    /// <summary>
    /// Es braucht nur einmal gelesen zu werden.
    /// </summary>
    bool NeedEntityRead(VosEntity vosEntity)
    {
        // The entity counts as still to be read when it is null or not yet IsLoaded.
        return (vosEntity == null) || (vosEntity.IsLoaded == false);
    }

    /// <summary>
    /// Ermittelt die Bezeichnung des benötigten VosObservation-Objekts.
    /// </summary>
    /// <param name="fhirObservation">Observation-Quellobjekt</param>
    /// <returns>Bezeichung des Profiles</returns>
    public string GetObservationObject(Observation fhirObservation)
    {
        // Exactly two codings are required: one LOINC and one body-characteristics code. Their
        // order does not matter, and a third coding makes the observation unrecognised.
        if (fhirObservation.Code?.Coding == null || fhirObservation.Code.Coding.Count != 2)
            return null;

        var codings = fhirObservation.Code.Coding;

        // The returned names must match the case labels in VosBundlePvsVos, or the observation is
        // silently dropped. If several kinds match, the first check in this order wins.
        if (codings.Any(item => item.System == VosEntity.SystemUrlLoincOrg && item.Code == VosObservationWeight.CodeObservationLoincOrg))
        {
            if (codings.Any(item => item.System == "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen" && item.Code == VosObservationWeight.CodeObservationBodyCharacteristics))
            {
                return "VosObservationWeight";
            }
        }

        if (codings.Any(item => item.System == VosEntity.SystemUrlLoincOrg && item.Code == VosObservationHeight.CodeObservationLoincOrg))
        {
            if (codings.Any(item => item.System == "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen" && item.Code == VosObservationHeight.CodeObservationBodyCharacteristics))
            {
                return "VosObservationHeight";
            }
        }

        if (codings.Any(item => item.System == VosEntity.SystemUrlLoincOrg && item.Code == VosObservationCreatinineValue.CodeObservationLoincOrg))
        {
            if (codings.Any(item => item.System == "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen" && item.Code == VosObservationCreatinineValue.CodeObservationBodyCharacteristics))
            {
                return "VosObservationCreatinineValue";
            }
        }

        if (codings.Any(item => item.System == VosEntity.SystemUrlLoincOrg && item.Code == VosObservationPregnant.CodeObservationLoincOrg))
        {
            if (codings.Any(item => item.System == "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen" && item.Code == VosObservationPregnant.CodeObservationBodyCharacteristics))
            {
                return "VosObservationPregnant";
            }
        }

        if (codings.Any(item => item.System == VosEntity.SystemUrlLoincOrg && item.Code == VosObservationBreastFeeding.CodeObservationLoincOrg))
        {
            if (codings.Any(item => item.System == "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen" && item.Code == VosObservationBreastFeeding.CodeObservationBodyCharacteristics))
            {
                return "VosObservationBreastFeeding";
            }
        }

        return null;
    }
}
