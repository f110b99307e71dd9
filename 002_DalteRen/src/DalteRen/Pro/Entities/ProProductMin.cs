/*
 * Minimal product reference: a ProEntity with only a nullable id and a name, plus a debugger
 * summary that shows the id plain and the name quoted.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using DalteRen.Pro.Processors;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProProductMin : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProProductMin>
                (
                    "id = {0}, name = {1}",
                     id,
                     new QuotedString(name)
                );

        /// <summary>
        /// Nullable, so an entry without an id binds as null rather than 0.
        /// </summary>
        public int? id { get; set; }
        public string name { get; set; }
    }
}
