/*
 * Groups packages under one ATC code and name. PACKUNGEN is the only upper-case key here, and the
 * array stays null if the JSON omits it.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal class ProWeldelorSubstitutionPackage : ProEntity
    {
        [JsonProperty("atcname")]
        public string AtcName { get; set; }

        [JsonProperty("atccode")]
        public string AtcCode { get; set; }

        [JsonProperty("PACKUNGEN")]
        public ProWeldelorPackage[] Packages { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProWeldelorPackage>("atccode = {0}", AtcCode);
    }
}
