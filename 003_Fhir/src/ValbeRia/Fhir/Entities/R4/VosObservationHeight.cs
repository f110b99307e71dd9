/*
 * Height observation with a nullable decimal value, tagged with its LOINC code.
 */
namespace ValbeRia.Fhir.Entities.R4
{
	public class VosObservationHeight : VosObservation<decimal?>
	{
		// Größe
		public static string CodeObservationLoincOrg => "8302-2";
		public override decimal? Value { get; set; }
	}
}
