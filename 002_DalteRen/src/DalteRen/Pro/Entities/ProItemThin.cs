/*
 * Reduced item with camelCase names: id, a pharmFormName string, and an array holding thin
 * composition elements rather than full ones.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProItemThin : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProItemThin>("id = {0}, pharmFormName = {1}", this.id, new QuotedString(this.pharmFormName));

		public int? id { get; set; }

		public string pharmFormName { get; set; }

		public ProCompositionElementThin[] compositionElements { get; set; }
	}
}
