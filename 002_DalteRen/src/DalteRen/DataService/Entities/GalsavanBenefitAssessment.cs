/*
 * Holds one benefit assessment record as text fields: reference and registration numbers, a title,
 * therapy text, and a URL with its display text. It also holds a nested collection of patient
 * groups. All setters route through the inherited Set(ref field, value). The constructor creates
 * an empty PatientGroups collection, so callers can add groups without a null check.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Diagnostics;
    using GalsavanFramework;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanBenefitAssessment : Entity
    {
        private string _ReferenceNumber;
        private string _RegistrationNumber;
        /// <summary>
        /// Declared as String rather than string; both name System.String, so Title behaves exactly
        /// like the other text fields.
        /// </summary>
        private String _Title;
        private string _TherapyText;
        /// <summary>
        /// Url and UrlText are stored separately, and nothing here checks that Url is well formed
        /// or that the two are set together.
        /// </summary>
        private string _Url;
        private string _UrlText;
        private GalsavanBenefitAssessmentPatientGroupCollection _PatientGroups;

        /// <summary>
        /// Shows the Id inherited from Entity, which is the only value this entity passes to the
        /// debugger display.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanBenefitAssessment>("Id = {0}", Id);

        public string ReferenceNumber
        {
            get
            {
                return _ReferenceNumber;
            }
            set
            {
                Set(ref _ReferenceNumber, value);
            }
        }

        public string RegistrationNumber
        {
            get
            {
                return _RegistrationNumber;
            }
            set
            {
                Set(ref _RegistrationNumber, value);
            }
        }

        public String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                Set(ref _Title, value);
            }
        }

        public string TherapyText
        {
            get
            {
                return _TherapyText;
            }
            set
            {
                Set(ref _TherapyText, value);
            }
        }

        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                Set(ref _Url, value);
            }
        }

        public string UrlText
        {
            get
            {
                return _UrlText;
            }
            set
            {
                Set(ref _UrlText, value);
            }
        }

        public GalsavanBenefitAssessmentPatientGroupCollection PatientGroups
        {
            get
            {
                return _PatientGroups;
            }
            set
            {
                Set(ref _PatientGroups, value);
            }
        }

        /// <summary>
        /// Runs before any object initializer, so an initializer that sets PatientGroups replaces
        /// this empty collection.
        /// </summary>
        public GalsavanBenefitAssessment()
        {
            PatientGroups = new GalsavanBenefitAssessmentPatientGroupCollection();
        }
    }
}
