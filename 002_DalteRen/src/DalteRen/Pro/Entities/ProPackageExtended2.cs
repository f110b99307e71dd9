/*
 * Holds two more coded package attributes, A12ZWECKBE and A12ZUSETZU, both as strings, with an
 * empty debugger summary.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPackageExtended2 : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPackageExtended2>("");

		public string A12ZWECKBE { get; set; }

		public string A12ZUSETZU { get; set; }
	}
}
