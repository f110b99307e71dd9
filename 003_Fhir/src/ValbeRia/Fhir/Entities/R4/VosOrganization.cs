/*
 * Models an organization with up to five kinds of identifiers, plus name, address, phone, fax and
 * email. Each identifier kind has three static strings (system URL, type system URL and type code)
 * and an instance property for its value. IdentifierInfos bundles the static strings with a
 * display name, so code can iterate over the kinds. IsEmpty reports whether any identifier value
 * or contact detail has been filled in.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4.Base;
using ValbeRia.Fhir.Entities.R4.Helper;


namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// Describes one identifier kind: a display name with the system URL, type system URL and type
    /// code for building the identifier.
    /// </summary>
    public class VosOrganizationIdentifierInfo
    {
        public string Name { get; set; }

        public string SystemUrl { get; set; }

        public string TypeSystemUrl { get; set; }

        public string TypeCode { get; set; }

        /// <summary>
        /// Stores the four strings as given, with no validation, so null or blank values are kept
        /// as they are.
        /// </summary>
        public VosOrganizationIdentifierInfo(string name, string systemUrl, string typeSystemUrl, string typeCode)
        {
            Name = name;
            SystemUrl = systemUrl;
            TypeSystemUrl = typeSystemUrl;
            TypeCode = typeCode;
        }
    }

    public class VosOrganization : VosEntity
    {

        /// <summary>
        /// Built once in the static initializer. The entries are in this order:
        /// Betriebsstaettennummer, Institutionskennzeichen, KZV-Abrechnungsnummer, Telematik-ID,
        /// Standortnummer. The initializer reads the expression-bodied properties declared below;
        /// that works only because properties are evaluated on each call. If they became static
        /// fields declared after this list, they would still be null when the list is built. The
        /// list is public and mutable, so any caller can change it for the whole process.
        /// </summary>
        public static readonly List<VosOrganizationIdentifierInfo> IdentifierInfos = new List<VosOrganizationIdentifierInfo>()
        {
            new VosOrganizationIdentifierInfo("Betriebsstaettennummer", IdentifierSystemUrlBetriebsstaettennummer, IdentifierTypeSystemUrlBetriebsstaettennummer, IdentifierTypeCodeBetriebsstaettennummer),
            new VosOrganizationIdentifierInfo("Institutionskennzeichen", IdentifierSystemUrlInstitutionskennzeichen, IdentifierTypeSystemUrlInstitutionskennzeichen, IdentifierTypeCodeInstitutionskennzeichen),
            new VosOrganizationIdentifierInfo("KZV-Abrechnungsnummer", IdentifierSystemUrlKzvAbrechnungsnummer, IdentifierTypeSystemUrlKzvAbrechnungsnummer, IdentifierTypeCodeKzvAbrechnungsnummer),
            new VosOrganizationIdentifierInfo("Telematik-ID", IdentifierSystemUrlTelematikId, IdentifierTypeSystemUrlTelematikId, IdentifierTypeCodeTelematikId),
            new VosOrganizationIdentifierInfo("Standortnummer", IdentifierSystemUrlStandortnummer, IdentifierTypeSystemUrlStandortnummer, IdentifierTypeCodeStandortnummer),
        };


        /// <summary>
        /// Each group below has the system URL, type system URL and type code for one identifier
        /// kind, then the instance property that holds its value.
        /// </summary>
        public static string IdentifierSystemUrlInstitutionskennzeichen => "http://fhir.de/sid/arge-ik/iknr";
        public static string IdentifierTypeSystemUrlInstitutionskennzeichen => "http://terminology.hl7.org/CodeSystem/v2-0203";
        public static string IdentifierTypeCodeInstitutionskennzeichen => "XX";
        public string Institutionskennzeichen { get; set; }

        public static string IdentifierSystemUrlBetriebsstaettennummer => "https://fhir.kbv.de/NamingSystem/KBV_NS_Base_BSNR";
        public static string IdentifierTypeSystemUrlBetriebsstaettennummer => "http://terminology.hl7.org/CodeSystem/v2-0203";
        public static string IdentifierTypeCodeBetriebsstaettennummer => "BSNR";
        public string OrganizationIdentifier { get; set; }

        public static string IdentifierSystemUrlKzvAbrechnungsnummer => "https://fhir.kbv.de/NamingSystem/KBV_NS_Base_KZV";
        public static string IdentifierTypeSystemUrlKzvAbrechnungsnummer => "http://fhir.de/CodeSystem/identifier-type-de-basis";
        public static string IdentifierTypeCodeKzvAbrechnungsnummer => "KZVA";
        public string KzvAbrechnungsnummer { get; set; }

        public static string IdentifierSystemUrlTelematikId => "https://gematik.de/fhir/sid/telematik-id";
        public static string IdentifierTypeSystemUrlTelematikId => "http://terminology.hl7.org/CodeSystem/v2-0203";
        public static string IdentifierTypeCodeTelematikId => "PRN";
        public string TelematikId { get; set; }

        public static string IdentifierSystemUrlStandortnummer => "http://fhir.de/sid/dkgev/standortnummer";
        public static string IdentifierTypeSystemUrlStandortnummer => "https://fhir.kbv.de/CodeSystem/KBV_CS_Base_identifier_type";
        public static string IdentifierTypeCodeStandortnummer => "KSN";
        public string Standortnummer { get; set; }

        public string Name { get; set; }
        public VosAddress Address { get; set; }
		public string Phone { get; set; }
		public string Fax { get; set; }
		public string Email { get; set; }


		/// <summary>
		/// Starts at None until a caller picks an identifier type. IsEmpty does not read it.
		/// </summary>
		public VosOrganizationIdentifierType OrganizationIdentifierType { get; set; } = VosOrganizationIdentifierType.None;

		/// <summary>
		/// Derived flag, kept out of JSON.
		/// </summary>
		[JsonIgnore]
		public override bool IsEmpty
		{
			get
			{
                // Returns false at the first member that is not null or whitespace, checking in
                // this order. An organization with only Fax "123" is therefore not empty. A null
                // Address counts as empty, the same as one that reports IsEmpty. True only when
                // all ten checks pass.
                if      (!OrganizationIdentifier.IsNullOrWhiteSpace()) return false;
                else if (!Name.IsNullOrWhiteSpace()) return false;
                else if (!(Address?.IsEmpty ?? true)) return false;
                else if (!Phone.IsNullOrWhiteSpace()) return false;
                else if (!Fax.IsNullOrWhiteSpace()) return false;
                else if (!Email.IsNullOrWhiteSpace()) return false;
                else if (!TelematikId.IsNullOrWhiteSpace()) return false;
                else if (!Institutionskennzeichen.IsNullOrWhiteSpace()) return false;
                else if (!KzvAbrechnungsnummer.IsNullOrWhiteSpace()) return false;
                else if (!Standortnummer.IsNullOrWhiteSpace()) return false;
                return true;
			}
		}
	}
}
