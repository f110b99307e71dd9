/*
 * Represents an entry identified by CATALOGID and CODE. It links upward through PARENT and
 * downward through CHILD_LIST, so entries can form a tree walked in either direction.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProCatalogEntry : ProEntity
	{
		/// <summary>
		/// CATALOGID, CODE and NAME are each wrapped in QuotedString before being passed to the
		/// display format.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProCatalogEntry>("CATALOGID = {0}, CODE = {1}, NAME = {2}", new QuotedString(this.CATALOGID), new QuotedString(this.CODE), new QuotedString(this.NAME));

		public string CATALOGID { get; set; }

		public string CODE { get; set; }

		public string NAME { get; set; }

		public string NAME_SHORT { get; set; }

		public string NAME_SORT { get; set; }

		public string UPPERCODE { get; set; }

		public int? PRODUCTEXISTINASSORTMENT_FLAG { get; set; }

		/// <summary>
		/// A walk that follows both PARENT and CHILD_LIST must track visited entries, since the two
		/// links point opposite ways.
		/// </summary>
		public ProCatalogEntry PARENT { get; set; }

		public ProCatalogEntry[] CHILD_LIST { get; set; }
	}
}
