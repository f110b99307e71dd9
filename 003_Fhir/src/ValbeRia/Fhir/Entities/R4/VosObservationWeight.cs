/*
 * Weight observation with a nullable decimal value, its LOINC code and the weight profile URL.
 */
namespace ValbeRia.Fhir.Entities.R4
{
	public class VosObservationWeight : VosObservation<decimal?>
	{
		public static string CodeObservationLoincOrg => "29463-7";

		public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_OBS_Gewicht";
		public override decimal? Value { get; set; }
	}
}
