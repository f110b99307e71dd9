/*
 * Reduces an insurance company to two strings, IKNR and NAME, both shown quoted in the debugger
 * summary. IKNR is kept as text, not as a number.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProInsuranceCompany : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProInsuranceCompany>("IKNR = {0}, NAME = {1}", new QuotedString(this.IKNR), new QuotedString(this.NAME));

		public string IKNR { get; set; }

		public string NAME { get; set; }
	}
}
