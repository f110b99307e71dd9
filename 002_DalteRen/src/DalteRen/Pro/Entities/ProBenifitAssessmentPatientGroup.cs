/*
 * Describes a patient group by ids, a name, two long-valued bounds and a text field, together with
 * a list of ICD-10 entries. Each entry pairs a code string with a catalog id.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    /// <summary>
    /// Keeps both the catalog id and the code; either may be null.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProBenifitAssessmentPatientGroupIcd : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProBenifitAssessmentPatientGroupIcd>("");

        public int? ICD10CATALOGID { get; set; }
        public string ICD10CODE { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProBenifitAssessmentPatientGroup : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProBenifitAssessmentPatientGroup>("ID = {0}", ID);

        public int? ID { get; set; }
        public int? DOCUMENT_ID { get; set; }
        public string NAME_PAT_GR { get; set; }
        /// <summary>
        /// DATUM_BE_VOM and DATUM_BE_BIS are raw long values; no conversion or ordering check
        /// happens here.
        /// </summary>
        public long? DATUM_BE_VOM { get; set; }
        public long? DATUM_BE_BIS { get; set; }
        /// <summary>
        /// Kept as a string, unlike the two long-valued bounds above it.
        /// </summary>
        public string BEGL_DAT_ERH { get; set; }
        public ProBenifitAssessmentPatientGroupIcd[] BENIFIT_ASSESSMENT_PATIENT_GROUP_ICDS_LIST { get; set; }

    }
}
