/*
 * Holds one assessment keyed by ID, with link fields, several integer SOND_ZUL_ and QS_ATMP
 * values, and a nested array of patient groups. Only ID appears in the debugger summary.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProBenifitAssessment : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProBenifitAssessment>("ID = {0}", this.ID);

		public int? ID { get; set; }

		public string ID_BE_AKZ { get; set; }

		public string UES_BE { get; set; }

		/// <summary>
		/// The link fields come as string pairs, URL with URL_TEXT and URL_QS_ATMP with
		/// URL_QS_ATMP_TEXT. Nothing here requires the text to be set when the link is.
		/// </summary>
		public string URL { get; set; }

		public string URL_TEXT { get; set; }

		public string AWG { get; set; }

		public string REG_NB { get; set; }

		public int? SOND_ZUL_ORPHAN { get; set; }

		public int? SOND_ZUL_BESOND { get; set; }

		public int? SOND_ZUL_AUSN { get; set; }

		public int? SOND_ZUL_ATMP { get; set; }

		public int? QS_ATMP { get; set; }

		public string URL_QS_ATMP { get; set; }

		public string URL_QS_ATMP_TEXT { get; set; }

		public ProBenifitAssessmentPatientGroup[] BENIFIT_ASSESSMENT_PATIENT_GROUP_LIST { get; set; }
	}
}
