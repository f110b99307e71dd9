using Hl7.Fhir.Model;

using Newtonsoft.Json;

using System;
using System.Collections.ObjectModel;
using System.Linq;

using GalsavanFramework;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Converter;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// A prescription entry that points to patient, requester, coverage and medication through
    /// relative "Type/id" strings rather than through object references.
    /// </summary>
    public class VosMedicationRequest : VosEntry
    {
        #region Main Bundle/Prescription
        /// <summary>
        /// Static here, unlike the virtual instance Profile of the medication types, so it is read
        /// from the type rather than from an object.
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Prescription";


        #region Unfallkennzeichen
        /// <summary>
        /// Zum Datenmodell Unfallkennzeichen aus dem Standard (von BGs dringend empfohlen)
        /// !! Dieses Feld muss nicht ausgegeben und verarbeitet werden. !!
        /// </summary>
        public static string ExtensionUrlStatusCoPayment => "https://fhir.kbv.de/StructureDefinition/KBV_EX_FOR_StatusCoPayment";
        public static string SystemUrlStatusCoPayment => "https://fhir.kbv.de/CodeSystem/KBV_CS_FOR_StatusCoPayment";




        public static string ExtensionUrlEmergencyServicesFee => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_EmergencyServicesFee"; //Notfall
        public static string ExtensionUrlBVG => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_BVG"; //Bundesversorgungsgesetz
        #endregion
        /// <summary>
        /// Prescription Technical Type
        /// </summary>
        public static string ExtensionUrlPrescriptionType => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_PrescriptionType";
        public static string SystemUrlPrescriptionType => "https://fhir.kbv.de/CodeSystem/KBV_CS_VoS_PrescriptionType";


        #region T-Prescriptions
        /// <summary>
        /// The four short names below are the urls of nested extensions inside this one. Each
        /// carries a yes/no coding for the matching IsSafetyRegulations, IsInformationsmaterial,
        /// IsInLabel or IsOffLabel property.
        /// </summary>
        public static string ExtensionUrlTPrescriptionMarks => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_T_Prescription_Marks";
        /// <summary>
        /// (YesNo Codings)
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlTPrescriptionMarksSafetyRegulations => "Sicherheitsbestimmungen";
        /// <summary>
        /// (YesNo Codings)
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlTPrescriptionMarksInformationsmaterial => "Informationsmaterial";
        /// <summary>
        /// (YesNo Codings)
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlTPrescriptionMarksInLabel => "In-Label";
        /// <summary>
        /// (YesNo Codings)
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlTPrescriptionMarksOffLabel => "Off-Label";
        #endregion

        #region BTM-Prescription
        public static string ExtensionUrlBTMPrescriptionMarks => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_BTM_Prescription_Marks";
        #endregion

        /// <summary>
        /// Extension:DosageFlag
        /// </summary>
        public static string ExtensionUrlDosageFlag => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_DosageFlag";
        /// <summary>
        /// {Package}
        /// </summary>
        public static string CodeDispenseRequest => "{Package}";


        #region Medication-Prescription-Settings like Included:true
        #region Extensions
        /// <summary>
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlHmv => "Hilfsmittel";
        /// <summary>
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlVaccine => "Impfstoff";
        /// <summary>
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlConsultationHoursRequired => "SprechstundenBedarf";
        /// <summary>
        /// Necessary for other secondary nested extensions in an outer extension YesNo Codings)
        /// </summary>
        public static string ExtensionUrlDutyToGiveReasons => "Begründungspflicht";
        #endregion
        #endregion

        #region Mehrfachverordnung
        /// <summary>
        /// Ext.: Multiple Prescription
        /// Meaning: Multiple prescriptions have been made
        /// </summary>
        /// <example>
        /// --> (Start of extension for Order Numbering) <-- 
        /// <extension url="Nummerierung">
        /// 	<valueRatio>
        ///		  <numerator>1</numerator>
        ///		  <denominator>3</denominator>
        ///		</valueRatio>
        ///	</extension>
        ///<!-- (End of extension for Order Numbering) -->
        ///
        /// <!-- (Start of nested extension of the outer array Multiple Prescription) -->
        /// 
        /// <!-- Some internaly, for exsample: Time -->
        /// <extension url="Zeitraum">
        ///				<valuePeriod>
        ///					<start value="2020-10-09"/>
        ///					<end value="2020-10-09"/>
        ///			</valuePeriod>
        ///		</extension>
        ///		
        ///		<!-- Some internaly, for exsample: IDs -->
        ///		<extension url="ID">
        ///			<valueIdentifier>
        ///				<system value="urn:ietf:rfc:3986"/>
        ///				<value value="urn:uuid:3d765b79-4601-44e9-856b-4d669e392283"/>
        ///			</valueIdentifier>
        ///		</extension>
        ///	
        ///		<!-- Some internaly, for exsample: the YesNo Code-->
        ///		<extension url="Kennzeichen">
        ///			<valueCoding>
        ///				<extension url="code">
        ///					<valueBoolean value="false"/>
        ///				</extension>
        ///			</valueCoding>
        ///		</extension>
        ///		
        ///		</extension>
        ///		<!-- (End outer array extensions) -->
        /// <extension url="Nummerierung">
        ///
        ///			<!-- (Nested extenstions for Identifier)) -->
        ///			<extension url="Nummerierung">
        ///				<valueRatio>
        ///					<numerator>
        ///						<value value="2"/>
        ///					</numerator>
        ///					<denominator>
        ///						<value value="3"/>
        ///					</denominator>
        ///				</valueRatio>
        ///			</extension>
        ///                                     
        ///			<!-- (Nested extenstions for Time) )-->
        ///			 <extension url="Zeitraum">
        ///				<valuePeriod>
        ///					<start value="2020-10-10"/>
        ///					<end value="2020-10-10"/>
        ///				</valuePeriod>
        ///			 </extension>
        ///			
        ///			<!-- (Nested extenstions for ID) -->
        ///			<extension url="ID">
        ///	    		<valueIdentifier>
        ///		    		<system value="urn:ietf:rfc:3986"/>
        ///		    		<value value="urn:uuid:3d765b79-4601-44e9-856b-4d669e392284"/>
        ///	    		</valueIdentifier>
        ///			</extension>
        ///			
        ///			<!-- (Nested extenstions for YesNo-Code) -->
        ///			 <extension url="Kennzeichen">
        ///				<valueCoding>
        ///					<extension url="code">
        ///						<valueBoolean value="false"/>
        ///					</extension>
        ///				</valueCoding>
        ///			 </extension>
        ///		</extension>
        /// 
        /// <!-- (End of nested extension of the outer array Multiple Prescription) -->
        /// </example>
        public static string ExtensionMehrfachverordnungUrl => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_Multiple_Prescription";
        /// <summary>
        /// Nested Extension: Order Numbering
        /// Meaning: Order number, for example order 2 of 3
        /// </summary>
        public static string ExtensionNummerierungUrl => "Nummerierung";
        /// <summary>
        /// Nested Extension:  Time
        /// Meaning: Valid timeframe for the prescription
        /// </summary>
        public static string ExtensionZeitraumUrl => "Zeitraum";
        /// <summary>
        /// Nested Extension: Prescription ID
        /// Meaning: The ID of this prescription
        /// </summary>
        public static string ExtensionIdUrl => "ID";
        /// <summary>
        /// Used as a pair for the nested ID extension: system urn:ietf:rfc:3986 with a value that
        /// starts with "urn:uuid:" and is followed by a UUID, as in the example above.
        /// </summary>
        public static string ExtensionIdSystem => "urn:ietf:rfc:3986";
        public static string ExtensionIdValue => "urn:uuid:";
        /// <summary>
        /// Nested Extension: Label
        /// Meaning: Replaced Prescription
        /// </summary>
        public static string ExtensionKennzeichenUrl => "Kennzeichen";
        #endregion
        #endregion


        #region Properties
        /// <summary>
        /// Notfall: Yes/no?
        /// Siehe Extensions: KBV_EX_ERP_EmergencyServicesFee 
        /// </summary>
        public bool? IsEmergencyServicesFee { get; set; }

        /// <summary>
        /// Bundesversorgungsgesetz: Yes/no?
        /// Siehe Extensions: KBV_EX_ERP_BVG 
        /// </summary>
        public bool? IsBVG { get; set; }
        /// <summary>
        /// True: There was an accident or illness based on an accident
        /// </summary>
        public bool? Accident { get; set; }


        #region Work
        /// <summary>
        /// True: There was a work accident on the way to/from work
        /// </summary>
        public bool? WorkAccident { get; set; }
        /// <summary>
        /// True: There was a work-related illness
        /// </summary>
        public bool? OccupationalIllness { get; set; }
        #endregion

        #region Unfallkennzeichen
        /// <summary>
        /// Ort des Unfalls
        /// </summary>
        public string AccidentPlace { get; set; }
        public DateTime? AccidentDate { get; set; }
        #endregion

        #region T-prescription
        /// <summary>
        /// Spezielles Feld für die T-Verordnung
        /// </summary>
        public bool? IsSafetyRegulations { get; set; }
        /// <summary>
        /// Spezielles Feld für die T-Verordnung
        /// </summary>
        public bool? IsInformationsmaterial { get; set; }
        /// <summary>
        /// Spezielles Feld für die T-Verordnung
        /// </summary>
        public bool? IsInLabel { get; set; }
        /// <summary>
        /// Spezielles Feld für die T-Verordnung
        /// </summary>
        public bool? IsOffLabel { get; set; }
        #endregion



        #region Medicationtype/Betäubungsmittel-Verordnung
        /// <summary>
        /// An array of codes that provide information about the medication type.
        /// </summary>
        /// <example>
        /// * [
        /// *	T-Rezept: Coding { System = VoS.MedicationtTypeUrl, Code = "004", Display = "T-Rezept" }
        /// *
        /// *	Betäubungsmittelrezept
        /// *	https://fhir.kbv.de/ValueSet/KBV_VS_Base_BTM_Prescription
        /// * ] 
        /// </example>
        public ObservableCollection<VosCoding> Codings { get; set; }

        /// <summary>
        /// The constructor sets this to None, and FlagState likewise, so neither starts at an
        /// implicit default.
        /// </summary>
        public VosMedicationRequestType Type { get; set; }
        /// <summary>
        /// Flag required for multiple prescription or service in which the prescription is divided
        /// </summary>
        public VosFlagState FlagState { get; set; }
        /// <summary>
        /// Free of Charge flag
        /// </summary>
        public bool? FreeOfCharge { get; set; }
        public bool? ArtificialInsemination { get; set; }
        /// <summary>
        /// Hilfsmittel?
        /// </summary>
        public bool? Hmv { get; set; }
        /// <summary>
        /// Impfstoff?
        /// </summary>
        public bool? Vaccine { get; set; }
        /// <summary>
        /// Sprechstunden Bedarf?
        /// </summary>
        public bool? ConsultationHoursRequired { get; set; }
        /// <summary>
        /// Begründungspflicht?
        /// </summary>
        public bool? DutyToGiveReasons { get; set; }
        #endregion


        #region References
        /// <summary>
        /// Reference to the medication
        /// </summary>
        public string MedicationIdentifierReference { get; set; }
        /// <summary>
        /// Recomputed from MedicationIdentifierReference on every read. It has no setter of its own
        /// and always follows the current reference string.
        /// </summary>
        public string MedicationIdentifier => MedicationIdentifierReference.GetIdFromString();
        public string PatientIdentifierReference { get; set; }
        /// <summary>
        /// The time the request is authored (Ausstellungsdatum) as dateTime.
        /// </summary>
        public string AuthoredOn { get; set; }
        public string RequesterIdentifierReference { get; set; }
        /// <summary>
        /// Derived the same way from RequesterIdentifierReference, which the constructor fills with
        /// a PractitionerRole reference.
        /// </summary>
        public string RequesterIdentifier => RequesterIdentifierReference.GetIdFromString();
        /// <summary>
        /// Ordnungsbegriff, muss nicht initial gesetzt werden
        /// </summary>
        public string RecipeGrouping { get; set; }
        /// <summary>
        /// Reference to the payer, the pharmacy could need a new coverage when the insurance is changed!
        /// </summary>
        public string InsuranceIdentifierReference { get; set; }
        /// <summary>
        /// Some text for human readable notes (Bemerkungsfeld)
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// Extension: DosageFlag (YesNo)
        /// See <seealso cref="ExtensionUrlDosageFlag"/>
        /// </summary>
        public bool? DosageFlag { get; set; }
        /// <summary>
        /// Free text line to the dose
        /// </summary>
        public string DosageInstructions { get; set; }
        public VosQuantity DispenseRequest { get; set; }
        /// <summary>
        /// Preference for the Pharmacy
        /// </summary>
        public bool? SubstitutionAllowed { get; set; }
        #endregion

        /// <summary>
        /// Order Numbering 1 zu 3, also 1te von 3er Verordnung
        /// </summary>
        public VosRatio Nummerierung { get; set; }
        /// <summary>
        /// Bounds of the Zeitraum nested extension. In the example, start and end are both
        /// 2020-10-09, so a one-day period has equal start and end.
        /// </summary>
        public DateTime? ZeitraumStart { get; set; }
        public DateTime? ZeitraumEnd { get; set; }
        /// <summary>
        /// Corresponds to the ID nested extension, whose example value is ExtensionIdValue followed
        /// by a UUID.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Replacement Flag for the prescription file
        /// </summary>
        public bool Kennzeichen { get; set; }
        #endregion

        /// <summary>
        /// Codings starts empty so that GetHashCode can iterate it right after construction.
        /// </summary>
        public VosMedicationRequest() : base()
        {
            Codings = new ObservableCollection<VosCoding>();
            FlagState = VosFlagState.None;
            Type = VosMedicationRequestType.None;
        }

        /// <summary>
        /// Each non-empty id becomes a relative reference, for example patientIdentifier "123"
        /// gives "Patient/123". Null or empty ids leave the reference null, so a bare "Patient/" is
        /// never produced. The practitioner role id goes to RequesterIdentifierReference and the
        /// coverage id goes to InsuranceIdentifierReference.
        /// </summary>
        public VosMedicationRequest(string patientIdentifier, string practitionerRoleIdentifier, string coverageIdentifier, string medicationIdentifier) : this()
        {
            if (!patientIdentifier.IsNullOrEmpty())
            {
                PatientIdentifierReference = $"Patient/{patientIdentifier}";
            }

            if (!practitionerRoleIdentifier.IsNullOrEmpty())
            {
                RequesterIdentifierReference = $"PractitionerRole/{practitionerRoleIdentifier}";
            }

            if (!coverageIdentifier.IsNullOrEmpty())
            {
                InsuranceIdentifierReference = $"Coverage/{coverageIdentifier}";
            }

            if (!medicationIdentifier.IsNullOrEmpty())
            {
                MedicationIdentifierReference = $"Medication/{medicationIdentifier}";
            }
        }

        /// <summary>
        /// Codings is folded in separately below. It must not be null here, because it has a public
        /// setter and the loop would throw.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = CSharp.GetHashCode(IsEmergencyServicesFee, IsBVG, Accident, WorkAccident, AccidentPlace, AccidentDate, IsSafetyRegulations, IsInformationsmaterial, IsInLabel, IsOffLabel, Type, FlagState, FreeOfCharge, ArtificialInsemination,
                Hmv, Vaccine, ConsultationHoursRequired, DutyToGiveReasons, PatientIdentifierReference, AuthoredOn, RequesterIdentifierReference, InsuranceIdentifierReference, Note, DosageFlag, DosageInstructions, DispenseRequest, SubstitutionAllowed, Nummerierung?.GetHashCode(), ZeitraumStart, ZeitraumEnd);

            // XOR folding ignores the order of the codings. A coding that appears twice cancels
            // itself out, and null entries add nothing.
            foreach (VosCoding item in Codings)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }

            return hashCode;
        }
    }
}
