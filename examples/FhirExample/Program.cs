// Beispiel: liest ein Aufruf-Bundle, wie es ein Praxisverwaltungssystem (PVS) an die Verordnungssoftware sendet (FHIR R4, KBV-Profile),
// wandelt es mit FhirR4EntityConverter in die Vos-Entitäten, gibt Patient, Versicherung und Medikation aus
// und baut daraus das Antwort-Bundle an das PVS. Mit "stu3" [Geburtsdatum]: der STU3-Weg (Stu3Example.cs).
using System;
using System.IO;
using System.Linq;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using ValbeRia.Fhir;
using ValbeRia.Fhir.Entities.R4;

namespace FhirExample
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Only the exact first argument stu3 selects the STU3 path; with no arguments
            // FirstOrDefault gives null and the R4 path runs.
            if (args.FirstOrDefault() == "stu3")
            {
                // The second argument becomes the patient's birth date in the built bundle, and
                // 1935-06-22 is used when it is absent.
                Stu3Example.Run(args.ElementAtOrDefault(1) ?? "1935-06-22");
                return;
            }

            // Without an argument the bundle is read from practice-bundle.json in the program's
            // base directory, not the working directory.
            var file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "practice-bundle.json");
            var fhirBundle = new FhirJsonParser().Parse<Bundle>(File.ReadAllText(file));

            // The base URL given here is read back as converter.BaseUrl for the answer bundle
            // below.
            var converter = new FhirR4EntityConverter("https://pvs.example/fhir");
            var pvsVos = converter.VosBundlePvsVos(fhirBundle);

            Console.WriteLine($"Aufrufkontext:  {pvsVos.FhirCallContext()}");
            Console.WriteLine($"Patient:        {pvsVos.PatientFirstName} {pvsVos.PatientLastName}, geb. {pvsVos.PatientBirthday}, {pvsVos.PatientGender}, {pvsVos.PatientStreet}, {pvsVos.PatientZipCode} {pvsVos.PatientCity}");
            Console.WriteLine($"                Versichertennummer {pvsVos.PatientInsuraceID} ({pvsVos.IdentifierType}), Gewicht {pvsVos.Weight} kg, Allergien: {string.Join(", ", pvsVos.Allergies)}, ICD-10: {string.Join(", ", pvsVos.IcdCodes)}");
            Console.WriteLine($"Versicherung:   {pvsVos.IkName} (IK {pvsVos.Iknr}), {pvsVos.InsuranceProvider}, {pvsVos.InsuranceType}, DMP {pvsVos.Dmp}, gültig bis {pvsVos.InsuranceEndMonth:00}/{pvsVos.InsuranceEndYear}");
            // The issuing practitioner is read through ?., so its fields print empty when it is
            // missing; the organization is read directly.
            Console.WriteLine($"Arzt:           {pvsVos.VosPractitionerIssuing?.HumanName.Title} {pvsVos.VosPractitionerIssuing?.HumanName.FirstNames.FirstOrDefault()} {pvsVos.VosPractitionerIssuing?.HumanName.LastName}, LANR {pvsVos.Lanr}, {pvsVos.VosOrganization.Name}, BSNR {pvsVos.Bsnr}");

            foreach (var medication in pvsVos.VosMedicationPZNs)
                Console.WriteLine($"Medikament:     PZN {medication.PZN} {medication.TradeName}, {medication.NormSize}, {medication.Amount?.Numerator?.Value} {medication.Amount?.Numerator?.Unit}");
            foreach (var medication in pvsVos.VosMedicationFreeTexts)
                Console.WriteLine($"Medikament:     Freitext {medication.Description} ({medication.MedicationCategoryCode})");
            // Noon and night doses print 0 when null, so a statement reads like 1-0-1-0; morning
            // and evening doses print as they stand.
            foreach (var statement in pvsVos.VosMedicationStatements)
                Console.WriteLine($"Einnahme:       {statement.MedicationIdentifierReference} {statement.DoseMorgensValue}-{statement.DoseNoonValue ?? 0}-{statement.DoseEveningsValue}-{statement.DoseNightValue ?? 0} wegen {statement.ReasonCode}");

            // Antwort an das PVS: die Verordnung des PZN-Medikaments
            var vosPvs = new VosBundleVosPvs(converter.BaseUrl)
            {
                BundlePvsVosIdentifier = pvsVos.Identifier,
                DeviceNashipCheckNumber = "Y/400/2107/36/999",
                UserPrimarySystemPrimarySystemIdentifier = "Praxis-Anwender"
            };
            // First throws InvalidOperationException when the call bundle has no PZN medication,
            // so this part needs at least one.
            var prescribed = pvsVos.VosMedicationPZNs.First();
            // The prescribed medication is put into the answer itself, next to the request that
            // names it by identifier.
            vosPvs.MedicationPZNs.Add(prescribed);
            // Patient, practitioner role and coverage are linked by the identifiers they had in
            // the call bundle.
            vosPvs.MedicationRequests.Add(new VosMedicationRequest(pvsVos.VosPatient.Identifier, pvsVos.VosPractitionerRole.Identifier, pvsVos.VosCoverage.Identifier, prescribed.Identifier)
            {
                AuthoredOn = DateTime.Today.ToString("yyyy-MM-dd"),
                DosageFlag = true,
                DosageInstructions = "1-0-1/2-0",
                SubstitutionAllowed = true
            });

            // The filled answer entity is turned back into a FHIR bundle and printed as indented
            // JSON after a blank line.
            var answer = converter.FhirBundleGalsavanPvs(vosPvs);
            Console.WriteLine();
            Console.WriteLine(new FhirJsonSerializer(new SerializerSettings { Pretty = true }).SerializeToString(answer));
        }
    }
}
