/*
 * Maps SUBSTITUTIONEN to WeldelorSubstitutionPackages, which starts empty so a response without
 * substitutions still gives a non-null array.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal class ProGetWeldelorSubstitutionPackagesResult : ProResult
	{
		[JsonProperty("SUBSTITUTIONEN")]
		public ProWeldelorSubstitutionPackage[] WeldelorSubstitutionPackages { get; set; }

		public ProGetWeldelorSubstitutionPackagesResult()
		{
			WeldelorSubstitutionPackages = new ProWeldelorSubstitutionPackage[] { };
		}
	}
}
