/*
 * Associates a unit NAME and CODE with an integer PACKAGEID. All three appear in the debugger
 * summary, with the two strings quoted.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProMediplanUnit : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProMediplanUnit>("PACKAGEID = {0}, NAME = {1}, CODE = {2}", this.PACKAGEID, new QuotedString(this.NAME), new QuotedString(this.CODE));

		public int? PACKAGEID { get; set; }

		public string NAME { get; set; }

		public string CODE { get; set; }
	}
}
