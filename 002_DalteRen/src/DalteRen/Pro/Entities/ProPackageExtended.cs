/*
 * Carries extra package attributes under coded names grouped by the prefixes A00, A02 and A05.
 * Most are int?, while A02ZULREG, A00PPN, A00PBEZ and A00PNAM are strings. The class has no nested
 * entities and no logic.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPackageExtended : ProEntity
	{
		/// <summary>
		/// Because the format is empty, the debugger summary shows none of these values, so
		/// inspecting one means expanding the object.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPackageExtended>("");

		public int? A02MP31 { get; set; }

		public int? A02BOPST { get; set; }

		public int? A02TIERAM { get; set; }

		public int? A02AUSNREI { get; set; }

		public int? A02SDB { get; set; }

		public int? A02UNNR { get; set; }

		public string A02ZULREG { get; set; }

		public int? A02LEBENSM { get; set; }

		public int? A0247AMG { get; set; }

		public int? A0252B { get; set; }

		public int? A02BIOSIEG { get; set; }

		public int? A02STERIL { get; set; }

		public int? A02BIOTECH { get; set; }

		public string A00PPN { get; set; }

		public int? A05LZEIT { get; set; }

		public int? A05KKETTE { get; set; }

		public int? A05TMAX { get; set; }

		public int? A05TMIN { get; set; }

		public int? A05LICHT { get; set; }

		public int? A05FEUCHT { get; set; }

		public int? A05LAGE { get; set; }

		public int? A05ZERBR { get; set; }

		public int? A05EICH { get; set; }

		public int? A05LZEICH { get; set; }

		public int? A02MPKLASS { get; set; }

		public string A00PBEZ { get; set; }

		public string A00PNAM { get; set; }

		public int? A02INVITRO { get; set; }

		public int? A02SWUNDB { get; set; }
	}
}
