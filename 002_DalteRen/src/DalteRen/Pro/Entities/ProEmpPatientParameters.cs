/*
 * Maps a patient's clinical parameters in a medication plan: gender, weight, height, creatinine,
 * pregnancy, lactation, allergy text, three generic parameters, print flags and dates. The types
 * are mixed: weight and creatinine are nullable decimals, pregnancy and lactation nullable ints,
 * and height, the dates and the print flags strings.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    internal sealed class ProEmpPatientParameters : ProEntity
    {
        [JsonProperty("GENDER")]
        public string Gender { get; set; }

        [JsonProperty("WEIGHT")]
        public decimal? Weight { get; set; }

        /// <summary>
        /// Height is a string while Weight is a decimal, so any calculation that uses both needs a
        /// parse step.
        /// </summary>
        [JsonProperty("HEIGHT")]
        public string? Height { get; set; }

        [JsonProperty("CREATININE")]
        public decimal? Creatinine { get; set; }

        /// <summary>
        /// Nullable int, so a missing PREGNANCY gives null, which is distinct from an explicit
        /// zero.
        /// </summary>
        [JsonProperty("PREGNANCY")]
        public int? Pregnancy { get; set; }

        [JsonProperty("LACTATION")]
        public int? Lactation { get; set; }

        [JsonProperty("ALLERGY")]
        public string? Allergy { get; set; }

        [JsonProperty("PARAMETER1")]
        public string? Parameter1 { get; set; }

        [JsonProperty("PARAMETER2")]
        public string? Parameter2 { get; set; }

        [JsonProperty("PARAMETER3")]
        public string? Parameter3 { get; set; }

        /// <summary>
        /// Print flags are strings, so they are compared as text rather than tested as bools.
        /// </summary>
        [JsonProperty("PRINTALLERGIES")]
        public string? PrintAllergies { get; set; }

        [JsonProperty("PRINTPREGNANCY")]
        public string? PrintPregnancy { get; set; }

        [JsonProperty("PRINTBREASTFEEDING")]
        public string? PrintBreastfeeding { get; set; }

        [JsonProperty("PRINTWEIGHT")]
        public string? PrintWeight { get; set; }

        [JsonProperty("PRINTHEIGHT")]
        public string? PrintHeight { get; set; }

        [JsonProperty("DATECREATININEVALUE")]
        public string? DateCreatinineValue { get; set; }

        [JsonProperty("PRINTCREATININEVALUE")]
        public string? PrintCreatinineValue { get; set; }

        [JsonProperty("PRINTFREETEXT")]
        public string? PrintFreetext { get; set; }

        [JsonProperty("DATEOFDELIVERY")]
        public string? DateOfDelivery { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProEmpPatientParameters>("");
    }
}
