/*
 * Describes a package through a ProEntity of flat fields for prices, size, PZN codes, sales status
 * and benefit assessments. Every property here also exists in ProPackage with the same name and
 * type, but the two classes share no base beyond ProEntity, so a field added to one is not present
 * in the other.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using DalteRen.Pro.Processors;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    sealed class ProProductPackage : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        //------------------------------------------------------------
        string DebuggerDisplay =>
            CSharp.DebuggerDisplay<ProProductPackage>
                (
                    "ID = {0}, NAME = {1}",
                     ID,
                     new QuotedString(NAME)
                );

        /// <summary>
        /// Unlike ProPackage, there is no PACKAGE_ITEM_COUNT, company, container or nested product
        /// data, so keys for those are not bound to this type.
        /// </summary>
        public int? ID { get; set; }
        public int? CUSTOM_FLAG { get; set; }
        public int? DISAGR_ALTERNATIVEEXIST_FLAG { get; set; }
        public string DISAGR_TYPECODE { get; set; }
        public string NAME { get; set; }
        public string NAME_RECIPE { get; set; }
        public string NAME_SORT { get; set; }
        public long? ONMARKETDATE { get; set; }
        public string PATIENTPAYMENTHINT { get; set; }
        public int? PRICE_COMPARISONGROUP1 { get; set; }
        public int? PRICE_COMPARISONGROUP2 { get; set; }
        /// <summary>
        /// Each price is a nullable decimal, so a missing price stays null instead of becoming 0.
        /// </summary>
        public decimal? PRICE_FIXED { get; set; }
        public ProPrice[] PRICE_LIST { get; set; }
        public decimal? PRICE_PATIENTPAYMENT { get; set; }
        public decimal? PRICE_PHARMACYBUY { get; set; }
        public decimal? PRICE_PHARMACYSALE { get; set; }
        public decimal? PRICE_RECCOMENDED { get; set; }
        public string PZN { get; set; }
        public string PZN_ORIGINAL { get; set; }
        public string PZN_SUCCESSOR { get; set; }
        public string SALESSTATUSCODE { get; set; }
        public decimal? SIZE_AMOUNT { get; set; }
        public string SIZE_NORMSIZECODE { get; set; }
        public string SIZE_UNITCODE { get; set; }
        public int? FACTOR1 { get; set; }
        public int? FACTOR2 { get; set; }
        public ProBenifitAssessment[] BENIFIT_ASSESSMENT_LIST { get; set; }
    }
}
