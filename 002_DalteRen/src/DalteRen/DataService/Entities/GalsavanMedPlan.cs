/*
 * Groups the parts of a medication plan: an identification section, an author, a patient and a
 * collection of blocks, each stored via the inherited Set helper. The constructor creates only
 * Blocks. Identification, Author and Patient stay null until a caller assigns them, so code that
 * reads them must check for null.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanMedPlan : Entity
    {
        /// <summary>
        /// The three section objects are Entity subclasses with their own Set-based properties,
        /// held here by reference.
        /// </summary>
        private GalsavanMedPlanIdentification _Identification;
        private GalsavanMedPlanAuthor _Author;
        private GalsavanMedPlanPatient _Patient;
        private GalsavanMedPlanBlockCollection _Blocks;

        /// <summary>
        /// No format arguments are given, so the display call itself lists no fields of the plan.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanMedPlan>();

        public GalsavanMedPlanIdentification Identification
        {
            get
            {
                return _Identification;
            }
            set
            {
                Set(ref _Identification, value);
            }
        }

        public GalsavanMedPlanAuthor Author
        {
            get
            {
                return _Author;
            }
            set
            {
                Set(ref _Author, value);
            }
        }

        public GalsavanMedPlanPatient Patient
        {
            get
            {
                return _Patient;
            }
            set
            {
                Set(ref _Patient, value);
            }
        }

        public GalsavanMedPlanBlockCollection Blocks
        {
            get
            {
                return _Blocks;
            }
            set
            {
                Set(ref _Blocks, value);
            }
        }

        public GalsavanMedPlan()
        {
            Blocks = new GalsavanMedPlanBlockCollection();
        }
    }
}
