using Hl7.Fhir.Model;

using Newtonsoft.Json;

using System.Collections.ObjectModel;

using GalsavanFramework;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Converter;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// A medication-plan entry. References to the patient, document and medication are held as
    /// "Type/id" strings, and the intake times are held as a list of VosDosage entries.
    /// </summary>
    public class VosMedicationStatement : VosEntry
    {
        /// <summary>
        /// Profil des Medikationsplan-Eintrags
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_MedicationStatement_MP";
        /// <summary>
        /// Meta: is permanent flag
        /// </summary>
        public static string ExtensionUrlIsPermanent => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_isPermanent";

        /// <summary>
        /// Steht drin wenn etwas im Dauermedikationsplan steht
        /// </summary>
        public bool? IsPermanent { get; set; }

        #region References
        /// <summary>
        /// Meta: Medication-UUID (inkl. Prefix im String)
        /// </summary>
        public string MedicationIdentifierReference { get; set; }
        /// <summary>
        /// Definition of a Medication ID / Its extern definition
        /// </summary>
        public string MedicationExternalIdentifier { get; set; }
        /// <summary>
        /// This is computed from MedicationIdentifierReference on every read and has no setter, so
        /// change the reference string instead.
        /// </summary>
        public string MedicationIdentifier => MedicationIdentifierReference.GetIdFromString();
        /// <summary>
        /// Meta: Patient-UUID (inkl. Prefix im String)
        /// </summary>
        public string PatientIdentifierReference { get; set; }
        public string PatientIdentifier => PatientIdentifierReference.GetIdFromString();
        /// <summary>
        /// Meta: DocumentReference-UUID (inkl. Prefix im String)
        /// </summary>
        public string DocumentReferenceIdentifierReference { get; set; }
        public string DocumentReferenceIdentifier => DocumentReferenceIdentifierReference.GetIdFromString();
        /// <summary>
        /// Meta: Grund für den Eintrag in die Medikationsliste
        /// </summary>
        public string ReasonCode { get; set; }
        /// <summary>
        /// Meta: Text anzeige ohne Function für die Dosierung
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// Verabreichungszeitpunkt: Dosierung und Zeit
        /// Morgen = 0
        /// Mittag = 3
        /// Abends = 7
        /// Nachts = 10
        /// </summary>
        public ObservableCollection<VosDosage> Dosages { get; set; }

        /// <summary>
        /// These four values are separate from Dosages. The constructor below fills only Dosages
        /// and leaves these null.
        /// </summary>
        public decimal? DoseMorgensValue { get; set; }
        public decimal? DoseNoonValue { get; set; }
        public decimal? DoseEveningsValue { get; set; }
        public decimal? DoseNightValue { get; set; }
        #endregion

        public VosMedicationStatement() : base()
        {
            Dosages = new ObservableCollection<VosDosage>();
        }

        /// <summary>
        /// A null or empty identifier leaves its reference null, and a null dose adds no entry.
        /// Entries are added in the order morning, noon, evening, night, skipping nulls. So a list
        /// index says nothing about time of day: with only noon and night given, NOON sits at index
        /// 0.
        /// </summary>
        public VosMedicationStatement(string patientIdentifier, string documentReferenceIdentifier, decimal? doseMorgens, decimal? doseNoon, decimal? doseEvenings, decimal? doseNight) : this()
        {
            if (!patientIdentifier.IsNullOrEmpty())
            {
                // For example, "abc" is stored as "Patient/abc".
                PatientIdentifierReference = $"Patient/{patientIdentifier}";
            }

            if (!documentReferenceIdentifier.IsNullOrEmpty())
            {
                DocumentReferenceIdentifierReference = $"DocumentReference/{documentReferenceIdentifier}";
            }

            if (doseMorgens != null)
            {
                // decimal.ToString() uses the current culture, so 0.5 becomes "0,5" under a German
                // culture.
                Dosages.Add(new VosDosage() { Timing = Timing.EventTiming.MORN, Quantity = new VosQuantity() { Value = doseMorgens.Value.ToString() } });
            }

            if (doseNoon != null)
            {
                Dosages.Add(new VosDosage() { Timing = Timing.EventTiming.NOON, Quantity = new VosQuantity() { Value = doseNoon.Value.ToString() } });
            }

            if (doseEvenings != null)
            {
                Dosages.Add(new VosDosage() { Timing = Timing.EventTiming.EVE, Quantity = new VosQuantity() { Value = doseEvenings.Value.ToString() } });
            }

            if (doseNight != null)
            {
                Dosages.Add(new VosDosage() { Timing = Timing.EventTiming.NIGHT, Quantity = new VosQuantity() { Value = doseNight.Value.ToString() } });
            }
        }
    }
}
