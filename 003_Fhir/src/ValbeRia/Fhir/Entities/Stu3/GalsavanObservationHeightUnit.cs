/*
 * Height units m and cm with matching Description text; None, with value 0 and empty text, is the
 * default.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    public enum GalsavanObservationHeightUnit
    {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("m")]
        m,
        [System.ComponentModel.Description("cm")]
        cm,
    }

}
