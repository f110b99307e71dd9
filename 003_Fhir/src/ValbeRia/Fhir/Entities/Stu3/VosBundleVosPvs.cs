using System.CodeDom;
using System.Collections.Generic;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Stu3.Base;

namespace ValbeRia.Fhir.Entities.Stu3
{
    /// <summary>
    /// Bundle entity that collects the medications, medication statements, medication requests and
    /// document references. Only LinkUrl depends on the base url passed to the constructor.
    /// </summary>
    public class VosBundleVosPvs : VosEntity
    {
        /// <summary>
        /// Set only in the constructor. LinkUrl appends "Bundle/" directly after it with no
        /// separator of its own, so it must end in "/".
        /// </summary>
        private readonly string BaseUrl;

        /// <summary>
        /// Gets the name of the system url (Identifier).
        /// </summary>
        public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Bundle_VoS_PVS";

        /// <summary>
        /// Gets the extension url web browser.
        /// </summary>
        public static string ExtensionUrlSystemKontext => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_Anwender_System";

        /// <summary>
        /// Gets the extension url user_primarySystem primarySystem identifier.
        /// </summary>
        public static string ExtensionUrlUserPrimarySystemPrimarySystemIdentifier => "Anwender";

        /// <summary>
        /// Gets the extension url systemId.
        /// </summary>
        public static string ExtensionUrlSystemId => "systemID";

        /// <summary>
        /// Gets or sets the bundle pvsVos id element.
        /// </summary>
        public string BundlePvsVosIdentifier { get; set; }

        /// <summary>
        /// Gets the link url element.
        /// </summary>
        public string LinkUrl => $"{this.BaseUrl}Bundle/{this.BundlePvsVosIdentifier}";

        /// <summary>
        /// Gets or sets the device naship check number element.
        /// </summary>
        public string? DeviceNashipCheckNumber { get; set; }

        /// <summary>
        /// Gets or sets the device primarySystem identifier element.
        /// </summary>
        public string? DevicePrimarySystemIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the user primarySystem primarySystem identifier element.
        /// </summary>
        public string? UserPrimarySystemPrimarySystemIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the medication collection element.
        /// </summary>
        public List<VosMedication> Medications { get; set; }

        /// <summary>
        /// Gets or sets the Medication list element.
        /// </summary>
       public List<VosMedicationStatement> MedicationStatements { get; set; }

        /// <summary>
        /// Gets or sets the Medication request list element.
        /// </summary>
        public List<VosMedicationRequest> MedicationRequests { get; set; }

        /// <summary>
        /// Gets or sets the patient document reference list element.
        /// </summary>
        public List<VosDocumentReference> DocumentReferences { get; set; }

        /// <summary>
        /// The four collections start empty rather than null, so callers can add entries right
        /// away. Their setters are public, so a caller can still replace a list with another one or
        /// with null.
        /// </summary>
        public VosBundleVosPvs(string baseUrl)
        {
            this.BaseUrl = baseUrl.EnsureEndsWith("/");
            this.Medications = new List<VosMedication>();
            this.MedicationStatements = new List<VosMedicationStatement>();
            this.MedicationRequests = new List<VosMedicationRequest>();
            this.DocumentReferences = new List<VosDocumentReference>();
        }
    }
}
