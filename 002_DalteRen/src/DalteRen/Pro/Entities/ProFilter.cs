/*
 * Models a filter and its choices as ProEntity types: a ProFilter holds a name and an array of
 * ProFilterValue, each a name with an optional count. Both carry debugger summaries, and the
 * filter's summary reports how many values it has rather than listing them.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using DalteRen.Pro.Processors;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    //================================================================
    // ProFilterValue Entity
    //================================================================
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProFilterValue : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProFilterValue>
                (
                    "name = {0}, count = {1}",
                     new QuotedString(name),
                    count
                );

        public string name { get; set; }
        /// <summary>
        /// Nullable, so a value that arrives without a count stays null instead of reading as 0.
        /// </summary>
        public int? count { get; set; }
    }

    //================================================================
    // ProFilter Entity
    //================================================================
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProFilter : ProEntity
    {
        /// <summary>
        /// values?.Length yields null when the array is absent, so the summary still builds for a
        /// filter that has no values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProFilter>
                (
                    "name = {0}, values: {1}",
                     new QuotedString(name),
                    values?.Length
                );
        public string name { get; set; }
        public ProFilterValue[] values { get; set; }
    }
}
