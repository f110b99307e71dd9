/*
 * Body-weight observation with a nullable decimal value and a weight-unit enum. It adds its LOINC
 * and KBV codes and profile URL.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosObservationWeight : VosObservation<VosObservationWeightUnit, decimal?>
  {
    #region Observation.code

    public static string CodeObservationLoincOrg => "29463-7";
    public static string CodeObservationBodyCharacteristics => "Koerpergewicht";

    #endregion

    #region Observation.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_OBS_Gewicht";

    #endregion

    #region Observation.value

    public override decimal? Value { get; set; }
    public override VosObservationWeightUnit Unit { get; set; }

    #endregion

    #region Construktor

    public VosObservationWeight()
    {
      // Starts with no unit chosen, so a weight value without a set unit is detectable.
      Unit = VosObservationWeightUnit.None;
    }

    #endregion
  }
}
