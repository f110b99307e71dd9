/*
 * Maps the groups array to Groups, which starts empty so a response without groups still gives a
 * non-null array.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetWeldelorAuxiliaryTreeResult : ProResult
	{
		[JsonProperty("groups")]
		public ProWeldelorAuxiliaryGroup[] Groups { get; set; }

		public ProGetWeldelorAuxiliaryTreeResult()
		{
			Groups = new ProWeldelorAuxiliaryGroup[] { };
		}
	}
}
