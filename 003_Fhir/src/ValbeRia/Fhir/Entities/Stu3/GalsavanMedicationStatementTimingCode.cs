/*
 * Timing codes with no Description text; None, at value 0, is the default.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    public enum GalsavanMedicationStatementTimingCode
    {
        None,
        CM,
        CD,
        CV,
        HS
    }
}
