/*
 * Pregnancy observation with a plain bool value, tagged with its LOINC code.
 */
namespace ValbeRia.Fhir.Entities.R4
{
    public class VosObservationPregnant : VosObservation<bool>
    {
        // Schwangerschaft
        public static string CodeObservationLoincOrg => "11449-6";
        public override bool Value { get ; set; }
    }
}
