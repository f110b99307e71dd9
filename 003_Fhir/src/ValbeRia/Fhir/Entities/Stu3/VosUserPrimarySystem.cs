/*
 * Models the user of the primary system as an STU3 Practitioner with its own profile. It holds a
 * system identifier and URL plus a name. IsEmpty defers to the base check and then inspects these
 * three fields.
 */
using Newtonsoft.Json;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosUserPrimarySystem : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  {
    #region Parctitioner.identifier

    public string PrimarySystemIdentifier { get; set; }

    #endregion

    #region Practitioner.extension.url

    public string PrimarySystemUrl { get; set; }

    #endregion

    #region Parctitioner.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Anwender";

    #endregion

    #region Practitioner

    public VosHumanName HumanName { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty
    {
      get
      {
        // Inherited fields are checked first. If any of them is set, the user is not empty.
        if (!base.IsEmpty) return false;

        if (!PrimarySystemIdentifier.IsNullOrEmpty()) return false;
        if (!PrimarySystemUrl.IsNullOrEmpty()) return false;
        if (!HumanName.IsEmpty) return false;

        return true;
      }
    }

    #endregion

    #region Construktor

    public VosUserPrimarySystem()
    {
      // A literal "Practitioner" rather than a FhirObjectName member, so Reference yields
      // "Practitioner/<Identifier>", the same prefix as VosPractitioner.
      fhirObjectName = "Practitioner";
      // Created here because IsEmpty calls HumanName.IsEmpty.
      HumanName = new VosHumanName();
    }

    public VosUserPrimarySystem(string identifier) : this()
    {
      this.Identifier = identifier;
    }

    #endregion
  }
}
