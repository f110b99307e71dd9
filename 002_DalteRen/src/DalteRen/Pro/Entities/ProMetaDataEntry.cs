/*
 * Holds one ENTRYCODE-VALUE pair of strings inside a metadata list. Both are quoted in the
 * debugger summary, and VALUE stays untyped text.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProMetaDataEntry : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProMetaDataEntry>("ENTRYCODE = {0}, VALUE = {1}", new QuotedString(this.ENTRYCODE), new QuotedString(this.VALUE));

		public string ENTRYCODE { get; set; }

		public string VALUE { get; set; }
	}
}
