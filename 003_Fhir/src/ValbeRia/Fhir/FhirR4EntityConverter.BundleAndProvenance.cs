/*
 * Converts between FHIR R4 objects of the Hl7.Fhir library and the entity classes in Entities.R4
 * for provenance records, human names and a transaction bundle. VosProvenanceEPrescription and
 * VosHumanName read incoming FHIR data into entities. FhirBundleGalsavanPvs goes the other way: it
 * builds an outgoing transaction Bundle and hands each entry's resource to a per-type converter
 * such as FhirProvenanceEPrescription. It writes fallback identifiers back into the entities it
 * receives before converting each one, so the converter gets the same identifier used in that
 * entry's FullUrl. BaseUrl, shared with the rest of the partial class, prefixes the link URL and
 * every entry FullUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalsavanFramework;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        /// <summary>
        /// Reads a FHIR Provenance into an entity by copying targets, codings and agent references.
        /// Absent or empty source lists are skipped instead of failing, so a bare Provenance yields
        /// an entity carrying only its Id and IsLoaded.
        /// </summary>
        public Entities.R4.VosProvenanceEPrescription VosProvenanceEPrescription(Provenance fhirProvenanceEPrescription)
        {
            var galsavanProvenanceEPrescription = new Entities.R4.VosProvenanceEPrescription()
            {
                Identifier = fhirProvenanceEPrescription.Id
               ,IsLoaded = true
            };

            #region Targets
            // The null-conditional plus == true treats a null Target list the same as an empty
            // one, so neither enters the loop.
            if (fhirProvenanceEPrescription.Target?.Any() == true)
            {
                foreach (var target in fhirProvenanceEPrescription.Target)
                {
                    galsavanProvenanceEPrescription.Targets.Add( new Entities.R4.Helper.VosProvenanceTarget()
                    {
                        ElementReference = target.Reference
                        ,Type = target.Type
                    });
                }
            }
            #endregion

            // The timestamp is kept as text, and FhirProvenanceEPrescription parses it back with
            // DateTimeOffset.TryParse, so the two methods must agree on the string format.
            galsavanProvenanceEPrescription.Recorded = fhirProvenanceEPrescription.Recorded.ToString();

            #region Codings
            // Activity codings go first into Codings, and the agent type and role codings below
            // are appended to the same list, so their order in Codings follows these regions.
            if (fhirProvenanceEPrescription.Activity?.Coding?.Any() == true)
            {
                foreach (var coding in fhirProvenanceEPrescription.Activity.Coding)
                {
                    galsavanProvenanceEPrescription.Codings.Add( new Entities.R4.Helper.VosCoding()
                    {
                        Code = coding.Code
                        ,Display = coding.Display
                        ,System = coding.System
                        ,Version = coding.Version
                    });
                }
            }
            #endregion

            #region Agent
            // Only the first agent that has a type coding in SystemUrlAgentType is used, and only
            // that coding's first match is copied; other agents' type codings are ignored.
            if( fhirProvenanceEPrescription.Agent?.Any( elem => elem.Type?.Coding?.Any( el => el.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentType ) == true ) == true )
            {
                var fhirAgent = fhirProvenanceEPrescription.Agent.First( elem => elem.Type?.Coding?.Any( el => el.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentType ) == true );
                var coding = fhirAgent.Type.Coding.First( elem => elem.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentType );

                galsavanProvenanceEPrescription.Codings.Add( new Entities.R4.Helper.VosCoding()
                {
                    Code = coding.Code
                   ,Display = coding.Display
                   ,System = coding.System
                   ,Version = coding.Version
                });

                // The role is searched only on the agent selected above, not across all agents,
                // and again only the first matching coding is taken.
                if( fhirAgent.Role?.Any( elem => elem.Coding?.Any( el => el.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentRole ) == true ) == true )
                {
                    var codingRole = fhirAgent.Role.First( elem => elem.Coding?.Any( el => el.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentRole ) == true ).Coding.First( el => el.System == Entities.R4.VosProvenanceEPrescription.SystemUrlAgentRole );

                    galsavanProvenanceEPrescription.Codings.Add( new Entities.R4.Helper.VosCoding()
                    {
                        Code = codingRole.Code
                       ,Display = codingRole.Display
                       ,System = codingRole.System
                       ,Version = codingRole.Version
                    });
                }
            }
            #endregion

            #region WhoReference
            // If Who is null, the ?. chain yields null, and null == false is false, so agents
            // without a Who or with an empty reference are passed over; the first agent that
            // qualifies wins.
            if( fhirProvenanceEPrescription.Agent?.Any( elem => elem.Who?.Reference.IsNullOrEmpty() == false ) == true )
            {
                var fhirAgent = fhirProvenanceEPrescription.Agent.First( elem => elem.Who?.Reference.IsNullOrEmpty() == false );

                galsavanProvenanceEPrescription.WhoReference = fhirAgent.Who?.Reference;
            }
            #endregion

            #region OnBehalfOf
            // This search is independent of the WhoReference search, so OnBehalfOf may come from a
            // different agent than WhoReference.
            if( fhirProvenanceEPrescription.Agent?.Any( elem => elem.OnBehalfOf?.Reference.IsNullOrEmpty() == false ) == true )
            {
                var fhirAgent = fhirProvenanceEPrescription.Agent.First( elem => elem.OnBehalfOf?.Reference.IsNullOrEmpty() == false );

                galsavanProvenanceEPrescription.OnBehalfOf = fhirAgent.OnBehalfOf.Reference;
            }
            #endregion

            return galsavanProvenanceEPrescription;
        }

        /// <summary>
        /// Maps a FHIR HumanName into an entity, including name parts carried as extensions on the
        /// family element. Any exception, including one from a null fhirHumanName, is rethrown as a
        /// plain Exception whose message prepends fixed text to the inner message and keeps the
        /// original as InnerException.
        /// </summary>
        public Entities.R4.VosHumanName VosHumanName(HumanName fhirHumanName)
        {
            try
            {
                var dtoHumanName = new Entities.R4.VosHumanName();

                dtoHumanName.Text = fhirHumanName.Text;
                dtoHumanName.Use = fhirHumanName.Use;
                dtoHumanName.Title = GetStringFromList(fhirHumanName.Prefix);
                dtoHumanName.PrefixPartQualifier = GetPrefixPartQualifier(fhirHumanName.PrefixElement);

                // Given names are appended to FirstNames in their source order, and a null Given
                // list adds nothing.
                if (fhirHumanName.Given != null)
                    fhirHumanName.Given.ToList().ForEach(item => dtoHumanName.FirstNames.Add(item));

                dtoHumanName.Family = fhirHumanName.Family;

                if (fhirHumanName.FamilyElement != null)
                {
                    // Extensions are matched by exact URL, and unknown URLs are ignored. If the
                    // same URL appears twice, the later value overwrites the earlier one; a null
                    // Value throws and ends up in the catch below.
                    foreach (var extension in fhirHumanName.FamilyElement.Extension)
                    {
                        if (extension.Url == Entities.R4.VosHumanName.ExtensionUrlNameAddition)
                        {
                            dtoHumanName.NameAddition = extension.Value.ToString();
                        }
                        else if (extension.Url == Entities.R4.VosHumanName.HumanNameExtensionUrlPrefixWord)
                        {
                            dtoHumanName.PrefixWord = extension.Value.ToString();
                        }
                        else if (extension.Url == Entities.R4.VosHumanName.HumanNameExtensionUrlLastName)
                        {
                            dtoHumanName.LastName = extension.Value.ToString();
                        }
                    }
                }

                return dtoHumanName;
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Konvertieren von fhirHumanName in GalsavanHumanName ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds a transaction Bundle with one related link and one POST entry per document
        /// reference, medication request, medication and provenance. It mutates the input by
        /// assigning fallback identifiers to entities that have none.
        /// </summary>
        public Bundle FhirBundleGalsavanPvs(Entities.R4.VosBundleVosPvs galsavanBundleGalsavanPvs)
        {
            var bundle = new Bundle();
            // When the entity has no Identifier, a freshly generated GUID string becomes the
            // bundle Id.
            bundle.Id = galsavanBundleGalsavanPvs.Identifier ?? Create.Guid(GuidFormat.DigitsWithDashesNoBrackets);
            bundle.Type = Bundle.BundleType.Transaction;
            bundle.Link = new List<Bundle.LinkComponent>();
            bundle.Meta = new Meta
            {
                Profile = new List<string> { $"{Entities.R4.VosBundleVosPvs.Profile}|{galsavanBundleGalsavanPvs.ProfileVersion}" }
               ,LastUpdated = DateTime.Now
            };
            bundle.Timestamp = new DateTimeOffset(DateTime.Now);

            #region bundle.Link

            var link = new Bundle.LinkComponent();
            link.Relation = "related";
            // The related link points at the bundle stored under BundlePvsVosIdentifier and
            // carries a system-context extension whose nested extensions hold an identifier and,
            // optionally, a string.
            link.Url = $"{BaseUrl}Bundle/{galsavanBundleGalsavanPvs.BundlePvsVosIdentifier}";
            link.Extension = new List<Extension>();

            var extensionSystemKontext = new Extension();
            extensionSystemKontext.Url = Entities.R4.VosBundleVosPvs.ExtensionUrlSystemKontext;

            var extensionKontext = new List<Extension>();
            extensionKontext.Add( new Extension()
            {
                Url = Entities.R4.VosBundleVosPvs.ExtensionUrlNashipCheckNumber
               ,Value = new Identifier()
               {
                  System = Entities.R4.VosBundleVosPvs.SystemUrlNashipCheckNumber
                 ,Value = galsavanBundleGalsavanPvs.DeviceNashipCheckNumber
               }
            });

            extensionSystemKontext.Extension = extensionKontext;
            
            link.Extension.Add( extensionSystemKontext );

            // The optional identifier is appended to the same nested extension list as the
            // check-number identifier, after that list has already been attached to the link.
            if (!galsavanBundleGalsavanPvs.UserPrimarySystemPrimarySystemIdentifier.IsNullOrEmpty())
            {
                extensionSystemKontext.Extension.Add( new Extension()
                {
                    Url = Entities.R4.VosBundleVosPvs.ExtensionUrlUserPrimarySystemPrimarySystemIdentifier
                   ,Value = new FhirString(galsavanBundleGalsavanPvs.UserPrimarySystemPrimarySystemIdentifier)
                });
            }

            bundle.Link.Add(link);
            #endregion

            #region Bundle.Entry
            // The counter is built into temp before the empty check, so a fallback identifier
            // reflects the item's position, not a count of missing ones: for ["abc", ""], the
            // second item gets "2".
            int i = 1;

            foreach (var galsavanDocumentReference in galsavanBundleGalsavanPvs.DocumentReferences)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                // The fallback identifier is written back into the entity before conversion, so
                // the resource converter receives the identifier used in FullUrl.
                if (galsavanDocumentReference.Identifier.IsNullOrEmpty())
                {
                    galsavanDocumentReference.Identifier = temp;
                }
                entry.FullUrl = $"{BaseUrl}DocumentReference/{galsavanDocumentReference.Identifier}";
                entry.Resource = FhirDocumentReference(galsavanDocumentReference);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"DocumentReference"
                };
                bundle.Entry.Add(entry);
            }

            // Each resource type restarts numbering at 1, so fallback identifiers only need to
            // differ within one URL path segment.
            i = 1;

            foreach (var galsavanMedicationRequest in galsavanBundleGalsavanPvs.MedicationRequests)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                if (galsavanMedicationRequest.Identifier.IsNullOrEmpty())
                {
                    galsavanMedicationRequest.Identifier = temp;
                }
                entry.FullUrl = $"{BaseUrl}MedicationRequest/{galsavanMedicationRequest.Identifier}";
                entry.Resource = FhirMedicationRequest(galsavanMedicationRequest);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"MedicationRequest"
                };
                bundle.Entry.Add(entry);
            }

            i = 1;

            foreach (var galsavanMedicationFreeText in galsavanBundleGalsavanPvs.MedicationFreeTexts)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                if (galsavanMedicationFreeText.Identifier.IsNullOrEmpty())
                {
                    galsavanMedicationFreeText.Identifier = temp;
                }
                entry.FullUrl = $"{BaseUrl}Medication/{galsavanMedicationFreeText.Identifier}";
                entry.Resource = FhirMedication(galsavanMedicationFreeText);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"Medication"
                };
                bundle.Entry.Add(entry);
            }

            // The counter is not reset here or before the Diga loop, because free-text, PZN and
            // Diga medications share the Medication/ path. For example, two free-text items and
            // one PZN item, all without identifiers, become Medication/1, Medication/2 and
            // Medication/3.
            foreach (var galsavanMedicationPZN in galsavanBundleGalsavanPvs.MedicationPZNs)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                if (galsavanMedicationPZN.Identifier.IsNullOrEmpty())
                {
                    galsavanMedicationPZN.Identifier = temp;
                }
                entry.FullUrl =  $"{BaseUrl}Medication/{galsavanMedicationPZN.Identifier}";
                entry.Resource = FhirMedication(galsavanMedicationPZN);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"Medication"
                };
                bundle.Entry.Add(entry);
            }

            foreach (var galsavanMedicationDiga in galsavanBundleGalsavanPvs.MedicationDigas)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                if (galsavanMedicationDiga.Identifier.IsNullOrEmpty())
                {
                    galsavanMedicationDiga.Identifier = temp;
                }
                entry.FullUrl = $"{BaseUrl}Medication/{galsavanMedicationDiga.Identifier}";
                entry.Resource = FhirMedication(galsavanMedicationDiga);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"Medication"
                };
                bundle.Entry.Add(entry);
            }

            i = 1;

            foreach (var galsavanProvenanceEPrescription in galsavanBundleGalsavanPvs.ProvenanceEPrescriptions)
            {
                string temp = (i++).ToString();
                var entry = new Bundle.EntryComponent();
                if (galsavanProvenanceEPrescription.Identifier.IsNullOrEmpty())
                {
                    galsavanProvenanceEPrescription.Identifier = temp;
                }
                entry.FullUrl = $"{BaseUrl}Provenance/{galsavanProvenanceEPrescription.Identifier}";
                entry.Resource = FhirProvenanceEPrescription(galsavanProvenanceEPrescription);
                entry.Request = new Bundle.RequestComponent()
                {
                    Method = Bundle.HTTPVerb.POST
                   ,Url = $"Provenance"
                };
                bundle.Entry.Add(entry);
            }
            #endregion

            return bundle;
        }

        #region Provenance


        /// <summary>
        /// Builds a FHIR Provenance from an entity. The activity is always the fixed ActivityCode,
        /// and an agent is added only when WhoReference is set.
        /// </summary>
        private Provenance FhirProvenanceEPrescription(
            Entities.R4.VosProvenanceEPrescription galsavanProvenanceEPrescription)
        {
            Provenance.AgentComponent agent = null;

            var provenance = new Provenance();
            // This Id matches the FullUrl suffix that FhirBundleGalsavanPvs set on the same entity
            // just before calling here.
            provenance.Id = galsavanProvenanceEPrescription.Identifier;
            provenance.Meta = new Meta()
            {
                Profile = new List<string>() { $"{galsavanProvenanceEPrescription.Profile}|{galsavanProvenanceEPrescription.ProfileVersion}" }
               ,LastUpdated = DateTime.Now
            };
            provenance.Target = new List<ResourceReference>();
            foreach (var target in galsavanProvenanceEPrescription.Targets)
            {
                var resourceReference = new ResourceReference(target.ElementReference);
                // An empty Type is left off the reference instead of being emitted as an empty
                // value.
                if( !target.Type.IsNullOrEmpty() )
                {
                    resourceReference.Type = target.Type;
                }
                provenance.Target.Add(resourceReference);
            }
            // If Recorded cannot be parsed, including when it is empty, the Provenance is left
            // without a recorded time rather than throwing.
            if (DateTimeOffset.TryParse(galsavanProvenanceEPrescription.Recorded, out var recorded))
            {
                provenance.Recorded = recorded;
            }

            // The entity's Codings list is not consulted here, so codings read by
            // VosProvenanceEPrescription are not written back.
            provenance.Activity = new CodeableConcept()
            {
                Coding = new List<Coding>()
               {
                  new Coding()
                  {
                      Code = Entities.R4.VosProvenanceEPrescription.ActivityCode
                     ,System = Entities.R4.VosProvenanceEPrescription.SystemUrlActivity
                  }
               }
            };

            if (!galsavanProvenanceEPrescription.WhoReference.IsNullOrEmpty())
            {
                agent = agent ?? new Provenance.AgentComponent();

                agent.Who = new ResourceReference()
                {
                    Reference = galsavanProvenanceEPrescription.WhoReference
                };
                // OnBehalfOf is written only inside the WhoReference branch, so an entity with
                // OnBehalfOf but no WhoReference produces no agent at all.
                if( !galsavanProvenanceEPrescription.OnBehalfOf.IsNullOrEmpty() )
                {
                    agent.OnBehalfOf = new ResourceReference()
                    {
                        Reference = galsavanProvenanceEPrescription.OnBehalfOf
                    };
                }
            }

            // Agent remains null unless WhoReference was set, which keeps an empty agent out of
            // the resource.
            if (agent != null)
            {
                provenance.Agent.Add(agent);
            }

            return provenance;
        }
        #endregion
    }
}
