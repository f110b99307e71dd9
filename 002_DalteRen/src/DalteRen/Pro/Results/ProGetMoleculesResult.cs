/*
 * Maps MOLECULE to Molecules, which starts empty so an absent key yields no entries.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetMoleculesResult : ProResult
	{
		[JsonProperty("MOLECULE")]
		public ProMolecule[] Molecules { get; set; }

		public ProGetMoleculesResult()
		{
			Molecules = new ProMolecule[] { };
		}
	}
}
