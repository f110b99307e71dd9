/*
 * Models a patient for a KBV profile: name, address, birthday, gender, patient and insurance
 * identifiers, and a contract id. Several members keep an internal form behind JsonIgnore and
 * expose a second, formatted form under the JSON name. Birthday becomes a dash-separated string,
 * WeldelorContractId is upper-cased, and Gender is derived from the FHIR administrative gender
 * plus a coding for the official German gender extension. The constructor creates the address,
 * name and birthday objects, which IsEmpty relies on.
 */
using System;
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;

// ReSharper disable CheckNamespace
namespace ValbeRia.Fhir.Entities.R4
{
    public class VosPatient : VosEntity
    {
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Patient";
        public static string ExtensionUrlGenderAmtlich => "http://fhir.de/StructureDefinition/gender-amtlich-de";
        /// <summary>
        /// Private because only the Gender mapping compares against it.
        /// </summary>
        private static string SystemUrlGenderAmtlich => "http://fhir.de/CodeSystem/gender-amtlich-de";
        public static string SystemUrlPatientId => "http://terminology.hl7.org/CodeSystem/v2-0203";
        public static string CodePatientId => "MR";
        public static string SystemUrlInsuranceIdGKV => "http://fhir.de/sid/gkv/kvid-10";
        public static string SystemUrlInsuranceNumberKVK => "http://fhir.de/sid/gkv/kvk-versichertennummer";
        public static string SystemUrlInsuranceIdPKV => "http://fhir.de/sid/pkv/kvid-10";
        public static string TypeSystemUrlInsuranceKV => "http://fhir.de/CodeSystem/identifier-type-de-basis";
        public static string TypeSystemUrlInsuranceKVK => "https://fhir.kbv.de/CodeSystem/KBV_CS_Base_identifier_type";
        public static string TypeCodeInsuranceIdGKV => "GKV";
        public static string TypeCodeInsuranceKVK => "kvk";
        public static string TypeCodelInsurancePKV => "PKV";
        public VosHumanName HumanName { get; set; }
        public VosAddress Address { get; set; }

        /// <summary>
        /// Not serialized directly; BirthdayOutput writes it under the JSON name "Birthday".
        /// </summary>
        [JsonIgnore]
        public PartialDate Birthday { get; set; }
        [JsonIgnore]
        public string BirthdayFhir { get; set; }
        [JsonProperty("Birthday")]
        public string BirthdayOutput
        {
            // Formats as day-month-year, then turns every dot into a dash. A null Birthday yields
            // null, because both calls are skipped.
            get { return Birthday?.AsString(PartialDateFormat.Dmy).Replace(".", "-"); }
        }

        [JsonIgnore]
        public AdministrativeGender? GenderFhir { get; set; }
        [JsonIgnore]
        public VosCoding GenderOther { get; set; }

        /// <summary>
        /// Serialized only through WeldelorContractIdOutput.
        /// </summary>
        [JsonIgnore]
        public string WeldelorContractId { get; set; }
        [JsonProperty("WeldelorContractId")]
        public string WeldelorContractIdOutput
        {
            // Upper-cases the stored id for output. Null stays null.
            get { return WeldelorContractId?.ToUpper(); }
        }
        
        /// <summary>
        /// Computed on each read from GenderFhir and GenderOther; it has no setter.
        /// </summary>
        public VosPatientGender Gender
        {
            get
            {
                if (GenderFhir != null)
                {
                    switch (GenderFhir)
                    {
                        case AdministrativeGender.Male:
                            return VosPatientGender.Male;
                        case AdministrativeGender.Female:
                            return VosPatientGender.Female;
                        // Other maps to D or X only when GenderOther has the official gender
                        // extension URL, that system and exactly code "D" or "X". Any other
                        // coding, or a null GenderOther, gives None.
                        case AdministrativeGender.Other:
                            if (GenderOther?.ExtensionUrl == ExtensionUrlGenderAmtlich &&
                                GenderOther?.System == SystemUrlGenderAmtlich && GenderOther?.Code == "D")
                            {
                                return VosPatientGender.D;
                            }
                            if (GenderOther?.ExtensionUrl == ExtensionUrlGenderAmtlich &&
                                GenderOther?.System == SystemUrlGenderAmtlich && GenderOther?.Code == "X")
                            {
                                return VosPatientGender.X;
                            }
                            return VosPatientGender.None;
                        case AdministrativeGender.Unknown:
                            return VosPatientGender.Unknown;
                    }
                }
                // Reached when GenderFhir is null or is an enum value not handled above.
                return VosPatientGender.None;
            }
        }


        public string PatientId { get; set; }
        public string InsuraceID { get; set; }
		public VosIdentifierType IdentifierType { get; set; }

		/// <summary>
		/// Creates Address, HumanName and Birthday so that IsEmpty and other callers can read them
		/// without null checks. Birthday matters most, because IsEmpty calls it without a null
		/// check.
		/// </summary>
		public VosPatient()
        {
            Address = new VosAddress();
            HumanName = new VosHumanName();
            Birthday = new PartialDate();
            IdentifierType = VosIdentifierType.None;
        }
        
        /// <summary>
        /// True only when name and address are null or empty, the birthday formats as "00.00.0000"
        /// and InsuraceID is blank. PatientId, gender and IdentifierType are not checked. A null
        /// Birthday throws here.
        /// </summary>
        [JsonIgnore]
        public override bool IsEmpty => (Address?.IsEmpty ?? true) && (HumanName?.IsEmpty ?? true) &&
                                        Birthday.AsString(PartialDateFormat.DmyShort) == "00.00.0000" &&
                                        InsuraceID.IsNullOrWhiteSpace();
    }
}
