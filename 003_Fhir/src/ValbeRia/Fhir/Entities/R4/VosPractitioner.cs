/*
 * Models a practitioner whose identifier values (LANR, ZANR, Telematik-ID) are found by system URL
 * in one observable Identifiers collection instead of separate fields. The identifier type follows
 * from whether a ZANR is present. Qualification data, an ASV team number and a doctor stamp are
 * stored beside the name. IsEmpty treats the practitioner as empty when every identifier is empty
 * and no other member is set.
 */
using System.Linq;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;
using System.Collections.ObjectModel;


namespace ValbeRia.Fhir.Entities.R4
{
    public class VosPractitioner : VosEntity
    {
        public static string SystemUrlLanr => "https://fhir.kbv.de/NamingSystem/KBV_NS_Base_ANR";
        public static string SystemUrlZanr => "http://fhir.de/sid/kzbv/zahnarztnummer";
        public static string SystemUrlTelematikId => "https://gematik.de/fhir/sid/telematik-id";
        public static string SystemUrlQualificationType => "https://fhir.kbv.de/CodeSystem/KBV_CS_FOR_Qualification_Type";
        public static string SystemUrlQualificationASVTeamNumber => "https://fhir.kbv.de/NamingSystem/KBV_NS_FOR_Fachgruppennummer_ASV";
        public static string CodeQualificationJobTitle => "Berufsbezeichnung";
        public static string SystemUrlQualificationJobTitle => "https://fhir.kbv.de/CodeSystem/KBV_CS_FOR_Berufsbezeichnung";
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Practitioner";

        /// <summary>
        /// Zanr when a dental number with a non-empty value exists; otherwise Anr, even when there
        /// are no identifiers at all.
        /// </summary>
        public VosPractitionerIdentifierType IdentifierType
        {
            get { return (!Zanr.IsNullOrEmpty() ?  VosPractitionerIdentifierType.Zanr : VosPractitionerIdentifierType.Anr); }
        }
        public string Lanr
        {
            get
            {
                // Takes the value of the first identifier whose System matches. It returns null
                // when none matches or the collection is null; later duplicates are ignored.
                return Identifiers?.FirstOrDefault(id => id.System == SystemUrlLanr)?.Value;
            }
        }
        public string Zanr
        {
            get
            {
                return Identifiers?.FirstOrDefault(id => id.System == SystemUrlZanr)?.Value;
            }
        }
        public string TelematikID { get { return Identifiers?.FirstOrDefault(id => id.System == SystemUrlTelematikId)?.Value; } }
        /// <summary>
        /// Get-only and created in the constructor, so callers add and remove items but cannot swap
        /// the collection.
        /// </summary>
        public ObservableCollection<VosIdentifier> Identifiers { get; }
        public VosHumanName HumanName { get; set; }

        public VosPractitionerQualificationType QualificationType { get; set; }
        public string QualificationJobTitle { get; set; }
        public string QualificationASVTeamNumber { get; set; }
        public string DoctorStamp { get; set; }
        

        public VosPractitioner()
        {
            HumanName = new VosHumanName();
            Identifiers = new ObservableCollection<VosIdentifier>();
            QualificationType = VosPractitionerQualificationType.None;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the collections and defaults exist before
        /// Identifier is assigned.
        /// </summary>
        public VosPractitioner(string identifier)
            : this()
        {
            Identifier = identifier;
        }

        [JsonIgnore]
        public override bool IsEmpty
        {
            get
            {
                // An identifier list that is null or has no items counts as empty; otherwise every
                // item must report IsEmpty. Example: one identifier with only Use set is not
                // empty, so IsEmpty is false. The other members must also be unset: name null or
                // empty, qualification None, and the three strings blank.
                var result = ((Identifiers != null) && Identifiers.Count != 0 ? Identifiers.All(id => id.IsEmpty) : true) &&
                    (HumanName?.IsEmpty ?? true) && QualificationType ==  VosPractitionerQualificationType.None &&
                    string.IsNullOrWhiteSpace(QualificationJobTitle) && string.IsNullOrWhiteSpace(QualificationASVTeamNumber) &&
                    string.IsNullOrWhiteSpace(DoctorStamp);

                return result;

            }
        }
    }
}
