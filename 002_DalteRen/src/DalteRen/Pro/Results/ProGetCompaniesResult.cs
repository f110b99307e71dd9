/*
 * Maps COMPANY to Companies, which starts empty so an absent key yields no entries.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetCompaniesResult : ProResult
	{
		[JsonProperty("COMPANY")]
		public ProCompany[] Companies { get; set; }

		public ProGetCompaniesResult()
		{
			Companies = new ProCompany[] { };
		}
	}
}
