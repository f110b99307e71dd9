/*
 * Holds a name-value pair of strings, both quoted in the debugger summary. VALUE stays text, so
 * any numeric reading is left to the caller.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProFlag : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProFlag>("NAME = {0}, VALUE = {1}", new QuotedString(this.NAME), new QuotedString(this.VALUE));

		public string NAME { get; set; }

		public string VALUE { get; set; }
	}
}
