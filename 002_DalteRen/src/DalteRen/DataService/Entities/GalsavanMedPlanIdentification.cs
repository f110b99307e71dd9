/*
 * Holds the identification section of a medication plan: a name, a language code, an optional
 * print date, a version string and the EmpHigherLevelLECommentary text. Each property is stored
 * via the inherited Set helper and none is initialized, so every field of a new instance is null.
 */
namespace DalteRen.DataService.Entities
{
    using global::System;
    using global::System.Diagnostics;
    using GalsavanFramework;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanMedPlanIdentification : Entity
    {
        private string _IdentificationName;
        private string _LanguageCode;
        /// <summary>
        /// Nullable, so a plan with no print date keeps null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _PrintDate;
        /// <summary>
        /// Version is kept as text, so this class does no numeric ordering or parsing of it.
        /// </summary>
        private string _Version;
        private string _EmpHigherLevelLECommentary;

        /// <summary>
        /// The display call takes no format arguments.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanMedPlanIdentification>();

        public string IdentificationName
        {
            get
            {
                return _IdentificationName;
            }
            set
            {
                Set(ref _IdentificationName, value);
            }
        }

        public string LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                Set(ref _LanguageCode, value);
            }
        }

        public DateTime? PrintDate
        {
            get
            {
                return _PrintDate;
            }
            set
            {
                Set(ref _PrintDate, value);
            }
        }

        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                Set(ref _Version, value);
            }
        }

        public string EmpHigherLevelLECommentary
        {
            get
            {
                return _EmpHigherLevelLECommentary;
            }
            set
            {
                Set(ref _EmpHigherLevelLECommentary, value);
            }
        }
    }
}
