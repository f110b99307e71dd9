/*
 * Maps INDICATIONTREE to a single tree object, which stays null when absent.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetArvIndicationTreesResult : ProResult
	{
		[JsonProperty("INDICATIONTREE")]
		public ProArvIwwIndicationTree Indications { get; set; }
	}
}
