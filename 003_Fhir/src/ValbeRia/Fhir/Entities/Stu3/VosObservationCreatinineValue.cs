/*
 * Creatinine observation with a nullable decimal value. It adds its LOINC and KBV codes and
 * profile URL, and its unit is fixed.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosObservationCreatinineValue : VosObservation<string, decimal?>
  {
    #region Observation.code

    public static string CodeObservationLoincOrg => "2160-0";
    public static string CodeObservationBodyCharacteristics => "Kreatinin";

    #endregion

    #region Observation.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_OBS_Kreatininwert";

    #endregion

    #region Observation.value

    public override decimal? Value { get; set; }
    /// <summary>
    /// Overrides only the getter, so reading Unit always returns "mg/dl", whatever is assigned to
    /// it.
    /// </summary>
    public override string Unit => "mg/dl";

    #endregion
  }
}
