// Beispiel STU3 (KBV-VoS-Profile 1.20): ein Aufruf-Bundle des PVS, im Code gebaut, mit FhirStu3EntityConverter in die Vos-Entitäten gewandelt
// und mit Stu3FhirEntityValidator geprüft. Das STU3-Modell steht wie R4B im Namensraum Hl7.Fhir.Model, daher über extern alias stu3.
extern alias stu3;
using System;
using System.Linq;
using stu3::Hl7.Fhir.Model;
using ValbeRia.Fhir;
using ValbeRia.Fhir.Entities.Stu3;
using Stu3Entity = ValbeRia.Fhir.Entities.Stu3.Base.VosEntity;

namespace FhirExample
{
    internal static class Stu3Example
    {
        /// <summary>
        /// References here are plain type/id text such as Patient/p1, matching the ends of the
        /// entry FullUrls built below.
        /// </summary>
        private static ResourceReference Ref(string reference) => new ResourceReference { Reference = reference };

        /// <summary>
        /// A concept with exactly one coding of the given system and code.
        /// </summary>
        private static CodeableConcept Code(string system, string code) => new CodeableConcept { Coding = { new Coding { System = system, Code = code } } };

        /// <summary>
        /// An author reference is marked only by a type code; the composition uses one code for the
        /// user and another for the device.
        /// </summary>
        private static Identifier Author(string code) => new Identifier { Type = Code(VosBundlePvsVos.SystemUrlCompositionAuthorType, code) };

        private static HumanName Name(string given, string family)
        {
            var name = new HumanName { Given = new[] { given }, Family = family };
            // The family name is set twice: as the plain family text and as the value of the
            // last-name extension on the family element.
            name.FamilyElement.Extension.Add(new Extension { Url = Stu3Entity.HumanNameExtensionUrlLastName, Value = new FhirString(family) });
            return name;
        }

        internal static void Run(string birthDate)
        {
            // Resources link by type/id text: the composition names user and device as authors,
            // the organization as custodian, and the practitioner, role and patient in its
            // section, while its subject carries only the call-context extension with code 2.
            var resources = new Resource[]
            {
                new Composition
                {
                    Id = "c1", Title = "Aufruf",
                    Author = { new ResourceReference { Reference = "Practitioner/u1", Identifier = Author(VosBundlePvsVos.CodeAuthorTypeUserPrimarySystem) }, new ResourceReference { Reference = "Device/d1", Identifier = Author(VosBundlePvsVos.CodeAuthorTypeDevice) } },
                    Custodian = Ref("Organization/o1"),
                    Subject = new ResourceReference { Extension = { new Extension { Url = VosBundlePvsVos.ExtensionUrlCallContext, Value = Code(VosBundlePvsVos.SystemUrlCallContext, "2") } } },
                    Section = { new Composition.SectionComponent { Entry = { Ref("Practitioner/pr1"), Ref("PractitionerRole/r1"), Ref("Patient/p1") } } }
                },
                new Practitioner { Id = "u1", Meta = new Meta { Profile = new[] { VosUserPrimarySystem.Profile } }, Name = { Name("Maria", "Helferin") } },
                new Device { Id = "d1", Identifier = { new Identifier { System = VosDevice.SystemUrlPrimarySystemIdentifier, Value = "Y/400/1904/36/112" } } },
                new Practitioner
                {
                    Id = "pr1", Identifier = { new Identifier { System = VosPractitioner.SystemUrlLanr, Value = "838382202" } }, Name = { Name("Erna", "Topp-Glücklich") },
                    Telecom = { new ContactPoint { System = ContactPoint.ContactPointSystem.Phone, Value = "030 1234567" } }
                },
                new PractitionerRole { Id = "r1", Practitioner = Ref("Practitioner/pr1") },
                new Organization
                {
                    Id = "o1", Identifier = { new Identifier { System = VosOrganization.SystemUrlBsnr, Value = "031234567" } }, Name = "Hausarztpraxis Topp",
                    Address = { new Address { LineElement = { new FhirString("Praxisweg 2") { Extension = { new Extension { Url = Stu3Entity.AddressExtensionUrlStreet, Value = new FhirString("Praxisweg") } } } }, PostalCode = "10115", City = "Berlin" } }
                },
                new Patient
                {
                    Id = "p1", Identifier = { new Identifier { System = "http://fhir.de/NamingSystem/gkv/kvid-10", Value = "X234567890" } }, Name = { Name("Ludger", "Königsstein") },
                    Gender = AdministrativeGender.Male, BirthDate = birthDate, Address = { new Address { City = "Berlin", PostalCode = "10623" } }
                }
            };
            var fhirBundle = new Bundle { Id = "b1", Type = Bundle.BundleType.Document };
            fhirBundle.Entry.AddRange(resources.Select(resource => new Bundle.EntryComponent { FullUrl = $"https://pvs.example/fhir/{resource.GetType().Name}/{resource.Id}", Resource = resource }));

            // The converter gets the same base URL as the FullUrls above.
            var pvsVos = new FhirStu3EntityConverter("https://pvs.example/fhir").VosBundlePvsVos(fhirBundle);

            // FhirCallContext is a property here, unlike the method called in the R4 example.
            Console.WriteLine($"Aufrufkontext:  {pvsVos.FhirCallContext}");
            // The birth date printed is the text handed to Run, which is 1935-06-22 by default.
            Console.WriteLine($"Patient:        {pvsVos.VosPatient.HumanName.FirstNames.FirstOrDefault()} {pvsVos.VosPatient.HumanName.LastName}, geb. {pvsVos.VosPatient.BirthdayFhir}, {pvsVos.VosPatient.Gender}, Versichertennummer {pvsVos.VosPatient.PatientIdentifierValue}");
            Console.WriteLine($"Arzt:           {pvsVos.VosPractitionerIssuing.HumanName.Text}, LANR {pvsVos.VosPractitionerIssuing.Lanr}, {pvsVos.VosOrganization.Name}, BSNR {pvsVos.VosOrganization.Bsnr}");
            Console.WriteLine($"Anwender:       {pvsVos.VosUserPrimarySystem.HumanName.Text}, System {pvsVos.VosDevice.PrimarySystemIdentifier}");
            // A null result from the validator means no errors and prints keine Fehler; any other
            // result is printed as the validator's text.
            Console.WriteLine("Prüfung:        " + (Stu3FhirEntityValidator.VosBundlePvsVosValidation(pvsVos) ?? "keine Fehler"));
        }
    }
}
