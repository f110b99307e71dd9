/*
 * Links a practitioner to a role that carries an ASV number and a flag state, as an STU3
 * PractitionerRole. The practitioner link is stored as an identifier and turned into a reference
 * on demand. IsEmpty defers to the base check and then checks the three role fields. The
 * constructor starts FlagState at None.
 */
using Newtonsoft.Json;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosPractitionerRole : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  {
    #region PractitionerRole.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_BehandelnderRolle";

    #endregion

    #region PractitionerRole

    public static new string FhirObjectName => "PractitionerRole";

    #endregion

    #region PractitionerRole.practitioner

    public string PractitionerIdentifier { get; set; }
    [JsonIgnore]
    public string PractitionerReference => !PractitionerIdentifier.IsNullOrEmpty() ? $"{VosPractitioner.FhirObjectName}/{PractitionerIdentifier}" : null;

    #endregion

    #region PractitionerRole.extension

    public string AsvNumber { get; set; }
    public VosFlagState FlagState { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty
    {
      get
      {
        // Inherited fields are checked first. If any of them is set, the role is not empty.
        if (!base.IsEmpty) return false;

        if (!PractitionerIdentifier.IsNullOrEmpty()) return false;
        if (!AsvNumber.IsNullOrEmpty()) return false;
        if (FlagState != VosFlagState.None) return false;

        return true;
      }
    }

    #endregion

    #region Construktor

    public VosPractitionerRole()
    {
      fhirObjectName = FhirObjectName;
      // None is the value IsEmpty treats as unset.
      FlagState = VosFlagState.None;
    }

    public VosPractitionerRole(string identifier) : this()
    {
      this.Identifier = identifier;
    }

    #endregion
  }
}
