/*
 * Names a group of insurance companies by ID and NAME and holds its members in
 * INSURANCECOMPANY_LIST. That list is null when it was never set.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProInsuranceCompanyGroup : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProInsuranceCompanyGroup>("ID = {0}, NAME = {1}", this.ID, new QuotedString(this.NAME));

		public int? ID { get; set; }

		public string NAME { get; set; }

		public ProInsuranceCompany[] INSURANCECOMPANY_LIST { get; set; }
	}
}
