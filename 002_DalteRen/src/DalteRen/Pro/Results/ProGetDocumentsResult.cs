/*
 * Maps DOCUMENT to Documents, which starts empty so an absent key yields no entries.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetDocumentsResult : ProResult
	{
		[JsonProperty("DOCUMENT")]
		public ProDocument[] Documents { get; set; }

		public ProGetDocumentsResult()
		{
			Documents = new ProDocument[] { };
		}
	}
}
