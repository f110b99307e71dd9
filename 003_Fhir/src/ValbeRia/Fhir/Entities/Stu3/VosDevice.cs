/*
 * Holds a FHIR Device resource with two identifier strings, a check number and a primary system
 * identifier, next to static URL constants. IsEmpty checks the inherited state and then each
 * string. Both constructors set the resource type.
 */
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Stu3.Base;
using Newtonsoft.Json;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosDevice : VosEntity
    {
        public static string SystemUrlPrimarySystemIdentifier { get { return "https://fhir.kbv.de/NamingSystem/74_NS_VoS_KBV-Pruefnummer"; } }
        public static string SystemUrlNashipCheckNumber { get { return "https://fhir.kbv.de/NamingSystem/74_NS_VoS_KBV-Pruefnummer"; } }
        public static string ExtensionUrlNashipCheckNumber { get { return "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_PruefNummer"; } }
        public static string Profile { get { return "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_System"; } }

        public static string FhirObjectName { get { return "Device"; } }
        public string NashipCheckNumber { get; set; }
        public string PrimarySystemIdentifier { get; set; }

        /// <summary>
        /// Returns false at the first set value, checking the base state first, then
        /// NashipCheckNumber, then PrimarySystemIdentifier. It is true only when all three are
        /// empty. JsonIgnore keeps this computed flag out of JSON.
        /// </summary>
        [JsonIgnore]
        public override bool IsEmpty
        {
            get
            {
                if (!base.IsEmpty)
                {
                    return false;
                }

                if (!NashipCheckNumber.IsNullOrEmpty())
                {
                    return false;
                }

                if (!PrimarySystemIdentifier.IsNullOrEmpty())
                {
                    return false;
                }

                return true;
            }
        }

        public VosDevice()
        {
            fhirObjectName = FhirObjectName;
        }

        public VosDevice(string identifier) : this()
        {
            Identifier = identifier;

        }
    }
    }
