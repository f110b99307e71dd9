/*
 * Models a practice site as an STU3 Organization: site number, name, address and contact channels.
 * IsEmpty first defers to the base check, then returns false at the first populated field. The
 * constructor sets fhirObjectName and creates an empty VosAddress, which IsEmpty depends on.
 */
using Newtonsoft.Json;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosOrganization : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  {

    #region Organization

    public static new string FhirObjectName => "Organization";

    #endregion

    #region Organization.identifier

    public static string SystemUrlBsnr => "http://fhir.de/NamingSystem/kbv/bsnr";

    #endregion

    #region Organization.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Betriebsstaette";

    #endregion

    #region Organization

    public string Bsnr { get; set; }
    public string Name { get; set; }

    public VosAddress Address { get; set; }
    public string Phone { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty
    {
      get
      {
        // The inherited fields are checked first. If any of them is set, the organization is not
        // empty and nothing else is inspected.
        if (!base.IsEmpty) return false;

        if (!Bsnr.IsNullOrEmpty()) return false;
        if (!Name.IsNullOrEmpty()) return false;
        // Delegates to VosAddress.IsEmpty, where whitespace-only text counts as empty.
        if (!Address.IsEmpty) return false;
        if (!Phone.IsNullOrEmpty()) return false;
        if (!Fax.IsNullOrEmpty()) return false;
        if (!Email.IsNullOrEmpty()) return false;

        return true;
      }
    }

    #endregion

    #region Construktor

    public VosOrganization()
    {
      fhirObjectName = FhirObjectName;
      // Created here because IsEmpty dereferences Address.
      Address = new VosAddress();
    }

    public VosOrganization(string identifier) : this()
    {
      this.Identifier = identifier;
    }

    #endregion
  }
}
