/*
 * Holds one condition's Icd10Code, which the bundle collects into IcdCodes.
 */
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosCondition : VosEntity
  {
    public string Icd10Code { get; set; }
  }
}
