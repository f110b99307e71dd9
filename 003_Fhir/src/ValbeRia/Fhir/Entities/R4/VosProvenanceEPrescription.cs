/*
 * Models a provenance entry recording a deletion: its targets, recording time, codings, the acting
 * reference and who it acts on behalf of. Static constants give the code system URLs for activity,
 * agent type and agent role, and the target type names. The constructor creates both collections
 * so callers can add items at once.
 */
using System.Collections.ObjectModel;
using ValbeRia.Fhir.Entities.R4.Helper;


namespace ValbeRia.Fhir.Entities.R4
{
    public class VosProvenanceEPrescription : VosEntry
    {
        /// <summary>
        /// Instance property, unlike the static constants next to it, so reading it needs an
        /// object.
        /// </summary>
        public string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Provenance_ePrescription";
        public static string SystemUrlActivity => "http://terminology.hl7.org/CodeSystem/v3-DataOperation";
        public static string SystemUrlAgentType => "http://terminology.hl7.org/CodeSystem/provenance-participant-type";
        public static string SystemUrlAgentRole => "http://terminology.hl7.org/CodeSystem/v3-RoleClass";
        /// <summary>
        /// Type names used to label targets that point to a document reference or to a bundle.
        /// </summary>
        public static string TargetDocuRefType => "DocumentReference";
        public static string TargetBundleType => "Bundle";
        public static string ActivityCode => "DELETE";
        public ObservableCollection<VosProvenanceTarget> Targets { get; set; }
        public string Recorded { get; set; }
        public ObservableCollection<VosCoding> Codings { get; set; }
        public string WhoReference { get; set; }
		public string OnBehalfOf { get; set; }

		/// <summary>
		/// Creates both collections so callers can add items right away. Because the setters are
		/// public, a caller may still replace either collection with null.
		/// </summary>
		public VosProvenanceEPrescription()
        {
            Targets = new ObservableCollection<VosProvenanceTarget>();
            Codings = new ObservableCollection<VosCoding>();
        }
    }
}
