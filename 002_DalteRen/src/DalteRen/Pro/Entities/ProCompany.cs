/*
 * Holds a company keyed by ID, with its name, sort name, two integer flags and a nested
 * ProAddress. The debugger summary shows ID and the quoted NAME.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProCompany : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProCompany>("ID = {0}, NAME = {1}", this.ID, new QuotedString(this.NAME));

		public int? ID { get; set; }

		public string NAME { get; set; }

		public string NAME_SORT { get; set; }

		public int? PRODUCTEXISTINASSORTMENT_FLAG { get; set; }

		public ProAddress ADDRESS { get; set; }

		public int? CUSTOM_FLAG { get; set; }
	}
}
