/*
 * Maps INSURANCECOMPANYGROUP to InsuranceCompanyGroups, an array that starts empty so a response
 * without that key still gives a non-null result.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetInsuranceCompanyGroupsResult : ProResult
	{
		[JsonProperty("INSURANCECOMPANYGROUP")]
		public ProInsuranceCompanyGroup[] InsuranceCompanyGroups { get; set; }

		public ProGetInsuranceCompanyGroupsResult()
		{
			InsuranceCompanyGroups = new ProInsuranceCompanyGroup[] { };
		}
	}
}
