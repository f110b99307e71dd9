/*
 * Reduced form of a composition element with camelCase names. It keeps the molecule name, unit and
 * type codes and a single massFrom value, with no ID or equivalents list.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProCompositionElementThin : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProCompositionElementThin>("moleculeName = {0}", new QuotedString(this.moleculeName));

		public string moleculeName { get; set; }

		public string moleculeUnitCode { get; set; }

		public string moleculeTypeCode { get; set; }

		public decimal? massFrom { get; set; }
	}
}
