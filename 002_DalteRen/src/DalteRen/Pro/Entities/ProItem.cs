/*
 * Describes one item with many nullable properties: catalog entries in ATCCODE_LIST, composition
 * elements, a nested ProIdenta, counts with unit and form codes, and a set of flags. PRODUCTID
 * holds an integer link to a product. The debugger summary shows ID and the quoted NAME.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProItem : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProItem>("ID = {0}, NAME = {1}", this.ID, new QuotedString(this.NAME));

		public int? ID { get; set; }

		public ProCatalogEntry[] ATCCODE_LIST { get; set; }

		public decimal? BASECOUNT { get; set; }

		public string BASEMOLECULEUNITCODE { get; set; }

		public string BREAKLINETYPECODE { get; set; }

		public ProCompositionElement[] COMPOSITIONELEMENTS_LIST { get; set; }

		public int? CRUSHABLE_FLAG { get; set; }

		public int? CUSTOM_FLAG { get; set; }

		public string DIVISIBILITYTYPECODE { get; set; }

		/// <summary>
		/// The four DIVISIBLE flags are separate nullable integers, and this class ties none of
		/// them to DIVISIBILITYTYPECODE or to each other.
		/// </summary>
		public int? DIVISIBLE_FLAG { get; set; }

		public int? DIVISIBLE2_FLAG { get; set; }

		public int? DIVISIBLE3_FLAG { get; set; }

		public int? DIVISIBLE4_FLAG { get; set; }

		public ProIdenta IDENTA { get; set; }

		public string DESCRIPTIONSPC { get; set; }

		public string ITEMROACODE { get; set; }

		public string ITEMSUPPLIESTYPECODE { get; set; }

		public decimal? MAINBASECOUNT { get; set; }

		public string MAINBASEMOLECULEUNITCODE { get; set; }

		public string MAINBASEPHARMFORMCODE { get; set; }

		/// <summary>
		/// MAYBEOPENED_FLAG is typed string while the other _FLAG properties here are int?, so it
		/// cannot be tested the same way.
		/// </summary>
		public string MAYBEOPENED_FLAG { get; set; }

		public string NAME { get; set; }

		public string NAME_SORT { get; set; }

		public string PHARMFORMCODE { get; set; }

		public int? SUSPENDABLE_FLAG { get; set; }

		public int? PRODUCTID { get; set; }

		public int? QUANTITY { get; set; }

		public string TAKINGHINT { get; set; }

		public int? TUBEAPPLICABLE_FLAG { get; set; }

		public decimal? TUBEDIAMETER { get; set; }

		public int? WATERSOLUBLE_FLAG { get; set; }
	}
}
