/*
 * Describes one node of a recursive tree, because CHILDREN holds nodes of the same type and
 * UPPERID holds an integer link. Each node also has arrays of molecules, documents and reference
 * groups.
 */
using System.Diagnostics;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProArvIwwIndication : ProEntity
	{
		/// <summary>
		/// Because the format is empty, the debugger summary shows no field values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProArvIwwIndication>("");

		public int? ID { get; set; }

		public string SHORTNAME { get; set; }

		public string NAME { get; set; }

		public int? UPPERID { get; set; }

		public string DESCRIPTION { get; set; }

		public ProArvIwwIndication[] CHILDREN { get; set; }

		public ProArvIwwIndMolecule[] MOLECULES { get; set; }

		public ProArvIwwIndDocument[] DOCUMENT_LIST { get; set; }

		public ProArvIwwIndicationReferenceGroup[] REFERENCEGROUPS { get; set; }
	}
}
