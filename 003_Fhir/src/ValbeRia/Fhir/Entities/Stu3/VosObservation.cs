/*
 * Generic base for the STU3 body-characteristic observations. TUnit and TValue let each subclass
 * choose its unit type and value type. It holds the observation state and the patient link, and
 * the constructors set fhirObjectName to "Observation" and State to None.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosObservation<TUnit, TValue> : ValbeRia.Fhir.Entities.Stu3.Base.VosEntity
  { 
    #region Observation.code
    public const string SystemUrlBodyCharacteristics = "https://fhir.kbv.de/CodeSystem/74_CS_VoS_Koerperkenngroessen";
    #endregion

    #region Observation

    public const string FhirObjectName = "Observation";
    protected string ObservationProfile;

    #endregion

    #region Observation.extension

    public VosObservationState State { get; set; }

    #endregion

    #region Observation.subject

    public string PatientIdentifier { get; set; }
    /// <summary>
    /// Null when PatientIdentifier is empty, otherwise VosPatient.FhirObjectName, a slash and the
    /// identifier.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public string PatientIdentifierReference => !GalsavanFramework.Extensions.StringExtensions.IsNullOrEmpty(PatientIdentifier) ? $"{Fhir.Entities.Stu3.VosPatient.FhirObjectName}/{PatientIdentifier}" : null;

    #endregion

    #region Observation.value


    /// <summary>
    /// Virtual so subclasses can narrow the value type or fix the unit. The creatinine subclass
    /// returns a constant unit, for example.
    /// </summary>
    public virtual TUnit Unit { get; set; }
    public virtual TValue Value { get; set; }

    #endregion

    #region Construktor

    public VosObservation() : base ()
    {
      fhirObjectName = FhirObjectName;
      // Starts at None, so an observation with no explicit state is distinguishable from one set
      // on purpose.
      State =  VosObservationState.None;
    }

    public VosObservation(string identifier) : this ()
    {
      this.Identifier = identifier;
    }

    #endregion
  }
}
