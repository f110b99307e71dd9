/*
 * Converts FHIR R4 resources (Observation, Organization, Patient, Address, Practitioner,
 * PractitionerRole) into the program's own entity objects. Each resource method creates a fresh
 * result carrying the resource Id as Identifier with IsLoaded set to true, then copies only
 * selected fields and ignores the rest. Organization and Patient hand their first address to
 * VosAddress, and Patient and Practitioner hand their first name to VosHumanName. The methods keep
 * no state between calls. Any exception is rethrown as a new Exception whose message names the
 * target type, the resource Id where one exists, and the original message, with the original kept
 * as inner exception.
 */
using System;
using System.Linq;
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir
{
    /// <summary>
    /// Konvertiert einen Fhir Entity (R4) in einen GalsavanEntity
    /// </summary>
    /// <remarks>
    /// Alle Referenzen werden hierbei nicht aufgelöst,
    /// d.h. falls z.B. in fhirPatient Observations aufgelöst wurden (ergo die Entities gültige Fhir-Entities
    /// in fhirPatient enthalten sind) so wird die Observation nicht in GalsavanPatient erscheinen!
    /// </remarks>
    public partial class FhirR4EntityConverter
    {
        /// <summary>
        /// Builds the creatinine observation from the observation's value element.
        /// </summary>
        public VosObservationCreatinineValue VosObservationCreatineValue(Observation fhirObservation)
        {
            // A null fhirObservation fails on the Id access in the initializer and lands in the
            // catch, where the null-conditional Id keeps the message itself from throwing.
            try
            {
                // Ergebnismenge
                var galsavanObservation = new GalsavanObservationCreatinineValue
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                // Only a Quantity value is taken; a missing value or any other value type leaves
                // Value at its default.
                if (fhirObservation.Value is Quantity quantity)
                {
                    // Only the number is copied; the unit and code of the Quantity are not carried
                    // over.
                    galsavanObservation.Value = quantity.Value;
                }

                return galsavanObservation;
            }
            catch (Exception ex)
            {
                // The original exception is kept as inner exception, and its message is appended
                // after a line break.
                throw new Exception($"Beim Konvertieren von fhirObservation (Id = {fhirObservation?.Id}) in GalsavanObservationCreatineValue ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Same pattern as the creatinine conversion: the Id is copied and only a Quantity value is
        /// used.
        /// </summary>
        public VosObservationHeight VosObservationHeight(Observation fhirObservation)
        {
            try
            {
                // Ergebnismenge
                var galsavanObservation = new GalsavanObservationHeight
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                // Any other value type, or no value, leaves Value unset.
                if (fhirObservation.Value is Quantity quantity)
                {
                    galsavanObservation.Value = quantity.Value;
                }

                return galsavanObservation;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirObservation (Id = {fhirObservation?.Id}) in GalsavanObservationHeight ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads a yes/no value, so it expects a FhirBoolean instead of a Quantity.
        /// </summary>
        public VosObservationPregnant VosObservationPregnant(Observation fhirObservation)
        {
            try
            {
                // Ergebnismenge
                var galsavanObservation = new GalsavanObservationPregnant
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                // Values of any other type are ignored.
                if (fhirObservation.Value is FhirBoolean fhirBoolean)
                {
                    // A FhirBoolean without a primitive value (for example one carrying only
                    // extensions) yields false through the null-coalescing default.
                    galsavanObservation.Value = fhirBoolean.Value ?? default;
                }

                return galsavanObservation;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirObservation (Id = {fhirObservation?.Id}) in GalsavanObservationPregnant ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Same pattern as the height conversion, taking the number from a Quantity value.
        /// </summary>
        public VosObservationWeight VosObservationWeight(Observation fhirObservation)
        {
            try
            {
                // Ergebnismenge
                var galsavanObservation = new GalsavanObservationWeight
                {
                    Identifier = fhirObservation.Id,
                    IsLoaded = true
                };

                if (fhirObservation.Value is Quantity quantity)
                {
                    // As with height, the Quantity unit is dropped, so the number alone is stored.
                    galsavanObservation.Value = quantity.Value;
                }

                return galsavanObservation;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirObservation (Id = {fhirObservation?.Id}) in GalsavanObservationWeight ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps an Organization, choosing its identifier by system URL and type coding and
        /// collecting name, first address and contact data.
        /// </summary>
        public VosOrganization VosOrganization(Organization fhirOrganization)
        {
            try
            {
                // Ergebnismenge
                var galsavanOrganization = new GalsavanOrganization
                {
                    Identifier = fhirOrganization.Id,
                    IsLoaded = true
                };

                // Each identifier is tested against five known kinds. Within one identifier the
                // first matching kind wins; across identifiers a later match overwrites an earlier
                // one, so with a BSNR identifier followed by an IKNR identifier the result holds
                // the IKNR value and type.
                foreach (var item in fhirOrganization.Identifier)
                {
                    // A match needs the identifier's System and at least one type coding whose
                    // code and system both match. The "== true" turns a null result from a missing
                    // Type or Coding into a non-match.
                    if (item.System == Entities.R4.VosOrganization.IdentifierSystemUrlBetriebsstaettennummer && item.Type?.Coding?.Any(elem => elem.Code == Entities.R4.VosOrganization.IdentifierTypeCodeBetriebsstaettennummer && elem.System == Entities.R4.VosOrganization.IdentifierTypeSystemUrlBetriebsstaettennummer) == true)
                    {
                        galsavanOrganization.OrganizationIdentifier = item.Value;
                        galsavanOrganization.OrganizationIdentifierType = GalsavanOrganizationIdentifierType.BSNR;
                        // The continue skips the remaining kind checks for this identifier.
                        continue;
                    }

                    if (item.System == Entities.R4.VosOrganization.IdentifierSystemUrlInstitutionskennzeichen && item.Type?.Coding?.Any(elem => elem.Code == Entities.R4.VosOrganization.IdentifierTypeCodeInstitutionskennzeichen && elem.System == Entities.R4.VosOrganization.IdentifierTypeSystemUrlInstitutionskennzeichen) == true)
                    {
                        galsavanOrganization.OrganizationIdentifier = item.Value;
                        galsavanOrganization.OrganizationIdentifierType = GalsavanOrganizationIdentifierType.IKNR;
                        continue;
                    }

                    if (item.System == Entities.R4.VosOrganization.IdentifierSystemUrlKzvAbrechnungsnummer && item.Type?.Coding?.Any(elem => elem.Code == Entities.R4.VosOrganization.IdentifierTypeCodeKzvAbrechnungsnummer && elem.System == Entities.R4.VosOrganization.IdentifierTypeSystemUrlKzvAbrechnungsnummer) == true)
                    {
                        galsavanOrganization.OrganizationIdentifier = item.Value;
                        galsavanOrganization.OrganizationIdentifierType = GalsavanOrganizationIdentifierType.KZVA;
                        continue;
                    }

                    // The Telematik ID goes into its own field, so it does not replace a BSNR,
                    // IKNR, KZVA or KSN value found in another identifier.
                    if (item.System == Entities.R4.VosOrganization.IdentifierSystemUrlTelematikId && item.Type?.Coding?.Any(elem => elem.Code == Entities.R4.VosOrganization.IdentifierTypeCodeTelematikId && elem.System == Entities.R4.VosOrganization.IdentifierTypeSystemUrlTelematikId) == true)
                    {
                        galsavanOrganization.TelematikId = item.Value;
                        continue;
                    }

                    // The last check needs no continue because the loop body ends right after it.
                    if (item.System == Entities.R4.VosOrganization.IdentifierSystemUrlStandortnummer && item.Type?.Coding?.Any(elem => elem.Code == Entities.R4.VosOrganization.IdentifierTypeCodeStandortnummer && elem.System == Entities.R4.VosOrganization.IdentifierTypeSystemUrlStandortnummer) == true)
                    {
                        galsavanOrganization.OrganizationIdentifier = item.Value;
                        galsavanOrganization.OrganizationIdentifierType = GalsavanOrganizationIdentifierType.KSN;
                    }
                }

                galsavanOrganization.Name = fhirOrganization.Name;

                // Only the first address is converted; further addresses are ignored.
                if (fhirOrganization.Address.Any())
                {
                    galsavanOrganization.Address = VosAddress(fhirOrganization.Address[0]);
                }

                // For each of phone, fax and email the last non-empty entry wins; other contact
                // systems are skipped.
                if (fhirOrganization.Telecom?.Any() == true)
                {
                    foreach (var item in fhirOrganization.Telecom)
                    {
                        switch (item.System)
                        {
                            case ContactPoint.ContactPointSystem.Phone:
                                // Empty values are skipped so they cannot overwrite a value found
                                // in an earlier entry.
                                if (item.Value.IsNullOrEmpty())
                                {
                                    // Inside the switch, continue moves on to the next telecom
                                    // entry of the enclosing foreach.
                                    continue;
                                }
                                galsavanOrganization.Phone = item.Value;
                                continue;

                            case ContactPoint.ContactPointSystem.Fax:
                                if (item.Value.IsNullOrEmpty())
                                {
                                    continue;
                                }
                                galsavanOrganization.Fax = item.Value;
                                continue;

                            case ContactPoint.ContactPointSystem.Email:
                                if (item.Value.IsNullOrEmpty())
                                {
                                    continue;
                                }
                                galsavanOrganization.Email = item.Value;
                                continue;

                            default:
                                continue;
                        }
                    }                    
                }

                return galsavanOrganization;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirOrganization (Id = {fhirOrganization?.Id}) in GalsavanOrganization ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps a Patient: patient number, insurance number with its identifier type, first name,
        /// gender, birth date, first address and contract id extension.
        /// </summary>
        public VosPatient VosPatient(Patient fhirPatient)
        {
            try
            {
                // Ergebnismenge
                var galsavanPatient = new GalsavanPatient
                {
                    Identifier = fhirPatient.Id,
                    IsLoaded = true
                };

                // Unlike the organization mapping, the first matching identifier wins here,
                // because each field is filled only while it is still empty.
                foreach (var item in fhirPatient.Identifier)
                {
                    // A patient-id identifier is recognised by a type coding with the expected
                    // system and code; the continue keeps it from also being taken as insurance
                    // number.
                    if (galsavanPatient.PatientId.IsNullOrEmpty() && item.Type?.Coding.Any(elem => elem.System == Entities.R4.VosPatient.SystemUrlPatientId && elem.Code == Entities.R4.VosPatient.CodePatientId) == true)
                    {
                        galsavanPatient.PatientId = item.Value;
                        continue;
                    }

                    // TryGetInsuranceIdentifierType decides whether an identifier is an insurance
                    // number and yields its type, which is stored together with the value.
                    if (galsavanPatient.InsuraceID.IsNullOrEmpty() && TryGetInsuranceIdentifierType(item, out GalsavanIdentifierType outIdentifierType))
                    {
                        galsavanPatient.InsuraceID = item.Value;
                        galsavanPatient.IdentifierType = outIdentifierType;
                    }
                }

                if (fhirPatient.Name != null && fhirPatient.Name.Any())
                {
                    // Only the first name entry is converted.
                    galsavanPatient.HumanName = VosHumanName(fhirPatient.Name[0]);
                }

                
                // The raw FHIR gender is always kept, including null when none is given.
                galsavanPatient.GenderFhir = fhirPatient.Gender;

                if (fhirPatient.Gender.HasValue)
                {
                    // Extra detail is read only for gender Other, and only from the first
                    // extension on the gender element, which must have the official-gender URL and
                    // carry a Coding; in any other case GenderOther stays unset.
                    if (fhirPatient.Gender.Value == AdministrativeGender.Other)
                    {
                        if (fhirPatient.GenderElement.Extension != null && fhirPatient.GenderElement.Extension.Any())
                        {
                            if (fhirPatient.GenderElement.Extension[0].Url == Entities.R4.VosPatient.ExtensionUrlGenderAmtlich)
                            {
                                if (fhirPatient.GenderElement.Extension[0].Value is Coding coding)
                                {
                                    galsavanPatient.GenderOther = new GalsavanCoding()
                                    {
                                        Code = coding.Code,
                                        Display = coding.Display,
                                        System = coding.System,
                                        Version = coding.Version,
                                        ExtensionUrl = fhirPatient.GenderElement.Extension[0].Url
                                    };
                                }
                            }
                        }
                    }
                }


                // The birth date is kept twice: converted to a partial date and as the original
                // FHIR string.
                galsavanPatient.Birthday = GalsavanEntityHelper.StringToPartialDate(fhirPatient.BirthDate);
                galsavanPatient.BirthdayFhir = fhirPatient.BirthDate;

                if (fhirPatient.Address.Any())
                {
                    // As with organizations, only the first address is used.
                    galsavanPatient.Address = VosAddress(fhirPatient.Address[0]);
                }

                if (fhirPatient.Extension != null && fhirPatient.Extension.Any())
                {
                    foreach (Extension extension in fhirPatient.Extension)
                    {
                        // The URL comparison ignores case by lowering both sides; a later matching
                        // extension with a string value overwrites an earlier one.
                        if (extension.Url.ToLower() == GalsavanEntity.PatientExtensionUrlWeldelorContractId.ToLower())
                        {
                                if (extension.Value is FhirString fhirString)
                                {
                                    galsavanPatient.WeldelorContractId = fhirString.ToString();
                                }
                        }
                    }
                }


                return galsavanPatient;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirPatient (ID = {fhirPatient?.Id}) in GalsavanPatient ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps one FHIR address, collecting the free-text lines and the structured parts that are
        /// carried as extensions on those lines.
        /// </summary>
        public VosAddress VosAddress(Address fhirAddress)
        {
            try
            {
                var resultGalsavanAddress = new GalsavanAddress();
                // LineElement gives the line elements themselves, whose extensions hold street,
                // house number, suffix and post box.
                var galsavanAddressLines = fhirAddress.LineElement;

                resultGalsavanAddress.Use = fhirAddress.Use;
                resultGalsavanAddress.Type = fhirAddress.Type;

                foreach (var item in galsavanAddressLines)
                {
                    // Empty line texts are left out of Lines, but the extensions of such a line
                    // are still read below.
                    if (!item.ToString().IsNullOrEmpty())
                    {
                        resultGalsavanAddress.Lines.Add(item.ToString());
                    }

                    // Each part is taken from whichever line carries it; if several lines carry
                    // the same part, the last one wins.
                    foreach (var extension in item.Extension)
                    {
                        if (extension.Url == GalsavanEntity.AddressExtensionUrlStreet)
                        {
                            // The extension value is stored through ToString, whatever its FHIR
                            // type.
                            resultGalsavanAddress.Street = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlHouseNumber)
                        {
                            resultGalsavanAddress.HouseNumber = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlSuffix)
                        {
                            resultGalsavanAddress.AddressSuffix = extension.Value.ToString();
                        }
                        else if (extension.Url == GalsavanEntity.AddressExtensionUrlPostBox)
                        {
                            resultGalsavanAddress.PoBox = extension.Value.ToString();
                        }
                    }
                }

                // Postal code, city and country are copied without change; Country ends up as
                // CountryCode.
                resultGalsavanAddress.ZipCode = fhirAddress.PostalCode;
                resultGalsavanAddress.City = fhirAddress.City;
                resultGalsavanAddress.CountryCode = fhirAddress.Country;

                return resultGalsavanAddress;

            }
            catch (Exception ex)
            {
                // An Address is not a resource and has no Id, so this message names only the
                // target type.
                throw new Exception("Beim Konvertieren von fhirAddress in GalsavanAddress ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps a Practitioner. All identifiers are copied, and qualifications are sorted into
        /// type, job title and ASV team number by the three local checks below.
        /// </summary>
        public VosPractitioner VosPractitioner(Practitioner fhirPractitioner)
        {
            // A qualification counts as a type only if its first coding has the type system URL
            // and a code that parses as Int32 and is a defined
            // GalsavanPractitionerQualificationType value; for example code "3" passes only if 3
            // is defined in that enum. Later codings are not looked at.
            bool IsQualificationType(Practitioner.QualificationComponent item)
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

                if (item.Code.Coding[0].System != Entities.R4.VosPractitioner.SystemUrlQualificationType)
                {
                    return false;
                }

                if (!Int32.TryParse(item.Code.Coding[0].Code, out Int32 qualificationTypeInt32))
                {
                    return false;
                }

                if (!Enum.IsDefined(typeof(GalsavanPractitionerQualificationType), qualificationTypeInt32))
                {
                    return false;
                }

                return true;
            }

            // A job title needs both the expected code and the expected system on the first
            // coding.
            bool IsQualificationJobTitle(Practitioner.QualificationComponent item)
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

                if (item.Code.Coding[0].Code != Entities.R4.VosPractitioner.CodeQualificationJobTitle)
                {
                    return false;
                }

                if (item.Code.Coding[0].System != Entities.R4.VosPractitioner.SystemUrlQualificationJobTitle)
                {
                    return false;
                }

                return true;
            }

            // An ASV team number needs only the expected system on the first coding; the code
            // itself is the number and is not checked.
            bool IsQualificationASVTeamNumber(Practitioner.QualificationComponent item)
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

                if (item.Code.Coding[0].System != Entities.R4.VosPractitioner.SystemUrlQualificationASVTeamNumber)
                {
                    return false;
                }

                return true;
            }

            try
            {
                // Ergebnismenge
                var galsavanPractitioner = new GalsavanPractitioner
                {
                    Identifier = fhirPractitioner.Id,
                    IsLoaded = true
                };

                // Every identifier is copied, unlike patient and organization, which keep only
                // recognised ones.
                foreach (var item in fhirPractitioner.Identifier)
                {
                    var galsavanIdentifier = new GalsavanIdentifier()
                    {
                        Use = item.Use,
                        System = item.System,
                        Value = item.Value
                    };

                    // Only the first type coding is kept, as TypeCode and TypeSystem.
                    if (item.Type?.Coding.Any() == true)
                    {
                        galsavanIdentifier.TypeCode = item.Type.Coding[0].Code;
                        galsavanIdentifier.TypeSystem = item.Type.Coding[0].System;
                    }

                    galsavanPractitioner.Identifiers.Add(galsavanIdentifier);
                }

                if (fhirPractitioner.Name != null && fhirPractitioner.Name.Any())
                {
                    galsavanPractitioner.HumanName = VosHumanName(fhirPractitioner.Name[0]);
                }

                if (fhirPractitioner.Qualification != null)
                {
                    // The checks run in order with else, so a qualification that counts as a type
                    // is not tested as job title or team number. If several qualifications match
                    // the same kind, the last one wins.
                    foreach (var item in fhirPractitioner.Qualification)
                    {
                        if (IsQualificationType(item))
                        {
                            // IsQualificationType has already shown that the code parses, so the
                            // -1 fallback of ToInt32OrDefault is not reached on this path.
                            galsavanPractitioner.QualificationType = (GalsavanPractitionerQualificationType)(item.Code?.Coding[0].Code.ToInt32OrDefault(-1));
                        }
                        else if (IsQualificationJobTitle(item))
                        {
                            // The job title comes from the free text of the CodeableConcept, not
                            // from the coding.
                            galsavanPractitioner.QualificationJobTitle = item.Code?.Text;
                        }
                        else if (IsQualificationASVTeamNumber(item))
                        {
                            galsavanPractitioner.QualificationASVTeamNumber = item.Code?.Coding[0].Code.ToString();
                        }
                    }
                }

                // The narrative XHTML is kept as the doctor stamp, with an empty string when the
                // resource has no narrative.
                galsavanPractitioner.DoctorStamp = fhirPractitioner.Text?.Div ?? String.Empty;

                return galsavanPractitioner;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirPractitioner (Id = {fhirPractitioner?.Id}) in GalsavanPractitioner ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }

        }

        /// <summary>
        /// Maps a PractitionerRole, setting only Id, IsLoaded and the ASV number.
        /// </summary>
        public VosPractitionerRole VosPractitionerRole(PractitionerRole fhitPractitionerRole)
        {
            try
            {
                // The ASV number is read from the identifier on the Organization reference, not
                // from a resolved Organization. When the reference is missing, null is passed on
                // to GetIdentifierValueBySystem.
                return new GalsavanPractitionerRole
                {
                    Identifier = fhitPractitionerRole.Id,
                    IsLoaded = true,
                    AsvNumber = GetIdentifierValueBySystem(fhitPractitionerRole.Organization?.Identifier, GalsavanEntity.SystenUrlAsvNumber)
                };
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhitPractitionerRole (ID = {fhitPractitionerRole?.Id}) in GalsavanPractitionerRole ist ein Fehler aufgetreten:" + Environment.NewLine + ex.Message, ex);
            }
        }
    }
}
