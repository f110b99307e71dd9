/*
 * Holds a VERSION string and an array of ProMetaDataEntry code-value pairs. Only VERSION is shown,
 * quoted, when debugging.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProMetaData : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProMetaData>("VERSION = {0}", new QuotedString(this.VERSION));

		public string VERSION { get; set; }

		public ProMetaDataEntry[] METADATAENTRY_LIST { get; set; }
	}
}
