/*
 * Holds a patient's clinical values: decimal weight, height and creatinine, integer pregnancy and
 * lactation values, and string gender, allergy and three generic PARAMETER slots.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPatientParameters : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPatientParameters>("");

		public string GENDER { get; set; }

		public decimal? WEIGHT { get; set; }

		public decimal? HEIGHT { get; set; }

		public decimal? CREATININE { get; set; }

		/// <summary>
		/// PREGNANCY and LACTATION are int?, so null means unset rather than zero.
		/// </summary>
		public int? PREGNANCY { get; set; }

		public int? LACTATION { get; set; }

		public string ALLERGY { get; set; }

		public string PARAMETER1 { get; set; }

		public string PARAMETER2 { get; set; }

		public string PARAMETER3 { get; set; }
	}
}
