/*
 * Breastfeeding observation with a boolean value and no unit type. It adds the LOINC code, the KBV
 * body-characteristics code and the profile URL that identify it.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosObservationBreastFeeding : VosObservation<object, bool>
  {
    #region Observation.code

    public static string CodeObservationLoincOrg => "63895-7";
    public static string CodeObservationBodyCharacteristics => "Stillend";

    #endregion

    #region Observation.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_OBS_Stillend";

    #endregion

    #region Observation.value

    public override bool Value { get; set; }

    #endregion
  }
}
