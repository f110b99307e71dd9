/*
 * Carries a company sale record, an ID and NAME both held as strings, on top of ProEntity; its
 * only logic is a debugger summary that shows the two values.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProCompanySale : ProEntity
    {
        /// <summary>
        /// Hidden from the debugger's member list; it feeds the class-level DebuggerDisplay
        /// attribute, which shows ID and NAME each wrapped in QuotedString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProCompanySale>
                (
                    "ID = {0}, NAME = {1}",
                     new QuotedString(ID),
                     new QuotedString(NAME)
                );

        public string ID { get; set; }
        public string NAME { get; set; }
    }
}
