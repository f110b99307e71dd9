/*
 * Maps one allergy record's upper-case JSON keys, such as ALLERGYREACTION, onto three string
 * properties for the reaction, the substances and the source.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProEmpAllergy : ProEntity
    {
        [JsonProperty("ALLERGYREACTION")]
        public string AllergyReaction { get; set; }
        [JsonProperty("ALLERGYSUBSTANCES")]
        public string AllergySubstances { get; set; }
        [JsonProperty("ALLERGYSOURCE")]
        public string AllergySource { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpAllergy>("");
    }
}
