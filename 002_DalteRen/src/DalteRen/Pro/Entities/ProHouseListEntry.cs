/*
 * One entry of a ProHouseList that names an item by PRODUCTID, PACKAGEID and PZN at once; all
 * three are independent nullable values, and any of them may be missing.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProHouseListEntry : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProHouseListEntry>("PRODUCTID = {0}, PACKAGEID = {1}, PZN = {2}", PRODUCTID, PACKAGEID, new QuotedString(PZN));

        public int? PRODUCTID { get; set; }
        public int? PACKAGEID { get; set; }
        public string PZN { get; set; }
    }
}
