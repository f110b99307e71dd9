/*
 * Holds one ICD-10-GM diagnosis code with its text, under a fixed system URL.
 */
namespace ValbeRia.Fhir.Entities.Helper
{
	public class VosIcd10
	{
		public static string System => "http://fhir.de/CodeSystem/bfarm/icd-10-gm";
		public string Code { get; set; }
		public string Text { get; set; }
	}
}
