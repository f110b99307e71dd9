/*
 * Converts between HL7 FHIR STU3 resources (Hapi-style Hl7.Fhir.Model types) and the Galsavan/Vos
 * entities, for practitioners, practitioner roles, organizations, addresses, devices,
 * primary-system users and human names. Most readers (the Vos* methods) start from a new Galsavan
 * object with Identifier taken from the resource Id and IsLoaded set, then copy coded fields by
 * matching extension URLs and identifier systems. Nested structures are delegated: practitioners
 * and primary-system users call VosHumanName, organizations call VosAddress. The writers
 * (FhirPractitionerRole, FhirDevice) produce the same URLs and code formats the readers look for,
 * so a value written and read back lands in the same field.
 */
using System;
using System.Collections.Generic;
using GalsavanFramework.Extensions;
using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.Stu3;
using System.Linq;
using Device = Hl7.Fhir.Model.Device;
using Identifier = Hl7.Fhir.Model.Identifier;
using Extension = Hl7.Fhir.Model.Extension;
using Address = Hl7.Fhir.Model.Address;
using Organization = Hl7.Fhir.Model.Organization;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Allgemeine FHIR STU3 Methoden
    /// </summary>
    public partial class FhirStu3EntityConverter
    {
        /// <summary>
        /// Base URL normalised by the constructor to end with a slash; it is not read anywhere in
        /// this part of the class.
        /// </summary>
        public string BaseUrl { get; private set; }
        public FhirStu3EntityConverter(string baseUrl)
        {
            BaseUrl = baseUrl?.EnsureEndsWith("/");
        }

        /// <summary>
        /// Konvertiert den <paramref name="fhirPractitioner"/> in den <see cref="GalsavanPractitioner"/>
        /// </summary>
        /// <param name="fhirPractitioner"></param>
        /// <returns></returns>
        public VosPractitioner VosPractitioner(Practitioner fhirPractitioner)
        {
            // Any failure inside the mapping, including a null fhirPractitioner, is rethrown below
            // as a single Exception carrying the resource Id and the inner message.
            try
            {
                // The object is built as a GalsavanPractitioner and handed back through the
                // VosPractitioner return type; Lanr is taken only from an identifier whose system
                // equals the LANR system URL.
                GalsavanPractitioner galsavanPractitioner = new GalsavanPractitioner
                {
                    Identifier = fhirPractitioner.Id,
                    IsLoaded = true,
                    Lanr = GetFirstFhirIdentifierValueBySystem(fhirPractitioner.Identifier, Entities.Stu3.VosPractitioner.SystemUrlLanr)
                };

                //HumanName
                if (fhirPractitioner.Name != null && fhirPractitioner.Name.Any())
                {
                    // Only the first HumanName is converted; further names on the resource are
                    // ignored.
                    galsavanPractitioner.HumanName = VosHumanName(fhirPractitioner.Name[0]);
                }

                //Telecom
                foreach (ContactPoint fhirTelecom in fhirPractitioner.Telecom)
                {
                    // Contact points without a system cannot be routed to a field, so they are
                    // skipped.
                    if (fhirTelecom.System == null)
                    {
                        continue;
                    }

                    // A continue inside this switch skips to the next contact point of the
                    // foreach, not just out of the switch.
                    switch (fhirTelecom.System)
                    {
                        case ContactPoint.ContactPointSystem.Phone:
                        {
                            // Empty phone values are dropped so the Phones list holds only usable
                            // numbers.
                            if (fhirTelecom.Value.IsNullOrEmpty())
                            {
                                continue;
                            }

                            // Phones accumulate: two phone entries "111" and "222" give a list of
                            // both, in resource order.
                            galsavanPractitioner.Phones.Add(fhirTelecom.Value);
                            break;
                        }
                        case ContactPoint.ContactPointSystem.Fax:
                        {
                            // Empty fax values are skipped and so never overwrite a fax set by an
                            // earlier entry.
                            if (fhirTelecom.Value.IsNullOrEmpty())
                            {
                                continue;
                            }

                            // Fax is a single field, so with several fax entries the last
                            // non-empty one wins.
                            galsavanPractitioner.Fax = fhirTelecom.Value;
                            break;
                        }
                        case ContactPoint.ContactPointSystem.Email:
                        {
                            // Empty email values are skipped in the same way as fax.
                            if (fhirTelecom.Value.IsNullOrEmpty())
                            {
                                continue;
                            }

                            // Last non-empty email wins: entries "a@x" then "b@x" leave Email as
                            // "b@x".
                            galsavanPractitioner.Email = fhirTelecom.Value;
            
                            break;
                        }

                        default:
                        {
                            // Other systems (pager, url, sms and so on) have no Galsavan field and
                            // are ignored.
                            continue;
                        }
                    }
                }
                
                //Qualification
                if (fhirPractitioner.Qualification != null)
                {
                    // Each qualification is classified on its own; later qualifications overwrite
                    // the type or job title set by earlier ones.
                    foreach (Practitioner.QualificationComponent qualification in fhirPractitioner.Qualification)
                    {
                        // IsQualificationType has already checked that the first coding carries
                        // the qualification-type system and an integer code defined in the enum,
                        // so the cast below yields a defined member; e.g. a code string of "3"
                        // becomes enum value 3 when 3 is defined.
                        if (IsQualificationType(qualification))
                        {
                            galsavanPractitioner.QualificationType = (GalsavanPractitionerQualificationType)qualification.Code.Coding[0].Code.ToInt32OrDefault(-1);
                        }
                        else if(qualification.Code != null)
                        {
                            // Any qualification that is not a recognised type code falls back to
                            // its free text, which becomes the job title; a Code with no Text sets
                            // the title to null.
                            galsavanPractitioner.QualificationJobTitle = qualification.Code.Text;
                        }
                    }
                }

                //DoctorStemp
                galsavanPractitioner.DoctorStamp = fhirPractitioner.Text?.Div;

                // DoctorStamp, set just above, is the narrative XHTML div of the resource, or null
                // when the practitioner has no narrative.
                return galsavanPractitioner;
            }
            catch (Exception ex)
            {
                // fhirPractitioner?.Id keeps building the message possible when the input itself
                // was null.
                throw new Exception("Beim Konvertieren fhirPractitioner (Id = " + fhirPractitioner?.Id + ") in GalsavanPractitioner ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
        /// <summary>
        /// Returns true only when the first coding of the qualification code has the
        /// qualification-type system URL and an integer code that is a defined
        /// GalsavanPractitionerQualificationType value; codings after the first are never
        /// inspected.
        /// </summary>
        private bool IsQualificationType(Practitioner.QualificationComponent item)
        {
            if (item.Code == null)
            {
                return false;
            }

            if (item.Code.Coding == null)
            {
                return false;
            }

            if (!item.Code.Coding.Any())
            {
                return false;
            }

            if (item.Code.Coding[0].System != Entities.Stu3.VosPractitioner.SystemUrlQualificationType)
            {
                return false;
            }

            // A non-numeric code such as "abc" fails here and the qualification is then treated as
            // a job title by the caller.
            if (!int.TryParse(item.Code.Coding[0].Code, out int typ))
            {
                return false;
            }

            // Rejecting numbers outside the enum keeps the caller's cast from producing an
            // undefined enum value.
            if (!Enum.IsDefined(typeof(GalsavanPractitionerQualificationType), typ))
            {
                return false;
            }

            return true;
        }
        

        /// <summary>
        /// Konvertiert den <paramref name="galsavanPractitionerRole"/> in den <see cref="Hl7.Fhir.Model.PractitionerRole"/>
        /// </summary>
        /// <param name="galsavanPractitionerRole"></param>
        /// <returns></returns>
        public PractitionerRole FhirPractitionerRole(GalsavanPractitionerRole galsavanPractitionerRole)
        {
            // Builds the role directly from the Galsavan fields; unlike the readers it has no
            // try/catch, so a null argument throws a plain NullReferenceException.
            return new PractitionerRole
            {
                Id = galsavanPractitionerRole.Identifier,
                Meta = new Meta
                {
                    Profile = new[]{Entities.Stu3.VosPractitionerRole.Profile + "|" + galsavanPractitionerRole.ProfileVersion}
                },
                Practitioner = new ResourceReference
                {
                    Reference = galsavanPractitionerRole.PractitionerReference
                },
                Extension = new List<Extension>
                {
                    new()
                    {
                        // The flag state is written as a CodeableConcept extension whose URL and
                        // system match what VosPractitionerRole looks for when reading it back.
                        Url = Entities.Stu3.Base.VosEntity.ExtensionUrlFlagState,
                        Value = new CodeableConcept
                        {
                            Coding = new List<Coding>
                            {
                                new Coding
                                {
                                    // "D2" pads to two digits, e.g. FlagState 3 is written as
                                    // "03"; the reader's int.TryParse turns "03" back into 3.
                                    System = Entities.Stu3.Base.VosEntity.SystemUrlFlagState,
                                    Code = ((int)galsavanPractitionerRole.FlagState).ToString("D2")
                                }
                            }
                        }
                    }
                },
                Organization = new ResourceReference
                {
                    Identifier = new Identifier
                    {
                        System = GalsavanEntity.SystenUrlAsvNumber,
                        Value = galsavanPractitionerRole.AsvNumber
                    }
                }
            };
        }

        /// <summary>
        /// Konvertiert den <paramref name="fhitPractitionerRole"/> in den <see cref="GalsavanPractitionerRole"/>
        /// </summary>
        /// <param name="fhitPractitionerRole"></param>
        /// <returns></returns>
        public VosPractitionerRole VosPractitionerRole(PractitionerRole fhitPractitionerRole)
        {
            // Errors, including a null fhitPractitionerRole, are rewrapped below with the resource
            // Id.
            try
            {
                // Organization is referenced by ASV-number identifier rather than by a resource
                // reference, mirroring FhirPractitionerRole; a missing Organization passes a null
                // identifier to the lookup.
                GalsavanPractitionerRole galsavanPractitionerRole = new GalsavanPractitionerRole
                {
                    Identifier = fhitPractitionerRole.Id,
                    IsLoaded = true,
                    PractitionerIdentifier = GetIdFromResourceReference(fhitPractitionerRole.Practitioner),
                    AsvNumber = GetIdentifierValueBySystem(fhitPractitionerRole.Organization?.Identifier, GalsavanEntity.SystenUrlAsvNumber),
                };

                //FlagState
                if (fhitPractitionerRole.Extension != null && fhitPractitionerRole.Extension.Any())
                {
                    // FlagState stays at its default unless an extension passes every check below;
                    // with several valid flag-state extensions the last one wins.
                    foreach (Extension extension in fhitPractitionerRole.Extension)
                    {
                        if (extension.Url != Entities.Stu3.Base.VosEntity.ExtensionUrlFlagState)
                        {
                            continue;
                        }

                        // The pattern match both filters out other value types and gives a typed
                        // variable for the following checks.
                        if(extension.Value is not CodeableConcept codeableConcept)
                        {
                            continue;
                        }

                        if (codeableConcept.Coding == null || !codeableConcept.Coding.Any())
                        {
                            continue;
                        }

                        // Only the first coding is checked, matching the single coding written by
                        // FhirPractitionerRole.
                        Coding coding = codeableConcept.Coding[0];
                        if(coding.System != Entities.Stu3.Base.VosEntity.SystemUrlFlagState)
                        {
                            continue;
                        }

                        // A non-numeric code is skipped rather than failing the whole conversion.
                        if (int.TryParse(coding.Code, out int typ) == false)
                        {
                            continue;
                        }

                        // Numbers that are not defined GalsavanFlagState members are ignored, so
                        // an unknown code such as "99" leaves the previous FlagState unchanged.
                        if (Enum.IsDefined(typeof(GalsavanFlagState), typ))
                        {
                            galsavanPractitionerRole.FlagState = (GalsavanFlagState)typ;
                        }
                    }
                }


                // PractitionerIdentifier was filled by GetIdFromResourceReference from the
                // practitioner reference.
                return galsavanPractitionerRole;
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Konvertieren fhitPractitionerRole (Id = " + fhitPractitionerRole?.Id + ") in GalsavanPractitionerRole ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }


        #region Organization
    
        /// <summary>
        /// Konvertiert den <paramref name="fhirOrganization"/> in den <see cref="GalsavanOrganization"/>
        /// </summary>
        /// <param name="fhirOrganization"></param>
        /// <returns></returns>
        public VosOrganization VosOrganization(Organization fhirOrganization)
        {
            // Any failure, including a null fhirOrganization, is rewrapped below with the
            // organization Id.
            try
            {
                // Bsnr comes only from an identifier with the BSNR system URL; Name is copied as
                // is.
                var galsavanOrganization = new GalsavanOrganization
                {
                    Identifier = fhirOrganization.Id,
                    IsLoaded = true,
                    Bsnr = GetFirstFhirIdentifierValueBySystem(fhirOrganization.Identifier, Entities.Stu3.VosOrganization.SystemUrlBsnr),
                    Name = fhirOrganization.Name,
                };

                //Address
                if (fhirOrganization.Address.Any())
                {
                    // Only the first address is converted, through VosAddress, whose own wrapped
                    // exception propagates into the catch below.
                    galsavanOrganization.Address = VosAddress(fhirOrganization.Address[0]);
                }

                //Telcom
                foreach (ContactPoint fhirTelecom in fhirOrganization.Telecom)
                {
                    // Contact points without a system are skipped.
                    if (fhirTelecom.System == null)
                    {
                        continue;
                    }

                    // Unlike the practitioner mapping there is no empty-value check, and Phone is
                    // a single field, so for each system the last entry wins even if its value is
                    // empty.
                    switch (fhirTelecom.System)
                    {
                        case ContactPoint.ContactPointSystem.Phone:
                        {
                            galsavanOrganization.Phone = fhirTelecom.Value;
                            break;
                        }
                        case ContactPoint.ContactPointSystem.Fax:
                        {
                            galsavanOrganization.Fax = fhirTelecom.Value;
                            break;
                        }
                        case ContactPoint.ContactPointSystem.Email:
                        {
                            galsavanOrganization.Email = fhirTelecom.Value;
                            break;
                        }

                        default:
                        {
                            // Unknown systems are skipped to the next contact point.
                            continue;
                        }
                    }
                }

                //return
                return galsavanOrganization;
            }
            catch (Exception ex)
            {
                // fhirOrganization?.Id keeps the message buildable when the input was null.
                throw new Exception("Beim Konvertieren fhirOrganization (Id = " + fhirOrganization?.Id + ") in galsavanOrganisation ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Konvertiert die Fhir Adresse in das GalsavanAdresse
        /// </summary>
        /// <param name="fhirAddress"></param>
        /// <returns></returns>
        public VosAddress VosAddress(Address fhirAddress)
        {
            // A failure inside, including a null fhirAddress, is rethrown with a generic message
            // since addresses carry no Id.
            try
            {
                // Text keeps the free-form address, while the structured fields below come from
                // line extensions and the address parts.
                var galsavanAddress = new GalsavanAddress
                {
                    Text = fhirAddress.Text
                };

                //Street and housenumber
                var lines = fhirAddress.LineElement;
                
                // Use and Type are copied straight across as the FHIR values.
                galsavanAddress.Use = fhirAddress.Use;
                galsavanAddress.Type = fhirAddress.Type;
                // Every line is kept in Lines, and its extensions may additionally supply the
                // structured street parts.
                foreach (FhirString line in lines)
                {
                    // ToString on the FhirString yields the line text, e.g. "Hauptstr. 5".
                    galsavanAddress.Lines.Add(line.ToString());

                    // Extensions are matched by URL; if several lines carry the same kind, the
                    // later line overwrites the earlier value, and an extension with a null Value
                    // throws here and is wrapped by the catch.
                    foreach (Extension extension in line.Extension)
                    {
                        if (extension.Url == GalsavanEntity.AddressExtensionUrlStreet)
                        {
                            // For a line "Hauptstr. 5" with street and house-number extensions,
                            // Street becomes "Hauptstr." and HouseNumber "5", taken from the
                            // extension values, not from the line text.
                            galsavanAddress.Street = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlHouseNumber)
                        {
                            galsavanAddress.HouseNumber = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlSuffix)
                        {
                            galsavanAddress.AddressSuffix = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlPostBox)
                        {
                            // A post-box extension fills PoBox independently of the street fields.
                            galsavanAddress.PoBox = extension.Value.ToString();
                        }
                    }
                }

                //State, ZipCode, City, CountryCode
                galsavanAddress.State = fhirAddress.State;
                // PostalCode is stored as ZipCode; City and Country follow the same one-to-one
                // copy.
                galsavanAddress.ZipCode = fhirAddress.PostalCode;
                galsavanAddress.City = fhirAddress.City;
                // Country is copied unchanged into CountryCode, with no check of its format.
                galsavanAddress.CountryCode = fhirAddress.Country;

                // Fields whose FHIR counterpart is absent stay null.
                return galsavanAddress;
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Konvertieren fhirAddress in galsavanAddress ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        #endregion

        #region Device
        /// <summary>
        /// Konvertiert den <paramref name="galsavanDevice"/> in den <see cref="Device"/>
        /// </summary>
        /// <param name="galsavanDevice"></param>
        /// <returns></returns>
        public Resource FhirDevice(GalsavanDevice galsavanDevice)
        {
            // Extension starts as an empty list so the NASHIP extension can be added below without
            // a null check.
            Device fhirDevice =  new Device
            {
                Id = galsavanDevice.Identifier,
                Meta = new Meta
                {
                    Profile = new[] {Entities.Stu3.VosDevice.Profile + "|" + galsavanDevice.ProfileVersion}
                },
                Extension = new List<Extension>()
            };

            // The primary-system identifier is emitted only when present, so an empty value
            // produces no Identifier element at all.
            if (galsavanDevice.PrimarySystemIdentifier.IsNullOrEmpty() == false)
            {
                fhirDevice.Identifier = new List<Identifier>()
                {

                    new Identifier()
                    {
                        // This system URL is the one VosDevice matches when reading the identifier
                        // back.
                        System = Entities.Stu3.VosDevice.SystemUrlPrimarySystemIdentifier,
                        Value = galsavanDevice.PrimarySystemIdentifier
                    }
                };
            }

            // The NASHIP check number is stored as an Identifier inside an extension; VosDevice
            // reads it back from the same URL and system.
            if (galsavanDevice.NashipCheckNumber.IsNullOrEmpty() == false)
            {
                fhirDevice.Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosDevice.ExtensionUrlNashipCheckNumber,
                    Value = new Identifier
                    {
                        System = Entities.Stu3.VosDevice.SystemUrlNashipCheckNumber,
                        Value = galsavanDevice.NashipCheckNumber
                    }
                });
            }

            // Returned as the general Resource type; callers needing Device members must cast.
            return fhirDevice;
        }

        /// <summary>
        /// Konvertiert den <paramref name="fhirDevice"/> in den <see cref="GalsavanDevice"/>
        /// </summary>
        /// <param name="fhirDevice"></param>
        /// <returns></returns>
        public VosDevice VosDevice(Device fhirDevice)
        {
            // Any failure, including a null fhirDevice, is rewrapped below with the device Id.
            try
            {
                GalsavanDevice galsavanDevice = new GalsavanDevice
                {
                    Identifier = fhirDevice.Id,
                    IsLoaded = true
                };

                // Only extensions with the NASHIP URL and an Identifier value are read; the last
                // such extension wins.
                foreach (Extension extension in fhirDevice.Extension)
                {
                    if(extension.Url == Entities.Stu3.VosDevice.ExtensionUrlNashipCheckNumber)
                    {
                        if(extension.Value is Identifier identifier)
                        {
                            // GetIdentifierValueBySystem filters by the NASHIP system URL,
                            // mirroring the system written by FhirDevice.
                            galsavanDevice.NashipCheckNumber = GetIdentifierValueBySystem(identifier, Entities.Stu3.VosDevice.SystemUrlNashipCheckNumber);
                        }
                    }
                }

                // Identifiers with other systems are ignored; if several carry the primary-system
                // URL the last value wins.
                foreach (Identifier identifier in fhirDevice.Identifier)
                {
                    if(identifier.System == Entities.Stu3.VosDevice.SystemUrlPrimarySystemIdentifier)
                    {
                        galsavanDevice.PrimarySystemIdentifier = identifier.Value;
                    }
                }

                // Fields with no matching extension or identifier stay null.
                return galsavanDevice;
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Konvertieren fhirDevice (Id = " + fhirDevice?.Id + ") in galsavanDevice ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
        #endregion

        #region UserPrimarySystem

        /// <summary>
        /// Reads a Practitioner resource as a primary-system user: system URL and value are taken
        /// through GetFirstFhirIdentifierSystem and GetFirstFhirIdentifierValue without any system
        /// filter, unlike the LANR lookup in VosPractitioner.
        /// </summary>
        public VosUserPrimarySystem VosUserPrimarySystem(Practitioner fhirUserPrimarySystem)
        {
            try
            {
                GalsavanUserPrimarySystem galsavanUserPrimarySystem = new GalsavanUserPrimarySystem
                {
                    Identifier = fhirUserPrimarySystem.Id,
                    IsLoaded = true,
                    PrimarySystemUrl = GetFirstFhirIdentifierSystem(fhirUserPrimarySystem.Identifier),
                    PrimarySystemIdentifier = GetFirstFhirIdentifierValue(fhirUserPrimarySystem.Identifier)
                };

                //HumanName
                if (fhirUserPrimarySystem.Name != null && fhirUserPrimarySystem.Name.Any())
                {
                    // As for practitioners, only the first HumanName is converted.
                    galsavanUserPrimarySystem.HumanName = VosHumanName(fhirUserPrimarySystem.Name[0]);
                }

                return galsavanUserPrimarySystem;
            }
            catch (Exception ex)
            {
                // fhirUserPrimarySystem?.Id keeps the message buildable when the input was null.
                throw new Exception("Beim Konvertieren fhirUserPrimarySystem (Id = " + fhirUserPrimarySystem?.Id + ") in galsavanUserPrimarySystem ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }


        #endregion
        #region Human Name

        /// <summary>
        /// Konvertiert fhirHumanName in galsavanHumanName.
        /// </summary>
        /// <param name="fhirHumanName"></param>
        /// <returns></returns>
        public VosHumanName VosHumanName(HumanName fhirHumanName)
        {
            // Failures, including a null fhirHumanName or an unknown prefix qualifier name, are
            // rethrown with one generic message.
            try
            {
                var galsavanHumanName = new GalsavanHumanName();

                galsavanHumanName.Text = fhirHumanName.Text;

                // GetUse maps the FHIR use to the Galsavan enum by numeric value, falling back to
                // None.
                galsavanHumanName.Use = GetUse(fhirHumanName.Use);
       
                // All prefixes are joined with spaces, e.g. ["Dr.", "med."] gives the title "Dr.
                // med.".
                galsavanHumanName.Title = GetStringFromList(fhirHumanName.Prefix);

                // The part qualifier is read from extensions on the first prefix element only.
                galsavanHumanName.PrefixPartQualifier = GetPrefixPartQualifier(fhirHumanName.PrefixElement);

                if (fhirHumanName.Given != null)
                {
                    // Given names are appended in order to FirstNames, keeping any names already
                    // present.
                    fhirHumanName.Given.ToList().ForEach(item =>
                    {
                        galsavanHumanName.FirstNames.Add(item);
                    });
                }
             

                // Family holds the full family text; the extensions below split out its parts.
                galsavanHumanName.Family = fhirHumanName.Family;
                if (fhirHumanName.FamilyElement != null)
                {
                    // Extensions on the family element supply name addition, prefix word (such as
                    // "von") and bare last name; a later extension with the same URL overwrites an
                    // earlier one.
                    foreach (Extension extension in fhirHumanName.FamilyElement.Extension)
                    {
                        if (extension.Url == Entities.Stu3.VosHumanName.ExtensionUrlSuffix)
                        {
                            galsavanHumanName.NameAddition = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.HumanNameExtensionUrlPrefixWord)
                        {
                            galsavanHumanName.PrefixWord = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.HumanNameExtensionUrlLastName)
                        {
                            galsavanHumanName.LastName = extension.Value.ToString();
                        }
                    }
                }
                // Suffixes are joined with spaces like the prefixes; a null list leaves Suffix
                // null.
                galsavanHumanName.Suffix = GetStringFromList(fhirHumanName.Suffix);

                return galsavanHumanName;
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Konvertieren fhirHumanName in galsavanHumanName ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }


        /// <summary>
        /// Rückgabe der <see cref="GalsavanHumanNameUse"/> enum entsprechenden Wertes.
        /// </summary>
        /// <param name="nameUse"></param>
        /// <returns></returns>
        private GalsavanHumanNameUse GetUse(HumanName.NameUse? nameUse)
        {
            // None is the result both for a missing use and for a value with no matching Galsavan
            // member.
            var use = GalsavanHumanNameUse.None;

            if (nameUse.HasValue == false)
            {
                return use;
            }

            // The match is by integer value, so it relies on the two enums assigning the same
            // numbers; a FHIR use whose number n is defined in GalsavanHumanNameUse maps to the
            // member with n.
            if (Enum.IsDefined(typeof(GalsavanHumanNameUse), (int)nameUse.Value))
            {
                use = (GalsavanHumanNameUse)nameUse.Value;
            }

            return use;
        }

        /// <summary>
        /// Rückgabe eines Strings der die Werte der Enumerablen concateniert mit Leerzeichen.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private string GetStringFromList(IEnumerable<string> list)
        {
            // A null list gives null, while an empty list gives an empty string from string.Join.
            string value = null;

            if (list != null)
            {
                value = string.Join(" ", list);
            }

            return value;
        }
        /// <summary>
        /// Rückgabe der <see cref="GalsavanHumanNamePrefixPartQualifier"/> enum entsprechenden Wertes des prefix Extension Qualifier.
        /// </summary>
        /// <param name="prefixElement"></param>
        /// <returns></returns>
        private GalsavanHumanNamePrefixPartQualifier GetPrefixPartQualifier(List<FhirString> prefixElement)
        {
            // None is returned when there is no prefix, no extension list on the first prefix, or
            // no matching extension.
            var partQualifier = GalsavanHumanNamePrefixPartQualifier.None;

            if (prefixElement == null || prefixElement.Any() == false || prefixElement[0].Extension == null)
            {
                return partQualifier;
            }

            // Only the first prefix's extensions are read; with several qualifier extensions the
            // last one wins.
            foreach (Extension extension in prefixElement[0].Extension)
            {
                if (extension.Url != GalsavanEntity.HumanNameExtensionUrlEntityNamePartQualifier)
                {
                    continue;
                }

                if (extension.Value is FhirString value)
                {
                    // Enum.Parse matches the string against member names case-sensitively, so a
                    // value that is not a member name throws ArgumentException, which VosHumanName
                    // wraps.
                    partQualifier = (GalsavanHumanNamePrefixPartQualifier)Enum.Parse(typeof(GalsavanHumanNamePrefixPartQualifier),value.ToString());
                }
            }
            // A qualifier extension whose value is not a FhirString is ignored and leaves the
            // result at None.
            return partQualifier;
        }


        #endregion
    }
}
