/*
 * A change-log item with a nullable id and a dateCreated kept as an unparsed string; unlike the
 * other entities here, its property names are lower case.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProHouseListChangeLog : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvType>("id = {0}, dateCreated = {1}", id, new QuotedString(dateCreated));

        public int? id { get; set; }
        public string dateCreated { get; set; }
    }
}
