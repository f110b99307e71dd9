/*
 * Holds one historical price: its type, a decimal value, and VALIDDATE stored as a nullable long.
 */
using System.Diagnostics;
using DalteRen.DataService.Converters;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	/// <summary>
	/// For display, VALIDDATE is passed through ProValueConverter.DateTime instead of being shown
	/// as its raw number.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPriceHistory : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPriceHistory>("PRICETYPE = {0}, VALUE = {1}, VALIDDATE = {2}", new QuotedString(this.PRICETYPE), this.VALUE, ProValueConverter.DateTime(this.VALIDDATE));

		public string PRICETYPE { get; set; }

		public decimal? VALUE { get; set; }

		public long? VALIDDATE { get; set; }
	}
}
