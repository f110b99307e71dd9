/*
 * Weight units kg and g with matching Description text; None, with value 0 and empty text, is the
 * default.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    public enum GalsavanObservationWeightUnit
    {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("kg")]
        kg,
        [System.ComponentModel.Description("g")]
        g,
    }
}
