/*
 * Plain HMV product record with an id, company, classification code, name, integer flag, product
 * code, description and questionnaire code. No JSON attributes are given, so the names are used as
 * written.
 */
using System.Diagnostics;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProHmvProduct : ProEntity
    {
        public int? ID { get; set; }
        public string COMPANYNAME { get; set; }
        public string HMVCLASSIFICATIONCODE { get; set; }
        public string NAME { get; set; }
        public int? auxiliary_FLAG { get; set; }
        public int? HMVPRODUCTCODE { get; set; }
        public string description { get; set; }
        public string questionnairecode { get; set; }
    }
}
