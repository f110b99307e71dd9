/*
 * Holds one price as a PRICETYPE string and a nullable decimal VALUE. The debugger shows the type
 * quoted and the value unquoted.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPrice : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPrice>("PRICETYPE = {0}, VALUE = {1}", new QuotedString(this.PRICETYPE), this.VALUE);

		public string PRICETYPE { get; set; }

		public decimal? VALUE { get; set; }
	}
}
