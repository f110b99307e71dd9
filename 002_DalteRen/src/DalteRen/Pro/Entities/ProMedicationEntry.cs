/*
 * Holds one medication entry as sixteen strings, covering drug, substance, dose, form, heading and
 * free-text fields. ENTRYTYPE alone appears, quoted, in the debugger summary.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProMedicationEntry : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProMedicationEntry>("ENTRYTYPE = {0}", new QuotedString(this.ENTRYTYPE));

		public string ACTIVESUBSTANCENAME { get; set; }

		public string DOSAGESCHEDULE { get; set; }

		/// <summary>
		/// DOSEQUANTITY and STRENGTH are strings, not decimals, so any arithmetic on them needs
		/// parsing first.
		/// </summary>
		public string DOSEQUANTITY { get; set; }

		public string DOSEQUANTITYCODE { get; set; }

		public string DRUGNAME { get; set; }

		public string PZN { get; set; }

		public string ENTRYTYPE { get; set; }

		public string FREETEXT { get; set; }

		public string OBSERVATION { get; set; }

		public string PHARMFORM { get; set; }

		public string PHARMFORMCODE { get; set; }

		public string REFERENCE { get; set; }

		public string STRENGTH { get; set; }

		public string SUBHEADING { get; set; }

		public string SUBHEADINGCODE { get; set; }

		public string BINDTEXT { get; set; }
	}
}
