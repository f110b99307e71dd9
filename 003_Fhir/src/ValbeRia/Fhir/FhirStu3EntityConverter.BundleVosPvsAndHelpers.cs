/*
 * Converts between STU3 FHIR resources and internal entities for a transaction bundle of document
 * references, medication requests, medications and medication statements. It also holds shared
 * helpers for references, identifiers, codings, birth dates, qualifications and DiGA extensions.
 * FhirBundleVosPvs writes the system context onto the bundle's first link, and VosBundleVosPvs
 * reads it back from that same link, looking one nesting level deep. Both parsing methods wrap any
 * exception in a new Exception whose German message names the resource Id, keeping the original as
 * the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using Hl7.Fhir.Support;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Stu3;
using BaseVosEntity = ValbeRia.Fhir.Entities.Base.VosEntity;
using Stu3VosEntity = ValbeRia.Fhir.Entities.Stu3.Base.VosEntity;
using Bundle = Hl7.Fhir.Model.Bundle;
using DocumentReference = Hl7.Fhir.Model.DocumentReference;
using Extension = Hl7.Fhir.Model.Extension;
using FhirString = Hl7.Fhir.Model.FhirString;
using Identifier = Hl7.Fhir.Model.Identifier;
using Meta = Hl7.Fhir.Model.Meta;
using QualificationComponent = Hl7.Fhir.Model.Practitioner.QualificationComponent;
using ResourceReference = Hl7.Fhir.Model.ResourceReference;


namespace ValbeRia.Fhir
{
    public partial class FhirStu3EntityConverter
    {
        /// <summary>
        /// Converts only statements that are Active with Taken equal to Na; any other combination
        /// returns null instead of an entity. Failures anywhere, including unknown enum codes,
        /// surface as the wrapped exception at the end.
        /// </summary>
        public VosMedicationStatement VosMedicationStatement(Hl7.Fhir.Model.MedicationStatement fhirMedicationStatement)
        {
            try
            {
                if (fhirMedicationStatement.Status != Hl7.Fhir.Model.MedicationStatement.MedicationStatementStatus.Active || fhirMedicationStatement.Taken != Hl7.Fhir.Model.MedicationStatement.MedicationStatementTaken.Na)
                {
                    return null;
                }
                VosMedicationStatement vosMedicationStatement = new VosMedicationStatement { Identifier = fhirMedicationStatement.Id, IsLoaded = true };
                // A medication given inline as a CodeableConcept is ignored; only a reference
                // yields an identifier.
                if (fhirMedicationStatement.Medication is ResourceReference)
                {
                    vosMedicationStatement.MedicationIdentifier = GetIdFromResourceReference((ResourceReference)fhirMedicationStatement.Medication);
                }
                vosMedicationStatement.PatientIdentifier = GetIdFromResourceReference(fhirMedicationStatement.Subject);
                if (fhirMedicationStatement.Effective is Period)
                {
                    var period = (Period)fhirMedicationStatement.Effective;
                    DateTime fromDateTime;
                    // DateTime.TryParse uses the current culture. The end is tried only if the
                    // start parsed, so a period with an unparseable start keeps neither date.
                    if (DateTime.TryParse(period.Start, out fromDateTime))
                    {
                        vosMedicationStatement.EffectivePeriodStart = fromDateTime;
                        DateTime toDateTime;
                        if (DateTime.TryParse(period.End, out toDateTime))
                        {
                            vosMedicationStatement.EffectivePeriodEnd = toDateTime;
                        }
                    }
                }
                if (fhirMedicationStatement.Dosage != null)
                {
                    // Each dosage is handled on its own. One without Timing sets the free text.
                    // One with a timing code and a Quantity dose in the expected system sets one
                    // time-of-day slot. A later dosage for the same slot, or a later free text,
                    // overwrites the earlier one.
                    foreach (var item in fhirMedicationStatement.Dosage)
                    {
                        if (item.Timing == null)
                        {
                            vosMedicationStatement.DoseFreetext = item.Text;
                        }
                        else if (item.Timing.Code?.Coding != null && item.Timing.Code.Coding.Any() && item.Dose is Quantity)
                        {
                            var quantity = (Quantity)item.Dose;
                            if (quantity.System == BaseVosEntity.SystemUrlQuantity)
                            {
                                // Only the first coding's code is read, and Enum.Parse throws when
                                // it names no member of the timing enum.
                                var timingCode = (VosMedicationStatementTimingCode)Enum.Parse(typeof(VosMedicationStatementTimingCode), item.Timing.Code.Coding[0].Code);
                                string quantityCode = quantity.Code;
                                // The unit enum member is "Code" plus the quantity code, so "#" is
                                // first mapped to "Route" and becomes "CodeRoute". Any other code
                                // must match a member named "Code" plus that text, or Enum.Parse
                                // throws.
                                if (quantityCode == "#")
                                {
                                    quantityCode = "Route";
                                }
                                // Timing codes without a case here are parsed but leave the
                                // statement unchanged.
                                switch (timingCode)
                                {
                                    case VosMedicationStatementTimingCode.CM:
                                        vosMedicationStatement.DoseMorgensCode = (VosMedicationStatementDosisUnit)Enum.Parse(typeof(VosMedicationStatementDosisUnit), "Code" + quantityCode);
                                        vosMedicationStatement.DoseMorgensValue = quantity.Value;
                                        break;
                                    case VosMedicationStatementTimingCode.CD:
                                        vosMedicationStatement.DoseNoonCode = (VosMedicationStatementDosisUnit)Enum.Parse(typeof(VosMedicationStatementDosisUnit), "Code" + quantityCode);
                                        vosMedicationStatement.DoseNoonValue = quantity.Value;
                                        break;
                                    case VosMedicationStatementTimingCode.CV:
                                        vosMedicationStatement.DoseEveningsCode = (VosMedicationStatementDosisUnit)Enum.Parse(typeof(VosMedicationStatementDosisUnit), "Code" + quantityCode);
                                        vosMedicationStatement.DoseEveningsValue = quantity.Value;
                                        break;
                                    case VosMedicationStatementTimingCode.HS:
                                        vosMedicationStatement.DoseNightCode = (VosMedicationStatementDosisUnit)Enum.Parse(typeof(VosMedicationStatementDosisUnit), "Code" + quantityCode);
                                        vosMedicationStatement.DoseNightValue = quantity.Value;
                                        break;
                                }
                            }
                        }
                    }
                }
                // The medication-plan flag is read only from the first extension; the same URL at
                // a later position is not looked at.
                if (fhirMedicationStatement.Extension != null && fhirMedicationStatement.Extension.Any() && fhirMedicationStatement.Extension[0].Url == Stu3VosEntity.ExtensionUrlMpFlag)
                {
                    var value = fhirMedicationStatement.Extension[0].Value as FhirBoolean;
                    if (value != null)
                    {
                        vosMedicationStatement.MedicalPlanFlag = value.Value;
                    }
                }
                return vosMedicationStatement;
            }
            catch (Exception e)
            {
                // The inner message follows a line break in the new message, and the original
                // exception stays reachable as InnerException.
                throw new Exception("Beim Konvertieren fhirMedicationStatement (Id = " + fhirMedicationStatement?.Id + ") in vosMedicationStatement ist ein Fehler aufgetreten:" + Environment.NewLine + e.Message, e);
            }
        }

        /// <summary>
        /// Builds a transaction bundle. Id falls back to "new", and the profile is written as
        /// profile|version. Link[0], with relation "related", carries a system-context extension
        /// whose nested child holds the check-number identifier. Entries follow in a fixed order,
        /// each as a POST: document references, medication requests, medications, then medication
        /// statements.
        /// </summary>
        public Bundle FhirBundleVosPvs(VosBundleVosPvs vosBundleVosPvs)
        {
            var fhirBundle = new Bundle();
            fhirBundle.Id = vosBundleVosPvs.Identifier.IsNullOrEmpty() ? "new" : vosBundleVosPvs.Identifier;
            fhirBundle.Type = Bundle.BundleType.Transaction;
            fhirBundle.Link = new List<Bundle.LinkComponent>();
            fhirBundle.Meta = new Meta { Profile = new List<string> { Entities.Stu3.VosBundleVosPvs.Profile + "|" + vosBundleVosPvs.ProfileVersion } };
            fhirBundle.Link.Add(new Bundle.LinkComponent
            {
                Relation = "related",
                Url = vosBundleVosPvs.LinkUrl,
                Extension = new List<Extension>
                {
                    new Extension
                    {
                        Url = Entities.Stu3.VosBundleVosPvs.ExtensionUrlSystemKontext,
                        Extension = new List<Extension>
                        {
                            new Extension{ Url = Entities.Stu3.VosDevice.ExtensionUrlNashipCheckNumber, Value = new Identifier{System = Entities.Stu3.VosDevice.SystemUrlNashipCheckNumber, Value = vosBundleVosPvs.DeviceNashipCheckNumber}}
                        }
                    }
                }
            });

            // The system id and the user id go directly on Link[0], beside the system-context
            // extension rather than inside it; the reader finds them at that level.
            if (!vosBundleVosPvs.DevicePrimarySystemIdentifier.IsNullOrEmpty())
            {
                fhirBundle.Link[0].Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosBundleVosPvs.ExtensionUrlSystemId,
                    Value = new Identifier
                    {
                        System = Entities.Stu3.VosBundleVosPvs.ExtensionUrlSystemId,
                        Value = vosBundleVosPvs.DevicePrimarySystemIdentifier
                    }
                });
            }
            if (!vosBundleVosPvs.UserPrimarySystemPrimarySystemIdentifier.IsNullOrEmpty())
            {
                fhirBundle.Link[0].Extension.Add(new Extension
                {
                    Url = Entities.Stu3.VosBundleVosPvs.ExtensionUrlUserPrimarySystemPrimarySystemIdentifier,
                    Value = new FhirString(vosBundleVosPvs.UserPrimarySystemPrimarySystemIdentifier)
                });
            }

            // Each resource type restarts its own counter at 1. The counter advances for every
            // item, so an item without an identifier gets its position. For example, in a list
            // where only the second item lacks one, its FullUrl ends in "/2".
            var counter = 1;
            foreach (var vosDocumentReference in vosBundleVosPvs.DocumentReferences)
            {
                var fhirId = counter++.ToString();
                if (!vosDocumentReference.Identifier.IsNullOrEmpty())
                {
                    fhirId = vosDocumentReference.Identifier;
                }

                // FullUrl is BaseUrl plus the resource type and id, for example BaseUrl +
                // "DocumentReference/2". Request.Url holds only the type name, which
                // VosBundleVosPvs later matches on.
                fhirBundle.Entry.Add(new Bundle.EntryComponent
                {
                    FullUrl = BaseUrl + "DocumentReference/" + fhirId,
                    Resource = FhirDocumentReference(vosDocumentReference),
                    Request = new Bundle.RequestComponent
                    {
                        Method = Bundle.HTTPVerb.POST,
                        Url = "DocumentReference",
                    }
                });
            }

            counter = 1;
            foreach (var vosMedicationRequest in vosBundleVosPvs.MedicationRequests)
            {
                var fhirId = counter++.ToString();
                if (!vosMedicationRequest.Identifier.IsNullOrEmpty())
                {
                    fhirId = vosMedicationRequest.Identifier;
                }

                fhirBundle.Entry.Add(new Bundle.EntryComponent
                {
                    FullUrl = BaseUrl + "MedicationRequest/" + fhirId,
                    Resource = FhirMedicationRequest(vosMedicationRequest),
                    Request = new Bundle.RequestComponent
                    {
                        Method = Bundle.HTTPVerb.POST,
                        Url = "MedicationRequest",
                    }
                });
            }

            counter = 1;
            foreach (var vosMedication in vosBundleVosPvs.Medications)
            {
                var fhirId = counter++.ToString();
                if (!vosMedication.Identifier.IsNullOrEmpty())
                {
                    fhirId = vosMedication.Identifier;
                }

                fhirBundle.Entry.Add(new Bundle.EntryComponent
                {
                    FullUrl = BaseUrl + "Medication/" + fhirId,
                    Resource = FhirMedication(vosMedication),
                    Request = new Bundle.RequestComponent
                    {
                        Method = Bundle.HTTPVerb.POST,
                        Url = "Medication",
                    }
                });
            }

            counter = 1;
            foreach (var vosMedicationStatement in vosBundleVosPvs.MedicationStatements)
            {
                var fhirId = counter++.ToString();
                if (!vosMedicationStatement.Identifier.IsNullOrEmpty())
                {
                    fhirId = vosMedicationStatement.Identifier;
                }

                fhirBundle.Entry.Add(new Bundle.EntryComponent
                {
                    FullUrl = BaseUrl + "MedicationStatement/" + fhirId,
                    Resource = FhirMedicationStatement(vosMedicationStatement),
                    Request = new Bundle.RequestComponent
                    {
                        Method = Bundle.HTTPVerb.POST,
                        Url = "MedicationStatement",
                    }
                });
            }
            return fhirBundle;
        }

        /// <summary>
        /// Reads a bundle in the shape FhirBundleVosPvs produces. Returns null when the bundle is
        /// not a transaction, or when its first link is missing or not "related". The last path
        /// segment of the link URL becomes BundlePvsVosIdentifier.
        /// </summary>
        public VosBundleVosPvs VosBundleVosPvs(Bundle fhirBundleVosPvs)
        {
            try
            {
                if (fhirBundleVosPvs.Type != Bundle.BundleType.Transaction)
                {
                    return null;
                }

                // The entity is created before the link is checked, and is dropped when that check
                // returns null.
                var vosBundle = new VosBundleVosPvs(BaseUrl) { Identifier = fhirBundleVosPvs.Id };
                if (!fhirBundleVosPvs.Link.Any() || fhirBundleVosPvs.Link[0].Relation != "related")
                {
                    return null;
                }
                vosBundle.BundlePvsVosIdentifier = GetBundleIdentifierFromUrl(fhirBundleVosPvs.Link[0].Url);

                if (fhirBundleVosPvs.Link[0].Extension != null)
                {
                    // Each top-level link extension is visited together with its direct children.
                    // This finds the check number nested one level inside the system-context
                    // extension; anything nested deeper is not visited.
                    foreach (var extension in fhirBundleVosPvs.Link[0].Extension.SelectMany(e => new[] { e }.Concat(e.Extension)))
                    {
                        if (extension.Url == Entities.Stu3.VosBundleVosPvs.ExtensionUrlUserPrimarySystemPrimarySystemIdentifier)
                        {
                            vosBundle.UserPrimarySystemPrimarySystemIdentifier = extension.Value.ToString();
                        }
                        else if (extension.Value is Identifier && extension.Url == Entities.Stu3.VosBundleVosPvs.ExtensionUrlSystemId)
                        {
                            vosBundle.DevicePrimarySystemIdentifier = ((Identifier)extension.Value).Value.ToString();
                        }
                        else if (extension.Value is Identifier && ((Identifier)extension.Value).System == Entities.Stu3.VosDevice.SystemUrlNashipCheckNumber)
                        {
                            vosBundle.DeviceNashipCheckNumber = ((Identifier)extension.Value).Value.ToString();
                        }
                    }
                }

                // An entry is converted only when its Request.Url and its resource type agree;
                // other entries are skipped without error. VosMedicationStatement returns null for
                // statements it does not accept, and that null is added to MedicationStatements as
                // it is.
                foreach (var fhirEntry in fhirBundleVosPvs.Entry)
                {
                    if (fhirEntry.Request != null && fhirEntry.Request.Url == "DocumentReference" && fhirEntry.Resource is DocumentReference)
                    {
                        vosBundle.DocumentReferences.Add(VosDocumentReference(fhirEntry.Resource as DocumentReference));
                    }
                    else if (fhirEntry.Request != null && fhirEntry.Request.Url == "MedicationRequest" && fhirEntry.Resource is MedicationRequest)
                    {
                        vosBundle.MedicationRequests.Add(VosMedicationRequest(fhirEntry.Resource as MedicationRequest));
                    }
                    else if (fhirEntry.Request != null && fhirEntry.Request.Url == "Medication" && fhirEntry.Resource is Medication)
                    {
                        vosBundle.Medications.Add(VosMedication(fhirEntry.Resource as Medication));
                    }
                    else if (fhirEntry.Request != null && fhirEntry.Request.Url == "MedicationStatement" && fhirEntry.Resource is MedicationStatement)
                    {
                        vosBundle.MedicationStatements.Add(VosMedicationStatement(fhirEntry.Resource as MedicationStatement));
                    }
                }
                return vosBundle;
            }
            catch (Exception e)
            {
                throw new Exception("Beim Konvertieren fhirBundleVosPvs (Id = " + fhirBundleVosPvs?.Id + ") in vosBundleVosPvs ist ein Fehler aufgetreten:" + Environment.NewLine + e.Message, e);
            }
        }
        #region private methods

        /// <summary>
        /// Returns the text after the last slash, so "Bundle/abc" gives "abc" and "Bundle/" gives
        /// an empty string. An empty url, or one without a slash, gives null.
        /// </summary>
        private string GetBundleIdentifierFromUrl(string url)
        {
            string result = null;
            if (url.IsNullOrEmpty() || url.IndexOf("/") == -1)
            {
                return result;
            }
            result = url.Substring(url.LastIndexOf("/") + 1);

            return result;
        }


        /// <summary>
        /// Exact, case-sensitive match on three MIME types; anything else, including null, maps to
        /// None.
        /// </summary>
        private VosDocumentReferenceContentType GetContentType(string contentType)
        {
            switch (contentType)
            {
                case "application/pdf":
                    return VosDocumentReferenceContentType.Pdf;
                case "application/xml":
                    return VosDocumentReferenceContentType.Xml;
                case "application/pkcs7-mime":
                    return VosDocumentReferenceContentType.Pkcs7;
                default:
                    return VosDocumentReferenceContentType.None;
            }
        }

        /// <summary>
        /// Splits on slashes with empty parts removed and takes the second part, so "Patient/123"
        /// and "Patient/123/_history/2" both give "123". With only one part, that part is returned,
        /// so "/123" gives "123", and a lone "/" gives an empty string. A null reference gives
        /// null, and a reference without any slash gives "0".
        /// </summary>
        private string GetIdFromResourceReference(ResourceReference resourceReference)
        {
            if (resourceReference?.Reference == null)
            {
                return null;
            }
            string reference = resourceReference.Reference;

            if (reference.IndexOf("/") > -1)
            {
                var parts = reference.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                return parts.Length > 1 ? parts[1] : parts.FirstOrDefault() ?? "";
            }
            return "0";
        }

        /// <summary>
        /// Returns the text before the first slash, for example "Patient" for "Patient/123", or an
        /// empty string when there is no slash.
        /// </summary>
        private string GetTypeNameFromResourceReference(ResourceReference resourceReference)
        {
            string reference = resourceReference.Reference;
            if (reference.IndexOf("/") > -1)
            {
                return reference.Substring(0, reference.IndexOf("/"));
            }
            return "";
        }

        /// <summary>
        /// Scans the list in order and stops at the first identifier with the given system and a
        /// non-empty value. If none qualifies, the result comes from the last identifier: null when
        /// its system differs, or its empty value when the system matches.
        /// </summary>
        private string GetFhirIdentifierValueBySystem(List<Identifier> identifier, string system)
        {
            string value = null;
            if (identifier != null && identifier.Any())
            {
                foreach (var item in identifier)
                {
                    value = GetIdentifierValueBySystem(item, system);
                    if (!value.IsNullOrEmpty())
                    {
                        break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Only the first identifier is checked, so a matching system further down the list is not
        /// found.
        /// </summary>
        private string GetFirstFhirIdentifierValueBySystem(List<Identifier> identifier, string system)
        {
            string value = null;
            if (identifier != null && identifier.Any())
            {
                value = GetIdentifierValueBySystem(identifier.First(), system);
            }
            return value;
        }

        /// <summary>
        /// Takes the first identifier's value regardless of its system, and null for a null or
        /// empty list.
        /// </summary>
        private string GetFirstFhirIdentifierValue(List<Identifier> identifier)
        {
            string value = null;
            if (identifier != null && identifier.Any())
            {
                value = identifier.First().Value;
            }
            return value;
        }

        /// <summary>
        /// Same pattern as GetFirstFhirIdentifierValue, but returns the first identifier's system.
        /// </summary>
        private string GetFirstFhirIdentifierSystem(List<Identifier> identifier)
        {
            string system = null;
            if (identifier != null && identifier.Any())
            {
                system = identifier.First().System;
            }
            return system;
        }

        /// <summary>
        /// The system comparison is an exact, case-sensitive string match, and a null identifier
        /// gives null.
        /// </summary>
        private string GetIdentifierValueBySystem(Identifier identifier, string system)
        {
            string value = null;
            if (identifier != null && identifier.System == system)
            {
                value = identifier.Value;
            }
            return value;
        }

        /// <summary>
        /// A null identifier gives null rather than an exception; GetIdentifierValue below does the
        /// same for Value.
        /// </summary>
        private string GetIdentifierSystem(Identifier identifier)
        {
            string system = null;
            if (identifier != null)
            {
                system = identifier.System;
            }
            return system;
        }

        private string GetIdentifierValue(Identifier identifier)
        {
            string value = null;
            if (identifier != null)
            {
                value = identifier.Value;
            }
            return value;
        }

        /// <summary>
        /// A qualification counts as valid only when its first coding uses the qualification-type
        /// system and its code is an integer defined in VosPractitionerQualificationType. Later
        /// codings are never consulted, and a code such as "abc", or an undefined number, fails.
        /// </summary>
        internal static bool IsValidQualification(QualificationComponent item)
        {
            if (item.Code == null) return false;
            if (item.Code.Coding == null) return false;
            if (!item.Code.Coding.Any()) return false;
            if (item.Code.Coding[0].System != Entities.Stu3.VosPractitioner.SystemUrlQualificationType) return false;
            int id;
            if (!int.TryParse(item.Code.Coding[0].Code, out id)) return false;
            if (!Enum.IsDefined(typeof(VosPractitionerQualificationType), id)) return false;
            return true;
        }

        /// <summary>
        /// Builds a PartialDate by position, each part optional. The year comes from Left(4). The
        /// month comes from positions 5–6 when the string has at least seven characters, and the
        /// day from positions 8–9 only when it has exactly ten. "1980-07-15" gives all three parts,
        /// and "1980-07" gives year and month. "1980-13-01" gives year and day but no month,
        /// because 13 is out of range. Separators are not checked, and the day is not checked
        /// against the month, so "1980-02-31" keeps day 31.
        /// </summary>
        internal static PartialDate ParseBirthDate(string fhirPatientBirtDate)
        {
            var result = new PartialDate();
            if (!fhirPatientBirtDate.IsNullOrEmpty())
            {
                if (fhirPatientBirtDate.Length >= 4)
                {
                    int? year = fhirPatientBirtDate.Left(4).ToInt32OrNull();
                    if (year.HasValue)
                    {
                        result.Year = year.Value;
                    }
                }
                if (fhirPatientBirtDate.Length >= 7)
                {
                    int? month = fhirPatientBirtDate.Substring(5, 2).ToInt32OrNull();
                    if (month.HasValue)
                    {
                        if (month.Value >= 1 && month.Value <= 12) result.Month = month.Value;
                    }
                }
                if (fhirPatientBirtDate.Length == 10)
                {
                    int? day = fhirPatientBirtDate.Substring(8, 2).ToInt32OrNull();
                    if (day.HasValue)
                    {
                        if (day.Value >= 1 && day.Value <= 31)
                        {
                            result.Day = day.Value;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks only at the first coding: it is returned when its system matches, otherwise null,
        /// even if a later coding has that system. An element that is not a CodeableConcept also
        /// gives null.
        /// </summary>
        internal static Coding GetCodingBySystem(Element element, string system)
        {
            Coding result = null;
            var codeableConcept = element as CodeableConcept;
            if (codeableConcept != null && codeableConcept.Coding != null && codeableConcept.Coding.Any())
            {
                if (codeableConcept.Coding[0].System == system)
                {
                    result = codeableConcept.Coding[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Adds nothing unless the medication is flagged IsDiGA. The helpers append children to one
        /// container in call order, which fixes the child order in the output. The three price
        /// entries reuse one helper with different URLs. The container is attached to the
        /// medication only after all children are added.
        /// </summary>
        private static void AddDiGAExtension(Medication medication, ref DiGAExtensionSource source)
        {
            if (source.vosMedication.IsDiGA)
            {
                var digaExtension = new Extension { Url = BaseVosEntity.ExtensionUrlMedicationPZNDiGA, Extension = new List<Extension>() };
                AddDiGAPrescriptionUnitExtension(digaExtension, ref source);
                AddDiGAModulNameExtension(digaExtension, ref source);
                AddDiGANameExtension(digaExtension, ref source);
                AddDiGAIndicationsExtension(digaExtension, ref source.vosMedication);
                AddDiGAContraindicationsExtension(digaExtension, ref source.vosMedication);
                AddDiGAInappropriateGenderGroupsExtension(digaExtension, ref source.vosMedication);
                AddDiGAAgeGroupsExtension(digaExtension, ref source.vosMedication);
                AddDiGAUseDurationExtension(digaExtension, ref source.vosMedication);
                AddDiGAStatusExtension(digaExtension, ref source.vosMedication);
                AddDiGAOptionalDevicesNecessityExtension(digaExtension, ref source.vosMedication);
                AddDiGARequiredOptionalDevicesExtension(digaExtension, ref source.vosMedication);
                AddDiGAManufacturerNameExtension(digaExtension, ref source.vosMedication);
                AddDiGAManufacturerContactPersonExtension(digaExtension, ref source.vosMedication);
                AddDiGAManufacturerContactDetailsExtension(digaExtension, ref source.vosMedication);
                AddDiGAPriceExtension(digaExtension, BaseVosEntity.ExtensionUrlMedicationPZNDiGAPrice, source.vosMedication.DiGAPrice);
                AddDiGAPriceExtension(digaExtension, BaseVosEntity.ExtensionUrlMedicationPZNDiGAAdditionalCosts, source.vosMedication.DiGAAdditionalCosts);
                AddDiGAPriceExtension(digaExtension, BaseVosEntity.ExtensionUrlMedicationPZNDiGAMaximumAmountReimbursementRate, source.vosMedication.DiGAMaximumAmountReimbursementRate);
                AddDiGAExclusionCriteriaExtension(digaExtension, ref source.vosMedication);
                AddDiGAAvailableLanguageVersionsExtension(digaExtension, ref source.vosMedication);
                medication.Extension.Add(digaExtension);
            }
        }

        /// <summary>
        /// Added unconditionally, so the child is present even when DiGAPrescriptionUnit is null or
        /// empty. The module-name and name helpers below follow the same pattern.
        /// </summary>
        private static void AddDiGAPrescriptionUnitExtension(Extension digaExtension, ref DiGAExtensionSource source)
        {
            var extensionList = digaExtension.Extension;
            extensionList.Add(new Extension { Url = BaseVosEntity.ExtensionUrlMedicationPZNDiGAPrescriptionUnit, Value = new FhirString(source.vosMedication.DiGAPrescriptionUnit) });
        }

        private static void AddDiGAModulNameExtension(Extension digaExtension, ref DiGAExtensionSource source)
        {
            var extensionList = digaExtension.Extension;
            extensionList.Add(new Extension { Url = BaseVosEntity.ExtensionUrlMedicationPZNDiGAModulName, Value = new FhirString(source.vosMedication.DiGAModulName) });
        }

        private static void AddDiGANameExtension(Extension digaExtension, ref DiGAExtensionSource source)
        {
            var extensionList = digaExtension.Extension;
            extensionList.Add(new Extension { Url = BaseVosEntity.ExtensionUrlMedicationPZNDiGAName, Value = new FhirString(source.vosMedication.DiGAName) });
        }
        #endregion

    }
}
