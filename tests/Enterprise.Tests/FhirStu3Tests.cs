/*
 * Builds a complete STU3 practice bundle in code from small helper factories and drives the STU3
 * converter through it. The tests cover reading it into entities, writing the call bundle back,
 * building an answer bundle and reading it as the practice system would, validating entities, and
 * mapping a coverage both ways. The last test feeds these entities, and an R4 bundle parsed from
 * the JSON data file, into VosBaseBundlePvsVos to compare the shared accessors. The stu3 alias
 * lets the STU3 model types be named through stu3::, which keeps them apart from the R4 types of
 * the same namespace; the R4 types are spelled out in full.
 */
extern alias stu3;
using System;
using System.IO;
using System.Linq;
using DalteRen.Fhir;
using DalteRen.Ti.Enums;
using stu3::Hl7.Fhir.Model;
using ValbeRia.Fhir;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.Stu3;
using Xunit;
using Stu3Entity = ValbeRia.Fhir.Entities.Stu3.Base.VosEntity;

namespace Enterprise.Tests
{
    public class FhirStu3Tests
    {
        private const string BaseUrl = "https://pvs.example/fhir/";
        private readonly FhirStu3EntityConverter converter = new FhirStu3EntityConverter(BaseUrl);

        /// <summary>
        /// These helpers build STU3 model parts with only the fields the converter reads, which
        /// keeps the bundle definition compact.
        /// </summary>
        private static ResourceReference Ref(string reference) => new ResourceReference { Reference = reference };
        private static Extension Ext(string url, Element value) => new Extension { Url = url, Value = value };
        private static CodeableConcept Code(string system, string code) => new CodeableConcept { Coding = { new Coding { System = system, Code = code } } };
        private static Identifier Id(string system, string value) => new Identifier { System = system, Value = value };
        private static Meta Profile(string profile) => new Meta { Profile = new[] { profile } };

        /// <summary>
        /// Builds an official name whose last name is also written as an extension on the family
        /// element. When the validation test clears that extension, the last name is reported as
        /// missing even though Family is still set. A title becomes a prefix with qualifier "AC",
        /// which is expected back as VosHumanNamePrefixPartQualifier.AC.
        /// </summary>
        private static HumanName Name(string given, string family, string title = null)
        {
            var name = new HumanName { Use = HumanName.NameUse.Official, Given = new[] { given }, Family = family };
            name.FamilyElement.Extension.Add(Ext(Stu3Entity.HumanNameExtensionUrlLastName, new FhirString(family)));
            if (title != null)
                name.PrefixElement.Add(new FhirString(title) { Extension = { Ext(Stu3Entity.HumanNameExtensionUrlEntityNamePartQualifier, new FhirString("AC")) } });
            return name;
        }

        /// <summary>
        /// The line text joins street and number, while two extensions carry them separately.
        /// Reading is expected to return them as separate values, for example "Praxisweg" and "2".
        /// The country defaults to "D".
        /// </summary>
        private static Address Street(string street, string number, string zip, string city, string country = "D") => new Address
        {
            Type = Address.AddressType.Both, PostalCode = zip, City = city, Country = country,
            LineElement = { new FhirString(street + " " + number) { Extension = { Ext(Stu3Entity.AddressExtensionUrlStreet, new FhirString(street)), Ext(Stu3Entity.AddressExtensionUrlHouseNumber, new FhirString(number)) } } }
        };

        // Aufruf-Bundle eines PVS nach den KBV-VoS-Profilen 1.20 (STU3): Anwender, System, Ärztin mit Rolle, Betriebsstätte,
        // Patient, Kostenträger, Gewicht, Allergie, Diagnose, ein PZN-Medikament mit Dosierung
        private static Bundle PracticeBundle()
        {
            var entries = new Resource[]
            {
                new Composition
                {
                    // Two typed author references point to the user and the device, and the
                    // custodian points to the organization. The subject carries only a
                    // call-context code "2", which is expected as FirstRegulation and written back
                    // unchanged. The section lists the nine clinical entries in the order the
                    // written composition must reproduce.
                    Id = "c1", Title = "Aufruf", Date = "2024-03-01T10:00:00+01:00",
                    Author =
                    {
                        new ResourceReference { Reference = "Practitioner/u1", Identifier = new Identifier { Type = Code(VosBundlePvsVos.SystemUrlCompositionAuthorType, VosBundlePvsVos.CodeAuthorTypeUserPrimarySystem) } },
                        new ResourceReference { Reference = "Device/d1", Identifier = new Identifier { Type = Code(VosBundlePvsVos.SystemUrlCompositionAuthorType, VosBundlePvsVos.CodeAuthorTypeDevice) } }
                    },
                    Custodian = Ref("Organization/o1"),
                    Subject = new ResourceReference { Extension = { Ext(VosBundlePvsVos.ExtensionUrlCallContext, Code(VosBundlePvsVos.SystemUrlCallContext, "2")) } },
                    Section = { new Composition.SectionComponent { Entry = { Ref("Practitioner/pr1"), Ref("PractitionerRole/r1"), Ref("Patient/p1"), Ref("Coverage/cov1"), Ref("Observation/w1"), Ref("AllergyIntolerance/a1"), Ref("Condition/k1"), Ref("Medication/m1"), Ref("MedicationStatement/s1") } } }
                },
                new Practitioner { Id = "u1", Meta = Profile(VosUserPrimarySystem.Profile), Identifier = { Id("https://pvs.example/anwender", "anwender-7") }, Name = { Name("Maria", "Helferin") } },
                new Device { Id = "d1", Identifier = { Id(VosDevice.SystemUrlPrimarySystemIdentifier, "Y/400/1904/36/112") } },
                new Practitioner
                {
                    Id = "pr1", Identifier = { Id(VosPractitioner.SystemUrlLanr, "838382202") }, Name = { Name("Erna", "Topp-Glücklich", "Dr. med.") },
                    Telecom = { new ContactPoint { System = ContactPoint.ContactPointSystem.Phone, Value = "030 1234567" } },
                    Qualification = { new Practitioner.QualificationComponent { Code = Code(VosPractitioner.SystemUrlQualificationType, "0") }, new Practitioner.QualificationComponent { Code = new CodeableConcept { Text = "Hausärztin" } } }
                },
                new PractitionerRole { Id = "r1", Practitioner = Ref("Practitioner/pr1"), Extension = { Ext(Stu3Entity.ExtensionUrlFlagState, Code(Stu3Entity.SystemUrlFlagState, "07")) } },
                new Organization
                {
                    Id = "o1", Identifier = { Id(VosOrganization.SystemUrlBsnr, "031234567") }, Name = "Hausarztpraxis Topp", Address = { Street("Praxisweg", "2", "10115", "Berlin", "DE") },
                    Telecom = { new ContactPoint { System = ContactPoint.ContactPointSystem.Fax, Value = "030 1234568" } }
                },
                new Patient
                {
                    Id = "p1", Identifier = { Id("http://fhir.de/NamingSystem/gkv/kvid-10", "X234567890") }, Name = { Name("Ludger", "Königsstein") },
                    Gender = AdministrativeGender.Male, BirthDate = "1935-06-22", Address = { Street("Musterstr.", "1", "10623", "Berlin") }
                },
                new Coverage
                {
                    Id = "cov1", Status = FinancialResourceStatusCodes.Active, Type = Code(VosCoverage.SystemUrlCostUnitType, "GKV"), Beneficiary = Ref("Patient/p1"),
                    Period = new Period { End = "2029-12-31" }, Payor = { new ResourceReference { Display = "AOK Nordost", Identifier = Id("http://fhir.de/NamingSystem/arge-ik/iknr", "109519005") } },
                    Extension =
                    {
                        new Extension { Url = VosCoverage.SystemUrlProtectedAdditionalInformation, Extension = { Ext(VosCoverage.ExtensionUrlDmp, new FhirString("1")) } },
                        new Extension { Url = VosCoverage.SystemUrlCommonAdditionalInformation, Extension = { Ext(VosCoverage.ExtensionUrlCommonAdditionalInformationInsuranceType, new FhirString("1")), Ext(VosCoverage.ExtensionUrlCommonAdditionalInformationWop, new FhirString("72")) } }
                    }
                },
                new Observation
                {
                    Id = "w1", Status = ObservationStatus.Final, Subject = Ref("Patient/p1"), Value = new Quantity { Value = 82.5m, Unit = "kg", Code = "kg" },
                    Code = new CodeableConcept { Coding = { new Coding { System = Stu3Entity.SystemUrlLoincOrg, Code = VosObservationWeight.CodeObservationLoincOrg }, new Coding { System = VosObservation<object, object>.SystemUrlBodyCharacteristics, Code = VosObservationWeight.CodeObservationBodyCharacteristics } } }
                },
                new AllergyIntolerance
                {
                    Id = "a1", ClinicalStatus = AllergyIntolerance.AllergyIntoleranceClinicalStatus.Active, VerificationStatus = AllergyIntolerance.AllergyIntoleranceVerificationStatus.Confirmed,
                    Type = AllergyIntolerance.AllergyIntoleranceType.Allergy, Patient = Ref("Patient/p1"),
                    Reaction = { new AllergyIntolerance.ReactionComponent { Substance = new CodeableConcept { Text = "Penicillin", Coding = { new Coding { System = Stu3Entity.SystemUrlAtc, Code = "J01CE02" } } } } }
                },
                new Condition
                {
                    Id = "k1", Subject = Ref("Patient/p1"), Code = new CodeableConcept { Coding = { new Coding { System = VosCondition.SystemUrlIcd10GmCode, Version = "2024", Code = "E11.9" } } },
                    Extension = { Ext(VosCondition.ExtensionUrlIcd10GmDiagnosticReliability, Code(VosCondition.SystemUrlIcd10GmDiagnosticReliability, "G")), Ext(VosCondition.ExtensionUrlPermanentDiagnosticIdentifier, new FhirBoolean(true)) }
                },
                new Medication { Id = "m1", Code = new CodeableConcept { Text = "Metformin 500 mg", Coding = { new Coding { System = Stu3Entity.SystemUrlPzn, Code = "06313728" } } } },
                new MedicationStatement
                {
                    Id = "s1", Status = MedicationStatement.MedicationStatementStatus.Active, Taken = MedicationStatement.MedicationStatementTaken.Na, Medication = Ref("Medication/m1"), Subject = Ref("Patient/p1"),
                    Dosage = { new Dosage { Timing = new Timing { Code = Code(VosMedicationStatement.SystemUrlDosageTimingEvent, "CM") }, Dose = new Quantity { System = Stu3Entity.SystemUrlQuantity, Code = "1", Value = 1 } } }
                }
            };
            // The id b1 travels through the entities as vos.Identifier. It comes back as the
            // answer bundle's link URL and as BundlePvsVosIdentifier after reading the answer.
            var bundle = new Bundle { Id = "b1", Type = Bundle.BundleType.Document };
            // FullUrl is BaseUrl plus the CLR type name and the id, for example BaseUrl +
            // "Practitioner/pr1".
            bundle.Entry.AddRange(entries.Select(resource => new Bundle.EntryComponent { FullUrl = BaseUrl + resource.GetType().Name + "/" + resource.Id, Resource = resource }));
            return bundle;
        }

        [Fact]
        public void PracticeBundle_BecomesVosEntities_AndTheAnswerBundleGoesBack()
        {
            var vos = converter.VosBundlePvsVos(PracticeBundle());

            // The call context, the composition id, the user of Practitioner u1 and the device
            // identifier are expected from the composition and the resources its authors
            // reference.
            Assert.Equal((FhirStartUpContext.FirstRegulation, "c1", "anwender-7", "Helferin", "Y/400/1904/36/112"),
                (vos.FhirCallContext, vos.CompositionId, vos.VosUserPrimarySystem.PrimarySystemIdentifier, vos.VosUserPrimarySystem.HumanName.LastName, vos.VosDevice.PrimarySystemIdentifier));
            var doctor = vos.VosPractitionerIssuing;
            // Qualification code "0" is expected as Doctor, and the text-only qualification is
            // expected as the job title.
            Assert.Equal(("838382202", VosPractitionerQualificationType.Doctor, "Hausärztin", "Dr. med.", VosHumanNamePrefixPartQualifier.AC, "Erna", "030 1234567"),
                (doctor.Lanr, doctor.QualificationType, doctor.QualificationJobTitle, doctor.HumanName.Title, doctor.HumanName.PrefixPartQualifier, doctor.HumanName.FirstNames.Single(), doctor.Phones.Single()));
            Assert.Equal(("pr1", "031234567", "Praxisweg", "2", "030 1234568"),
                (vos.VosPractitionerRole.PractitionerIdentifier, vos.VosOrganization.Bsnr, vos.VosOrganization.Address.Street, vos.VosOrganization.Address.HouseNumber, vos.VosOrganization.Fax));
            var patient = vos.VosPatient;
            Assert.Equal(("X234567890", "Ludger", "Königsstein", VosHumanNameUse.Official, VosPatientGender.Male, "22.06.1935", "Musterstr.", "10623"),
                (patient.PatientIdentifierValue, patient.HumanName.FirstNames.Single(), patient.HumanName.LastName, patient.HumanName.Use, patient.Gender, patient.Birthday.ToString(), patient.Address.Street, patient.Address.ZipCode));
            var coverage = vos.VosCoverage;
            // The coverage strings are expected as these enums: DMP "1" as DiabetesType2,
            // insurance type "1" as Member and WOP "72" as Berlin. The period end 2029-12-31
            // becomes InsuranceEndDate, and cost unit type GKV makes IsNationalCostUnitType true.
            Assert.Equal((VosCoverageFinancialResourceStatusCode.Active, VosCoverageInsuranceProvider.GKV, "AOK Nordost", "109519005", VosCoverageDmp.DiabetesType2, VosCoverageInsuranceType.Member, VosCoverageWop.Berlin, new DateTime(2029, 12, 31), true),
                (coverage.FinancialResourceStatusCode, coverage.CostUnitType, coverage.PayorDisplayName, coverage.PayorIdentifierValue, coverage.Dmp, coverage.InsuranceType, coverage.Wop, coverage.InsuranceEndDate.Value, vos.IsNationalCostUnitType));
            Assert.Equal((82.5m, GalsavanObservationWeightUnit.kg, GalsavanObservationState.Final), (vos.VosPatientWeight.Value.Value, vos.VosPatientWeight.Unit, vos.VosPatientWeight.State));
            var allergy = Assert.Single(vos.VosPatientAllergyIntolerances);
            // The ATC code is collected in AtcCollection, and the substance text is kept alongside
            // it.
            Assert.Equal((VosAllergyIntoleranceType.Allergy, "J01CE02", "Penicillin"), (allergy.Type, allergy.Reactions.Single().Substance.AtcCollection.Single(), allergy.Reactions.Single().Substance.Text));
            var condition = Assert.Single(vos.VosPatientConditions);
            // The reliability extension "G" and the permanent-diagnosis flag true are expected as
            // typed values.
            Assert.Equal(("E11.9", VosConditionDiagnosticReliabilityType.G, true), (condition.Icd10Code, condition.DiagnosticReliability, condition.IsPermanentDiagnostic));
            var medication = Assert.Single(vos.VosMedications);
            Assert.Equal(("06313728", "Metformin 500 mg"), (medication.Pzn, medication.TradeName));
            var statement = Assert.Single(vos.VosMedicationStatements);
            // The dose with value 1 and code "1", under timing code "CM", is expected as a morning
            // dose of 1 with unit Code1.
            Assert.Equal(("m1", 1m, GalsavanMedicationStatementDosisUnit.Code1), (statement.MedicationIdentifier, statement.DoseMorgensValue.Value, statement.DoseMorgensCode));

            // Das Aufruf-Bundle, wie der Konverter es schreibt: die Composition verweist auf alle gelesenen Einträge
            var composition = (Composition)converter.FhirBundle(vos).Entry.Single().Resource;
            Assert.Equal(new[] { "Practitioner/pr1", "PractitionerRole/r1", "Patient/p1", "Coverage/cov1", "Observation/w1", "AllergyIntolerance/a1", "Condition/k1", "Medication/m1", "MedicationStatement/s1" },
                composition.Section.Single().Entry.Select(e => e.Reference));
            Assert.Equal("2", ((CodeableConcept)composition.Subject.Extension.Single().Value).Coding.Single().Code);

            // Antwort an das PVS: Verordnung des Medikaments, Dosierung und ein Rezept-Dokument
            var answer = new VosBundleVosPvs(converter.BaseUrl) { BundlePvsVosIdentifier = vos.Identifier, DeviceNashipCheckNumber = "Y/400/1904/36/112", DevicePrimarySystemIdentifier = "pvs-3", UserPrimarySystemPrimarySystemIdentifier = "anwender-7" };
            // The medication and statement entities that were read go into the answer unchanged.
            answer.Medications.Add(medication);
            answer.MedicationStatements.Add(statement);
            // The prescription links medication, patient, practitioner and organization by bare
            // ids, asks for two packages and allows substitution.
            answer.MedicationRequests.Add(new VosMedicationRequest("rq1") { MedicationIdentifier = "m1", PatientIdentifier = "p1", PractiotionerIdentifier = "pr1", OrganizationIdentifier = "o1", SubstitutionAllowed = true, DispenseRequestQuantityValue = 2, DispenseRequestQuantityUnit = "Packung", Issuedate = new DateTime(2024, 3, 1) });
            var document = new VosDocumentReference("doc1") { DocumentType = VosDocumentReferenceDocumentType.Rezept, IndexedDate = new DateTime(2024, 3, 1, 10, 5, 0), PatientIdentifier = "p1" };
            // Four bytes of content; only the length 4 is checked after the round trip.
            document.Content.Add(new VosDocumentReferenceContentItem { Type = VosDocumentReferenceContentType.Pdf, Data = new byte[] { 37, 80, 68, 70 }, Title = "Rezept" });
            // Links the document to prescription rq1, which is expected back from the document
            // after reading.
            document.MedicationRequestIdentifiers.Add("rq1");
            answer.DocumentReferences.Add(document);

            var fhirAnswer = converter.FhirBundleVosPvs(answer);

            Assert.Equal((Bundle.BundleType.Transaction, BaseUrl + "Bundle/b1"), (fhirAnswer.Type, fhirAnswer.Link.Single().Url));
            // The expected order is document, request, medication, statement, which differs from
            // the order the items were added above, so the converter decides the entry order.
            // Substring removes BaseUrl to leave type and id.
            Assert.Equal(new[] { "DocumentReference/doc1", "MedicationRequest/rq1", "Medication/m1", "MedicationStatement/s1" }, fhirAnswer.Entry.Select(e => e.FullUrl.Substring(BaseUrl.Length)));
            // The prescription's medication is written as a reference to Medication/m1.
            Assert.Equal("Medication/m1", ((ResourceReference)((MedicationRequest)fhirAnswer.Entry[1].Resource).Medication).Reference);

            // So liest das PVS die Antwort
            var back = converter.VosBundleVosPvs(fhirAnswer);
            Assert.Equal(("b1", "anwender-7", "Y/400/1904/36/112", "pvs-3"), (back.BundlePvsVosIdentifier, back.UserPrimarySystemPrimarySystemIdentifier, back.DeviceNashipCheckNumber, back.DevicePrimarySystemIdentifier));
            Assert.Equal(("m1", "p1", "pr1", "o1", true, 2m), (back.MedicationRequests.Single().MedicationIdentifier, back.MedicationRequests.Single().PatientIdentifier, back.MedicationRequests.Single().PractiotionerIdentifier,
                back.MedicationRequests.Single().OrganizationIdentifier, back.MedicationRequests.Single().SubstitutionAllowed.Value, back.MedicationRequests.Single().DispenseRequestQuantityValue.Value));
            Assert.Equal(("06313728", 1m, GalsavanMedicationStatementDosisUnit.Code1), (back.Medications.Single().Pzn, back.MedicationStatements.Single().DoseMorgensValue.Value, back.MedicationStatements.Single().DoseMorgensCode));
            var backDocument = back.DocumentReferences.Single();
            Assert.Equal((VosDocumentReferenceDocumentType.Rezept, "rq1", VosDocumentReferenceContentType.Pdf, 4), (backDocument.DocumentType, backDocument.MedicationRequestIdentifiers.Single(), backDocument.Content.Single().Type, backDocument.Content.Single().Data.Length));
        }

        [Fact]
        public void Validator_AcceptsThePracticeBundle_AndNamesInvalidNumbersDatesAndMissingFields()
        {
            // A null result means the validator found nothing to report.
            Assert.Null(Stu3FhirEntityValidator.VosBundlePvsVosValidation(converter.VosBundlePvsVos(PracticeBundle())));

            var bundle = PracticeBundle();
            var resources = bundle.Entry.Select(e => e.Resource).ToList();
            // Appending a digit turns the nine-digit LANR and BSNR into ten-digit values, and both
            // are expected to be reported as invalid.
            resources.OfType<Practitioner>().Single(p => p.Id == "pr1").Identifier[0].Value = "8383822021";
            resources.OfType<Organization>().Single().Identifier[0].Value = "0312345678";
            var patient = resources.OfType<Patient>().Single();
            // Month 13 makes the birth date invalid, and the message quotes the date as given.
            patient.BirthDate = "1935-13-22";
            // Removing the last-name extension leaves Family set, yet the last name is expected to
            // be reported as missing.
            patient.Name[0].FamilyElement.Extension.Clear();

            var message = Stu3FhirEntityValidator.VosBundlePvsVosValidation(converter.VosBundlePvsVos(bundle));

            // The expected text ends every line with Environment.NewLine, so the comparison
            // assumes the validator breaks lines the same way.
            var nl = Environment.NewLine;
            // Each section heading is followed by its findings, one per line, in the order issuing
            // practitioner, practice site, patient. Within the patient section, the name finding
            // comes before the birth-date finding.
            Assert.Equal("Ausstellender Behandler:" + nl + "LANR ist ungültig." + nl
                + "Betriebsstätte:" + nl + "BSNR ist ungültig." + nl
                + "Patient:" + nl + "Nachname wurde nicht gefunden." + nl + "Geburtsdatum 1935-13-22 entspricht keinem gültigem Format (JJJJ , JJJJ-MM, JJJJ-MM-DD)" + nl, message);

            // Kostenträger ohne Status: der Validator nennt ihn
            var withoutStatus = PracticeBundle();
            // With only the coverage status removed, the message holds just the coverage heading
            // and one finding.
            withoutStatus.Entry.Select(e => e.Resource).OfType<Coverage>().Single().Status = null;
            Assert.Equal("Kostenträger:" + nl + "Status wurde nicht gefunden." + nl, Stu3FhirEntityValidator.VosBundlePvsVosValidation(converter.VosBundlePvsVos(withoutStatus)));

            // Ein zahnärztlicher Selektivvertrag ohne ärztlichen geht beim Schreiben nicht verloren
            var dentalOnly = converter.VosBundlePvsVos(PracticeBundle()).VosCoverage;
            // Sets only the dental selective contract and leaves the medical one as read.
            dentalOnly.SelectiveContractDental = VosCoverageSelectiveContract.IsAvailable;
            // Writes the coverage to FHIR and reads it back. The medical contract must stay None
            // and the dental one must stay IsAvailable.
            var dentalBack = converter.VosCoverage(converter.FhirCoverage(dentalOnly));
            Assert.Equal((VosCoverageSelectiveContract.None, VosCoverageSelectiveContract.IsAvailable), (dentalBack.SelectiveContractMedical, dentalBack.SelectiveContractDental));
        }

        [Fact]
        public void BaseBundle_AnswersTheCommonBundleInfo_FromStu3AndFromR4()
        {
            // The wrapper gets an STU3 entity bundle here and an R4 one further down, and the same
            // accessors are read from both.
            var stu3 = new VosBaseBundlePvsVos { Stu3VosBundlePvsVos = converter.VosBundlePvsVos(PracticeBundle()) };

            Assert.Equal((false, "031234567", "Hausarztpraxis Topp", "Praxisweg", "D", "AOK Nordost", new DateTime(2029, 12, 31)),
                (stu3.IsEmpty, stu3.OrganzationIdentifier, stu3.OrganizationName, stu3.OrganizationStreet, stu3.OrganizationCountryCode, stu3.InsuranceCompanyName, stu3.InsuranceEndDate.Value));
            Assert.Equal((VosPractitionerIdentifierType.Lanr, "838382202", "Dr. med.", "Erna", "Topp-Glücklich", VosPractitionerQualificationType.KBV, "Hausärztin"),
                (stu3.PractitionerIssuingIdentifierType, stu3.PractitionerIssuingIdentifier, stu3.PractitionerIssuingHumanNameTitle, stu3.PractitionerIssuingHumanNameFirstNames,
                 stu3.PractitionerIssuingHumanNameLastName, stu3.PractitionerIssuingQualificationType, stu3.PractitionerIssuingQualificationJobTitle));
            // No responsible practitioner is expected from this bundle.
            Assert.False(stu3.HasPractitionerResponsible);

            // The R4 data file is parsed with fully qualified R4 types, because Bundle in this
            // file names the STU3 model through the alias.
            var r4Bundle = new Hl7.Fhir.Serialization.FhirJsonParser().Parse<Hl7.Fhir.Model.Bundle>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "practice-bundle.json")));
            var r4 = new VosBaseBundlePvsVos { R4VosBundlePvsVos = new FhirR4EntityConverter(BaseUrl).VosBundlePvsVos(r4Bundle) };

            // From R4, the organization identifier type is expected as
            // TiOrganizationIdentifierType.Bsnr.
            Assert.Equal(("031234567", TiOrganizationIdentifierType.Bsnr, "D", "AOK Nordost"), (r4.OrganzationIdentifier, r4.OrganzationIdentifierType, r4.OrganizationCountryCode, r4.InsuranceCompanyName));
            Assert.Equal((VosPractitionerIdentifierType.Lanr, "838382202", "Topp-Glücklich"), (r4.PractitionerIssuingIdentifierType, r4.PractitionerIssuingIdentifier, r4.PractitionerIssuingHumanNameLastName));
        }
    }
}
