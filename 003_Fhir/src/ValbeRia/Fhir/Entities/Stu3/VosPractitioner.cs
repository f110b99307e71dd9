/*
 * Models a treating practitioner as an STU3 Practitioner. It holds the doctor number, name, phone
 * list, fax, email and qualification. The identifier type is always Anr. IsEmpty defers to the
 * base check and then returns false at the first populated field. The constructor creates the
 * objects and defaults that IsEmpty reads.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosPractitioner : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  {
    #region Practitioner

    public static string FhirObjectName => "Practitioner";

    #endregion

    #region Practitioner.identifier

    public static string SystemUrlLanr => "http://fhir.de/NamingSystem/kbv/lanr";
    /// <summary>
    /// Expression-bodied, so every instance reports Anr and it cannot be assigned.
    /// </summary>
    public VosPractitionerIdentifierType IdentifierType => VosPractitionerIdentifierType.Anr;

    public string Lanr { get; set; }

    #endregion

    #region Practitioner.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Behandelnder";
    public static string SystemUrlQualificationType => "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Qualification_Type";

    #endregion

    #region Practitioner.name

    public VosHumanName HumanName { get; set; }

    #endregion

    #region Practitioner.telecom

    public ObservableCollection<string> Phones { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }

    #endregion

    #region Practitioner.qualification

    public VosPractitionerQualificationType QualificationType { get; set; }
    public string QualificationJobTitle { get; set; }
    public string DoctorStamp { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty
    {
      get
      {
        // Inherited fields are checked first. If any of them is set, the practitioner is not
        // empty.
        if (!base.IsEmpty) return false;

        if (!Lanr.IsNullOrEmpty()) return false;
        if (!HumanName.IsEmpty) return false;
        // A single phone entry, even an empty string, makes the practitioner non-empty.
        if (Phones.Any()) return false;
        if (!Fax.IsNullOrEmpty()) return false;
        if (!Email.IsNullOrEmpty()) return false;
        // None is the unset value, matching the constructor's default.
        if (QualificationType != VosPractitionerQualificationType.None) return false;
        if (!QualificationJobTitle.IsNullOrEmpty()) return false;

        return true;
      }
    }

    #endregion

    #region Construktor

    public VosPractitioner()
    {
      fhirObjectName = FhirObjectName;
      // Phones and HumanName are created here because IsEmpty calls Any on the list and IsEmpty on
      // the name.
      Phones = new ObservableCollection<string>();
      HumanName = new VosHumanName();
      QualificationType = VosPractitionerQualificationType.None;
    }

    public VosPractitioner(string identifier) : this()
    {
      this.Identifier = identifier;
    }

    #endregion
  }
}
