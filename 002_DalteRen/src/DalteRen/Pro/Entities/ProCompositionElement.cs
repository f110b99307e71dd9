/*
 * Describes one element that refers to a molecule by ID and name, with mass bounds and unit and
 * type codes. EQUIVALENT_LIST holds elements of the same type, so elements can nest.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProCompositionElement : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProCompositionElement>("ID = {0}, MOLECULENAME = {1}", this.ID, new QuotedString(this.MOLECULENAME));

		public int? ID { get; set; }

		public int? CUSTOM_FLAG { get; set; }

		public ProCompositionElement[] EQUIVALENT_LIST { get; set; }

		/// <summary>
		/// MASSFROM and MASSTO are separate nullable decimals, and this class checks nothing
		/// between them.
		/// </summary>
		public decimal? MASSFROM { get; set; }

		public decimal? MASSTO { get; set; }

		public int? MOLECULEID { get; set; }

		public string MOLECULENAME { get; set; }

		public string MOLECULETYPECODE { get; set; }

		public string MOLECULEUNITCODE { get; set; }
	}
}
