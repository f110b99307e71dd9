/*
 * Maps the AMR array; it stays empty rather than null when the key is absent.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetAmrResult : ProResult
	{
		[JsonProperty("AMR")]
		public ProAmr[] Amr { get; set; }

		public ProGetAmrResult()
		{
			Amr = new ProAmr[] { };
		}
	}
}
