/*
 * Breastfeeding observation with a plain bool value, tagged with its LOINC code.
 */
namespace ValbeRia.Fhir.Entities.R4
{
    public class VosObservationBreastFeeding : VosObservation<bool>
    {
        // Stillzeit
        public static string CodeObservationLoincOrg => "63895-7";

        public override bool Value { get ; set; }
    }
}
