/*
 * Holds an author's name, contact and address details as nine plain strings, with no nested
 * entities.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProAssignedAuthor : ProEntity
	{
		/// <summary>
		/// Because the format is empty, the debugger shows this author without field values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProAssignedAuthor>("");

		public string NAME { get; set; }

		public string EMAIL { get; set; }

		public string PHONE { get; set; }

		public string STREET { get; set; }

		public string ZIP { get; set; }

		public string CITY { get; set; }

		public string LANR { get; set; }

		public string PHARMACYIDF { get; set; }

		public string CLINICIK { get; set; }
	}
}
