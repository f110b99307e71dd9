/*
 * Groups references under its own nullable ID and description; REFERENCES may be null or empty,
 * and nothing here ties a group to an indication.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndicationReferenceGroup : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndicationReferenceGroup>("");

        public int? ID { get; set; }
        public string DESCRIPTION { get; set; }
        public ProArvIwwIndicationReference[] REFERENCES { get; set; }
    }
}
