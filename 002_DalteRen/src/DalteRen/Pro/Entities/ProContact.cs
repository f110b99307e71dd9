/*
 * One contact item made of a type code and an entry string, both shown quoted in the debugger
 * summary; ProAddress.CONTACT_LIST holds these.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProContact : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProContact>("CONTACTTYPECODE = {0}, CONTACTENTRY = {1}", new QuotedString(CONTACTTYPECODE), new QuotedString(CONTACTENTRY));

        public string CONTACTTYPECODE { get; set; }
        public string CONTACTENTRY { get; set; }
    }
}
