/*
 * Models a patient as an STU3 Patient. It holds identifiers, name, native language, a partial
 * birth date, gender, address and a contract id. IsEmpty returns false at the first field that
 * differs from the defaults the constructor sets. That makes the constructor's initial values the
 * reference point for "empty". The birth date is serialized only through a dash-separated string.
 */
using Newtonsoft.Json;
using System;
using GalsavanFramework.Extensions;
using ValbeRia.Data;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public sealed class VosPatient : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  {
    #region Patient

    public static string FhirObjectName => "Patient";

    #endregion

    #region Patient.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Patient";

    #endregion

    #region Patient.identifier

    public string PatientIdentifierValue { get; set; }
    public string PatientIdentifierReferenceUrl { get; set; }

    #endregion

    #region Patient.name

    public VosHumanName HumanName { get; set; }

    #endregion

    #region Patient.extension

    public VosPatientNativeLanguage NativeLanguage { get; set; }

    #endregion

    #region Patient.birthDate

    [JsonIgnore]
    public PartialDate Birthday { get; set; }
    /// <summary>
    /// Kept out of JSON and not consulted by IsEmpty.
    /// </summary>
    [JsonIgnore]
    public string BirthdayFhir { get; set; }
    [JsonProperty("Birthday")]
    public string BirthdayOutput => Birthday.AsString(PartialDateFormat.Dmy).Replace(".", "-");

    #endregion

    #region Patient.gender

    public static string ExtensionUrlGenderAmtlich => "http://fhir.de/StructureDefinition/gender-amtlich-de/0.2";
    public static string SystemUrlGenderAmtlich => "http://fhir.de/CodeSystem/gender-amtlich-de";
    public VosPatientGender Gender { get; set; }

    #endregion

    #region Patient.address

    public VosAddress Address { get; set; }

    #endregion
    public static string SystemUrnNativeLanguage => "urn:ietf:bcp:47";

    #region Patient.contact


    public string WeldelorContractId { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty => base.IsEmpty == false ? false :
                                    !PatientIdentifierValue.IsNullOrEmpty() ? false :
                                    !PatientIdentifierReferenceUrl.IsNullOrEmpty() ? false :
                                    !HumanName.IsEmpty ? false :
                                    NativeLanguage != VosPatientNativeLanguage.None ? false :
                                    Birthday?.Year != null || Birthday?.Month != null || Birthday?.Day != null ? false :
                                    Gender != VosPatientGender.None ? false :
                                    !Address.IsEmpty ? false :
                                    !WeldelorContractId.IsNullOrEmpty() ? false :
                                    true;

    #endregion

    #region Konstruktor

    /// <summary>
    /// Creates the name, birthday and address objects that IsEmpty dereferences, and sets the enums
    /// to None, the value IsEmpty treats as unset.
    /// </summary>
    public VosPatient () : base ()
    {
      fhirObjectName = FhirObjectName;
      HumanName = new VosHumanName();
      Gender = VosPatientGender.None;
      Birthday = new PartialDate();
      Address = new VosAddress();
      NativeLanguage = VosPatientNativeLanguage.None;
    }

    public VosPatient(string identifier) : this()
    {
      this.Identifier = identifier;
    }
    #endregion
  }
}
