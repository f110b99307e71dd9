/*
 * Maps the ARV array, which defaults to empty when the response lacks it.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetArvResult : ProResult
	{
		[JsonProperty("ARV")]
		public ProArv[] Arv { get; set; }

		public ProGetArvResult()
		{
			Arv = new ProArv[] { };
		}
	}
}
