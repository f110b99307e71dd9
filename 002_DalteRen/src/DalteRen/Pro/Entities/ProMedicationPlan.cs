/*
 * Ties together identification, patient, author and an array of carrier blocks. Any of these four
 * references may be null, and the debugger summary is empty.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProMedicationPlan : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProMedicationPlan>("");

		public ProIdentification IDENTIFICATION { get; set; }

		public ProPatient PATIENT { get; set; }

		public ProAssignedAuthor AUTHOR { get; set; }

		public ProCarrierBlock[] CARRIERBLOCKS { get; set; }
	}
}
