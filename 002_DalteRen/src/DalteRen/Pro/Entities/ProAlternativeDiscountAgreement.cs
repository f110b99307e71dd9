/*
 * Holds one discount agreement as five nullable integers with lowercase property names; the
 * debugger summary shows only productid and packageid.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProAlternativeDiscountAgreement : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProAlternativeDiscountAgreement>("productid = {0}, packageid = {1}", this.productid, this.packageid);

		public int? packageid { get; set; }

		public int? productid { get; set; }

		public int? insurancegroupgroupid { get; set; }

		public int? contracttype { get; set; }

		public int? pricecompid { get; set; }
	}
}
