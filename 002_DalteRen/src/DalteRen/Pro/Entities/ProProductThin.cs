/*
 * Holds a slim product view as a ProEntity: camel-case name and company fields, a set of int?
 * flags, and arrays of ProProductPackageThin and ProItemThin for the product's packages and items.
 * Its debugger summary shows id plain and name quoted.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using DalteRen.Pro.Processors;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProProductThin : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProProductThin>
                (
                    "id = {0}, name = {1}",
                     id,
                     new QuotedString(name)
                );

        public int? id { get; set; }
        public string name { get; set; }
        public string companyName { get; set; }
        /// <summary>
        /// The flags are nullable ints rather than bools, so an absent flag reads as null, distinct
        /// from 0.
        /// </summary>
        public int? sampleProductFlag { get; set; }
        public int? lifeStyleFlag { get; set; }
        public int? negativeFlag { get; set; }
        public string dispensingTypeCode { get; set; }
        public int? transfusionLawFlag { get; set; }
        public string therapyHintName { get; set; }
        public int? medicineProductExceptionFlag { get; set; }
        public int? importFlag { get; set; }
        public int? hasAmr1Flag { get; set; }
        public int? hasAmr3ConstraintFlag { get; set; }
        public int? hasAmr3ExclusionFlag { get; set; }
        public int? hasNoOtcExceptionFlag { get; set; }
        /// <summary>
        /// Stays null when the key is missing, as does items below, so iterate either array only
        /// after a null check.
        /// </summary>
        public ProProductPackageThin[] packages { get; set; }
        public ProItemThin[] items { get; set; }
    }
}
