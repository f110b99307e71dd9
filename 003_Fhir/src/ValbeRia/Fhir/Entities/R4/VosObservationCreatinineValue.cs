/*
 * Creatinine observation whose nullable decimal value is measured in mg/dL. Null means no value.
 */
namespace ValbeRia.Fhir.Entities.R4
{
    public class VosObservationCreatinineValue : VosObservation<decimal?>
    {
        // Kreatinin
        public static string CodeObservationLoincOrg => "2160-0";

        public override decimal? Value { get; set; }

        public static string Unit => "mg/dL";
    }
}
