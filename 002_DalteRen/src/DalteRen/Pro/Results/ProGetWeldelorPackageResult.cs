/*
 * Maps haevgpackage to one package object, which stays null when the key is absent.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetWeldelorPackageResult : ProResult
	{
		[JsonProperty("haevgpackage")]
		public ProWeldelorPackage WeldelorPackage { get; set; }
	}
}
