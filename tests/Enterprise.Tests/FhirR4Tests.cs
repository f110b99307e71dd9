/*
 * Exercises the R4 entity converter in both directions under xUnit. Reading starts from a practice
 * bundle that is parsed afresh from Data/practice-bundle.json in the test output folder on every
 * call, so a test can alter its copy before converting without affecting other tests. Writing
 * starts from entity bundles built in code. Their output goes through AsReceived, a JSON
 * serialize-and-parse round trip, before it is read back. The assertions therefore see what a
 * receiving system would parse, not the converter's in-memory objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using ValbeRia.Fhir;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Entities.R4.Helper;
using Xunit;
using R4Entity = ValbeRia.Fhir.Entities.R4.Base.VosEntity;

namespace Enterprise.Tests
{
    public class FhirR4Tests
    {
        /// <summary>
        /// Ends in a slash because the tests build expected full URLs by plain concatenation, for
        /// example BaseUrl + "Bundle/b1" and BaseUrl + "Medication/1".
        /// </summary>
        private const string BaseUrl = "https://pvs.example/fhir/";
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own converter
        /// bound to BaseUrl.
        /// </summary>
        private readonly FhirR4EntityConverter converter = new FhirR4EntityConverter(BaseUrl);

        // Das Aufruf-Bundle des PVS aus dem README-Beispiel (examples/FhirExample/practice-bundle.json)
        private static Bundle PracticeBundle() =>
            new FhirJsonParser().Parse<Bundle>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "practice-bundle.json")));

        /// <summary>
        /// Returns the first resource of type T in entry order and throws InvalidOperationException
        /// when there is none. The object stays inside the bundle, so changing it changes what the
        /// converter reads.
        /// </summary>
        private static T Resource<T>(Bundle bundle) where T : Resource => bundle.Entry.Select(e => e.Resource).OfType<T>().First();

        // Was das PVS liest: das geschriebene Bundle als JSON und zurück
        private static Bundle AsReceived(Bundle bundle) => new FhirJsonParser().Parse<Bundle>(new FhirJsonSerializer().SerializeToString(bundle));

        [Fact]
        public void PracticeBundle_BecomesVosEntities()
        {
            var fhirBundle = PracticeBundle();
            var composition = Resource<Composition>(fhirBundle);
            // Single throws unless the data file carries exactly one flag-state extension. Its
            // value is overwritten with code "01", which the first assertion expects back as
            // VosFlagState.ASV.
            composition.Extension.Single(e => e.Url == R4Entity.ExtensionUrlFlagState).Value = new Coding(R4Entity.SystemUrlFlagState, "01");
            // The accident extension has no value of its own and carries two sub-extensions, a
            // type code "2" and a place text. The assertion below expects them as
            // AccidentYesAtWork and "Baustelle".
            composition.Extension.Add(new Extension(R4Entity.ExtensionUrlAccident, null)
            {
                Extension = { new Extension(R4Entity.ExtensionUrlAccidentFlag, new Coding(R4Entity.SystemUrlAccidentType, "2")), new Extension(R4Entity.ExtensionUrlAccidentPlace, new FhirString("Baustelle")) }
            });

            var vos = converter.VosBundlePvsVos(fhirBundle);

            // All checks go into one tuple so a failure prints every field at once. The nullable
            // cast gives the expected tuple the same element types as the actual one, which
            // Assert.Equal needs in order to infer a single type.
            Assert.Equal((FhirStartUpContext.FirstRegulation, VosFlagState.ASV, (VosAccidentType?)VosAccidentType.AccidentYesAtWork, "Baustelle"),
                (vos.FhirCallContext(), vos.Asv, vos.CompositionIsAccident, vos.CompositionAccidentPlace));
            // The birthday is compared through its ToString form, day.month.year.
            Assert.Equal(("p1", "4711", "Ludger", "Königsstein", "22.06.1935", VosPatientGender.Male, "X234567890", VosIdentifierType.GKV),
                (vos.VosPatient.Identifier, vos.PatientIdentifier, vos.PatientFirstName, vos.PatientLastName, vos.PatientBirthday.ToString(), vos.PatientGender, vos.PatientInsuraceID, vos.IdentifierType));
            Assert.Equal(("Musterstr. 1", "10623", "Berlin"), (vos.PatientStreet, vos.PatientZipCode, vos.PatientCity));
            // The coverage end is read as a separate nullable year and month, here 2029 and 12.
            Assert.Equal(("109519005", "AOK Nordost", VosCoverageInsuranceProvider.GKV, VosCoverageInsuranceType.Member, VosCoverageDmp.DiabetesType2, "72", (int?)2029, (int?)12),
                (vos.Iknr, vos.IkName, vos.InsuranceProvider, vos.InsuranceType, vos.Dmp, vos.Wop, vos.InsuranceEndYear, vos.InsuranceEndMonth));

            var practitioner = vos.VosPractitionerIssuing;
            Assert.Equal(("838382202", VosPractitionerQualificationType.Doctor, "Hausarzt", "Dr. med.", "Topp-Glücklich"),
                (vos.Lanr, practitioner.QualificationType, practitioner.QualificationJobTitle, practitioner.HumanName.Title, practitioner.HumanName.LastName));
            Assert.Equal(("r1", "031234567", VosOrganizationIdentifierType.BSNR, "0301234567"),
                (vos.VosPractitionerRole.Identifier, vos.Bsnr, vos.VosOrganization.OrganizationIdentifierType, vos.VosOrganization.Phone));

            // Assert.Single fails on zero or several items and otherwise returns the one item for
            // further checks.
            var pzn = Assert.Single(vos.VosMedicationPZNs);
            Assert.Equal(("06313728", VosMedicationNormSize.N1, "TAB", "12", true), (pzn.PZN, pzn.NormSize, pzn.Form, pzn.Amount.Numerator.Value, pzn.Amount.HasDenominator));
            var freeText = Assert.Single(vos.VosMedicationFreeTexts);
            Assert.Equal(("m2", "Metamizol 500 mg Tropfen", (VosMedicationCategoryCode?)VosMedicationCategoryCode.Medication), (freeText.Identifier, freeText.Description, freeText.MedicationCategoryCode));
            var statement = Assert.Single(vos.VosMedicationStatements);
            // Doses are nullable decimals, here 1 in the morning and 0.5 in the evening.
            Assert.Equal(("m1", (decimal?)1m, (decimal?)0.5m, "Migräne"), (statement.MedicationIdentifier, statement.DoseMorgensValue, statement.DoseEveningsValue, statement.ReasonCode));

            Assert.Equal((decimal?)78.5m, vos.Weight);
            Assert.Equal(new[] { "Penicillin" }, vos.Allergies);
            Assert.Equal(new[] { "G43.0" }, vos.IcdCodes);
        }

        [Fact]
        public void OutgoingBundle_CarriesPrescriptionAndCancellationToThePracticeSystem()
        {
            // The identifier b1 is expected back in the bundle link as BaseUrl + "Bundle/b1". The
            // check number is expected as the value of the link's nested identifier extension.
            var vosPvs = new VosBundleVosPvs(BaseUrl) { BundlePvsVosIdentifier = "b1", DeviceNashipCheckNumber = "Y/400/2107/36/999" };
            // The four constructor arguments are bare ids. The read-back assertion expects them as
            // Patient/p1, PractitionerRole/r1, Coverage/v1 and Medication/m1, which shows the
            // argument order.
            vosPvs.MedicationRequests.Add(new VosMedicationRequest("p1", "r1", "v1", "m1") { Identifier = "q1", AuthoredOn = "2024-03-12", Note = "bei Bedarf", DosageFlag = true, DosageInstructions = "1-0-1" });
            var cancellation = new VosProvenanceEPrescription { Identifier = "x1", Recorded = "2024-03-12T10:00:00+01:00", WhoReference = "PractitionerRole/r1" };
            // The cancellation targets a document reference. After the round trip, the target, the
            // who-reference and the provenance activity code are checked.
            cancellation.Targets.Add(new VosProvenanceTarget { ElementReference = "DocumentReference/e1", Type = VosProvenanceEPrescription.TargetDocuRefType });
            vosPvs.ProvenanceEPrescriptions.Add(cancellation);

            var bundle = converter.FhirBundleGalsavanPvs(vosPvs);

            // The profile carries a version suffix after a pipe, written as the constant plus
            // "|2.1.0".
            Assert.Equal((Bundle.BundleType.Transaction, VosBundleVosPvs.Profile + "|2.1.0"), (bundle.Type, bundle.Meta.Profile.Single()));
            var link = bundle.Link.Single();
            Assert.Equal((BaseUrl + "Bundle/b1", "Y/400/2107/36/999"), (link.Url, ((Identifier)link.Extension.Single().Extension.Single().Value).Value));
            // The medication request is expected before the provenance, each under BaseUrl plus
            // resource type and id.
            Assert.Equal(new[] { BaseUrl + "MedicationRequest/q1", BaseUrl + "Provenance/x1" }, bundle.Entry.Select(e => e.FullUrl));
            // Every entry of the transaction is expected as a POST request.
            Assert.All(bundle.Entry, e => Assert.Equal(Bundle.HTTPVerb.POST, e.Request.Method));

            // Reading the written bundle after a JSON round trip checks that nothing the reader
            // needs exists only in memory.
            var received = converter.VosBundlePvsVos(AsReceived(bundle));
            var request = Assert.Single(received.VosMedicationRequests);
            Assert.Equal(("Medication/m1", "Patient/p1", "PractitionerRole/r1", "Coverage/v1", "2024-03-12", "bei Bedarf", (bool?)true, "1-0-1"),
                (request.MedicationIdentifierReference, request.PatientIdentifierReference, request.RequesterIdentifierReference, request.InsuranceIdentifierReference, request.AuthoredOn, request.Note, request.DosageFlag, request.DosageInstructions));
            var provenance = Assert.Single(received.VosProvenanceEPrescriptions);
            Assert.Equal(("DocumentReference/e1", "PractitionerRole/r1", VosProvenanceEPrescription.ActivityCode), (provenance.Targets.Single().ElementReference, provenance.WhoReference, provenance.Codings.Single().Code));
        }

        [Fact]
        public void EachMedicationKind_GoesToFhirAndBack()
        {
            var vosPvs = new VosBundleVosPvs(BaseUrl);
            // A PZN medication with an amount ratio whose numerator is 12 pieces and which has a
            // denominator.
            vosPvs.MedicationPZNs.Add(new VosMedicationPZN
            {
                Identifier = "m1", PZN = "06313728", TradeName = "Sumatriptan 100 mg", NormSize = VosMedicationNormSize.N2, Form = "TAB",
                Amount = new VosRatio { Numerator = new VosQuantity { Value = "12", Unit = "St" }, HasDenominator = true }
            });
            // For the DiGA medication, only identifier and PZN are checked after reading back. Its
            // dates, status and usage restriction are checked in the written FHIR instead.
            vosPvs.MedicationDigas.Add(new VosMedicationDiga
            {
                Identifier = "m2", PZN = "17946626", Dispensable = true, ExpectedStartOfReimbursementTo = "2025-06-30",
                DigaStatus = new VosMedicationDigaStatus { StatusPermanent = true },
                DigaUsageRestriction = new VosMedicationDigaUsageRestriction { AgeFrom = 18, Observations = new List<VosCoding> { new VosCoding { System = VosIcd10.System, Code = "F32.1" } } }
            });
            vosPvs.MedicationFreeTexts.Add(new VosMedicationFreeText { Identifier = "m3", Description = "Metamizol 500 mg Tropfen", MedicationCategoryCode = VosMedicationCategoryCode.Narcotic });

            var bundle = converter.FhirBundleGalsavanPvs(vosPvs);

            // Selects Medication m2 and then its one extension with the PZN DiGA URL. Either
            // Single throws if the item is missing or repeated.
            var diga = bundle.Entry.Select(e => e.Resource).OfType<Medication>().Single(m => m.Id == "m2").Extension.Single(e => e.Url == R4Entity.ExtensionUrlMedicationPZNDiGA);
            // The sub-extensions must appear in this order, because the following assertions
            // address them by index. The URL constants are defined on VosMedicationFreeText.
            Assert.Equal(new[] { VosMedicationFreeText.ExtensionUrlDigaExpectedStartOfReimbursementTo, VosMedicationFreeText.ExtensionUrlDigaDispensable, VosMedicationFreeText.ExtensionUrlDigaelementStatus, VosMedicationFreeText.ExtensionUrlDigaelementUsageRestriction }, diga.Extension.Select(e => e.Url));
            // The reimbursement date is written as the end of a Period whose start stays null.
            Assert.Equal(("2025-06-30", null), (((Period)diga.Extension[0].Value).End, ((Period)diga.Extension[0].Value).Start));
            var restriction = diga.Extension[3].Extension;
            // Index 0 of the usage restriction holds the observation code "F32.1", and index 1
            // holds the minimum age 18 as a FhirDecimal.
            Assert.Equal(("F32.1", 18m), (((CodeableConcept)restriction[0].Value).Coding.Single().Code, ((FhirDecimal)restriction[1].Value).Value));

            var received = converter.VosBundlePvsVos(AsReceived(bundle));
            var pzn = Assert.Single(received.VosMedicationPZNs);
            Assert.Equal(("06313728", "Sumatriptan 100 mg", VosMedicationNormSize.N2, "TAB", "12", "St", true),
                (pzn.PZN, pzn.TradeName, pzn.NormSize, pzn.Form, pzn.Amount.Numerator.Value, pzn.Amount.Numerator.Unit, pzn.Amount.HasDenominator));
            Assert.Equal(("m2", "17946626"), (received.VosMedicationDigas.Single().Identifier, received.VosMedicationDigas.Single().PZN));
            var freeText = Assert.Single(received.VosMedicationFreeTexts);
            Assert.Equal(("m3", "Metamizol 500 mg Tropfen", (VosMedicationCategoryCode?)VosMedicationCategoryCode.Narcotic), (freeText.Identifier, freeText.Description, freeText.MedicationCategoryCode));

            // ohne Kennungen: jede Medikation bekommt ihre eigene Nummer; ein Hilfsmittel mit Beschreibung behält seine Klassifikation
            var withoutIds = new VosBundleVosPvs(BaseUrl);
            // Neither medication in this bundle has an identifier, so the converter has to number
            // them itself.
            withoutIds.MedicationFreeTexts.Add(new VosMedicationFreeText { Description = "Kompressionsstrumpf", HmvClassificationCode = "17.06.01.0001" });
            withoutIds.MedicationPZNs.Add(new VosMedicationPZN { PZN = "06313728" });
            var entries = converter.FhirBundleGalsavanPvs(withoutIds).Entry;
            // The free text, added first, is expected as Medication/1 and the PZN as Medication/2.
            Assert.Equal(new[] { BaseUrl + "Medication/1", BaseUrl + "Medication/2" }, entries.Select(e => e.FullUrl));
            var code = ((Medication)entries[0].Resource).Code;
            Assert.Equal("Kompressionsstrumpf", code.Text);
            // The classification coding comes before the description coding, while the description
            // text also fills Code.Text.
            Assert.Equal(new[] { VosMedicationFreeText.SystemUrlHmvClassificationCode, VosMedicationFreeText.SystemUrlDescription }, code.Coding.Select(c => c.System));
        }

        [Fact]
        public void MissingOrBrokenResources_FollowTheConvertersOwnPaths()
        {
            // ohne Patient: nur der Verweis aus der Composition, nicht geladen
            var withoutPatient = PracticeBundle();
            // Once the Patient resource is removed, only the composition's reference to p1
            // remains.
            withoutPatient.Entry.RemoveAll(e => e.Resource is Patient);
            var vos = converter.VosBundlePvsVos(withoutPatient);
            // The patient entity keeps the referenced id but reports IsLoaded false and IsEmpty
            // true.
            Assert.Equal(("p1", false, true), (vos.VosPatient.Identifier, vos.VosPatient.IsLoaded, vos.VosPatient.IsEmpty));

            // Kostenträgertyp ohne Code: der Fehler nennt Bundle und Coverage
            var broken = PracticeBundle();
            // Clearing the code of the first coverage-type coding is expected to make the
            // conversion fail.
            Resource<Coverage>(broken).Type.Coding[0].Code = null;
            // Assert.Throws matches the exact type, so a derived exception type would fail this
            // test.
            var error = Assert.Throws<Exception>(() => converter.VosBundlePvsVos(broken));
            // The outer message names the bundle by its id, and the inner exception names the
            // coverage as v1. The failing resource can therefore be traced through both levels.
            Assert.Contains("fhirBundle (Id = 2b6f3a62-7d4e-4c4f-9a51-1c2a8e0d5f10)", error.Message);
            Assert.Contains("fhirCoverage (ID = v1)", error.InnerException.Message);
        }

        [Fact]
        public void UnknownObservation_IsSkipped()
        {
            var fhirBundle = PracticeBundle();
            // This LOINC code has no matching entity, so the converter is expected to skip it
            // rather than fail.
            var heartRate = new Observation { Id = "w2", Code = new CodeableConcept(R4Entity.SystemUrlLoincOrg, "8867-4"), Value = new Quantity(72, "/min") };
            fhirBundle.Entry.Add(new Bundle.EntryComponent { Resource = heartRate });
            // A known height observation is added next to the unknown one, showing that it is
            // still read.
            fhirBundle.Entry.Add(new Bundle.EntryComponent { Resource = new Observation { Id = "w3", Code = new CodeableConcept(R4Entity.SystemUrlLoincOrg, VosObservationHeight.CodeObservationLoincOrg), Value = new Quantity(182, "cm") } });

            var vos = converter.VosBundlePvsVos(fhirBundle);

            // GetObservationObject returns null for the unmapped code, which is how that
            // observation is left out.
            Assert.Null(converter.GetObservationObject(heartRate));
            // Weight comes from the data file and height from w3. Creatinine stays null, and
            // Pregnant counts as false when it is null because of ??.
            Assert.Equal(((decimal?)78.5m, (decimal?)182m, (decimal?)null, false), (vos.Weight, vos.Height, vos.CreatinineValue, vos.Pregnant ?? false));
        }
    }
}
