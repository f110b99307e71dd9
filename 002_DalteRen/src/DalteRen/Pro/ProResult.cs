/*
 * Data classes that Newtonsoft.Json fills from a response. The upper-case keys STATUS, COUNT and
 * ACCESS hold a nested code/message status, a count and an access string, and each type also
 * builds a debugger summary.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;
using GalsavanFramework.Text;

#pragma warning disable CS1591

namespace DalteRen.Pro
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProResultStatus
    {
        /// <summary>
        /// Hidden from the debugger's member list; it only feeds the DebuggerDisplay attribute
        /// above.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProResultStatus>(
                "Code = {0}, Message = {1}", Code, new QuotedString(Message));

        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal class ProResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProResult>("Count = {0}", Count);

        [JsonProperty("STATUS")]
        public ProResultStatus Status { get; set; }

        [JsonProperty("COUNT")]
        public int Count { get; set; }

        [JsonProperty("ACCESS")]
        public string Access { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so it is not tied to any of the upper-case keys.
        /// </summary>
        public TimeSpan ResponseTime { get; set; }
    }
}
