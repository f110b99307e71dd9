/*
 * Body-height observation with a nullable decimal value and a height-unit enum. It adds its LOINC
 * and KBV codes and profile URL.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosObservationHeight : VosObservation<VosObservationHeightUnit, decimal?>
  {
    #region Observation.code

    public static string CodeObservationLoincOrg => "8302-2";
    public static string CodeObservationBodyCharacteristics => "Koerpergroesse";

    #endregion

    #region Observation.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_OBS_Koerpergroesse";

    #endregion

    #region Observation.value

    public override decimal? Value { get; set; }
    public override VosObservationHeightUnit Unit { get; set; }

    #endregion

    #region Construktor

    public VosObservationHeight()
    {
      // Starts with no unit chosen, so a height value without a set unit is detectable.
      Unit = VosObservationHeightUnit.None;
    }

    #endregion
  }
}
