/*
 * Groups items into a container, with ProItem entries in ITEM_LIST. CONTAINERTYPECODE, SIZE_FACTOR
 * and SIZE_QUANTITY describe the container, and the debugger summary shows ID and the quoted type
 * code.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProContainer : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProContainer>("ID = {0}, CONTAINERTYPECODE = {1}", this.ID, new QuotedString(this.CONTAINERTYPECODE));

		public int? ID { get; set; }

		public string CONTAINERTYPECODE { get; set; }

		public int? CUSTOM_FLAG { get; set; }

		public ProItem[] ITEM_LIST { get; set; }

		public string NAME_SORT { get; set; }

		public int? SIZE_FACTOR { get; set; }

		public int? SIZE_QUANTITY { get; set; }
	}
}
