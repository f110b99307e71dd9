/*
 * Maps METADATA to one object; it has no default, so an absent key means null.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetMetaDataResult : ProResult
	{
		[JsonProperty("METADATA")]
		public ProMetaData MetaData { get; set; }
	}
}
