/*
 * Carries one free-text allergy or intolerance description as an R4 entity.
 */
namespace ValbeRia.Fhir.Entities.R4
{
  public class VosAllergyIntolerance : ValbeRia.Fhir.Entities.R4.Base.VosEntity
  {
    #region AllergyIntolerance

    public string Description { get; set; }
    #endregion
  }
}
