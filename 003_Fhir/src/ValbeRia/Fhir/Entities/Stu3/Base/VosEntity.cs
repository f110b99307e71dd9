/*
 * Shared base for the STU3 entities. It fixes the profile version, holds the extension and
 * code-system URLs for flag state, ASV number, MP flag, PZN and ATC, and builds a relative
 * reference from fhirObjectName and Identifier. Subclass constructors fill fhirObjectName, so
 * Reference stays null until both that and Identifier are set.
 */
using Newtonsoft.Json;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3.Base
{
  public class VosEntity : ValbeRia.Fhir.Entities.Base.VosEntity
  {
    /// <summary>
    /// The resource type name that the subclass constructors assign. Reference reads it.
    /// </summary>
    protected string fhirObjectName;
    public override string ProfileVersion => "1.20.0";

    #region Meta.extension.url

    public static string ExtensionUrlFlagState => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_KennzeichenStatus";
    public static string SystemUrlFlagState => "https://fhir.kbv.de/CodeSystem/74_CS_VoS_KennzeichenStatus";

    #endregion

    #region Extension.valueString

    public static string ExtensionUrlAsvNumber => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_Rezept_ASV";
    public static string ExtensionUrlMpFlag => "https://fhir.kbv.de/StructureDefinition/74_EX_VoS_MPKennzeichen";

    #endregion
    public static string SystemUrlPzn => "http://fhir.de/CodeSystem/ifa/pzn";
    public static string SystemUrlAtc => "http://www.whocc.no/atc";
    [JsonIgnore]
    public string Reference => !fhirObjectName.IsNullOrEmpty() && !Identifier.IsNullOrEmpty() ? $"{fhirObjectName}/{Identifier}" : null;
  }
}
