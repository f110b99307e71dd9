/*
 * Holds physical identification data of an item: decimal measurements, two imprint strings, an
 * image name and a form code.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProIdenta : ProEntity
	{
		/// <summary>
		/// Because the format is empty, the debugger view shows none of these measurements.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProIdenta>("");

		public int? CUSTOM_FLAG { get; set; }

		public decimal? DIAMETER { get; set; }

		public decimal? HEIGTH { get; set; }

		public string IMAGENAME { get; set; }

		public string IMPRINTING1 { get; set; }

		public string IMPRINTING2 { get; set; }

		public string ITEMFORMCODE { get; set; }

		public decimal? LENGTH { get; set; }

		public decimal? WEIGHT { get; set; }

		public decimal? WIDTH { get; set; }
	}
}
