/*
 * Maps heavgData to HeavgData, which starts empty so a missing key leaves it empty rather than
 * null.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetWeldelorDataResult : ProResult
	{
		[JsonProperty("heavgData")]
		public ProWeldelorData[] HeavgData { get; set; }

		public ProGetWeldelorDataResult()
		{
			HeavgData = new ProWeldelorData[] { };
		}
	}
}
