/*
 * A single reference made of a nullable ID and a description;
 * ProArvIwwIndicationReferenceGroup.REFERENCES holds these.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvIwwIndicationReference : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvIwwIndicationReference>("");

        public int? ID { get; set; }
        public string DESCRIPTION { get; set; }
    }
}
