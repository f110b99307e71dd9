/*
 * Holds a patient's identity as strings, keeping BIRTHDATE as text rather than a date, with
 * clinical values in the nested PARAMETERS object. The debugger summary is empty.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProPatient : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProPatient>("");

		public string PATIENTID { get; set; }

		public string FIRSTNAME { get; set; }

		public string LASTNAME { get; set; }

		public string TITLE { get; set; }

		public string PREFIX { get; set; }

		public string NAMEAFFIX { get; set; }

		public string BIRTHDATE { get; set; }

		public ProPatientParameters PARAMETERS { get; set; }
	}
}
