/*
 * Maps HOUSELIST_LIST to HouseLists, which starts empty so an absent key yields none.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProHouseListResult : ProResult
	{
		[JsonProperty("HOUSELIST_LIST")]
		public ProHouseList[] HouseLists { get; set; }

		public ProHouseListResult()
		{
			HouseLists = new ProHouseList[] { };
		}
	}
}
