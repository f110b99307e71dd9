/*
 * Holds the patient section of a medication plan: identity and name parts, a PartialDate birthday,
 * gender, measured values and status flags, each stored through the inherited Set helper. Several
 * values have a nullable Boolean Emp indicator declared beside them, such as Weight with
 * EmpWeightIndicator and Pregnant with EmpPregnancyIndicator, and the constructor sets all eight
 * of those indicators to true. Wellform cleans the string fields through the inherited
 * WellformString and also upper-cases InsuranceID. It never touches the numeric, date or Boolean
 * fields. Nothing is normalized on assignment, so a caller must call Wellform itself.
 */
namespace DalteRen.DataService.Entities
{
    using global::System;
    using global::System.Diagnostics;
    using DalteRen.DataService.Enums;
    using GalsavanFramework;
    using ValbeRia.Data;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanMedPlanPatient : Entity
    {
        private string _InsuranceID;
        private string _FirstName;
        private string _LastName;
        private string _Title;
        private string _PrefixWord;
        private string _NameSuffix;
        /// <summary>
        /// Typed as PartialDate rather than DateTime; the constructor assigns it a freshly
        /// constructed PartialDate.
        /// </summary>
        private PartialDate _Birthday;
        /// <summary>
        /// No constructor assignment, so Gender starts at the enum's default (zero) value.
        /// </summary>
        private GalsavanMedPlanPatientGender _Gender;
        /// <summary>
        /// EmpPrintIndicatorGender starts true while Gender starts at its enum default, so the two
        /// are set independently of each other.
        /// </summary>
        private Boolean? _EmpPrintIndicatorGender;
        /// <summary>
        /// Weight, Height and Creatinine are nullable decimals, so an unmeasured value stays null
        /// rather than 0; this class enforces no unit or range.
        /// </summary>
        private Decimal? _Weight;
        private Boolean? _EmpWeightIndicator;
        private Decimal? _Height;
        private Boolean? _EmpHeightIndicator;
        private Decimal? _Creatinine;
        /// <summary>
        /// EmpCreatinineValueEntryDate and EmpDeliveryDate are nullable dates that no code here
        /// sets, so they start null.
        /// </summary>
        private DateTime? _EmpCreatinineValueEntryDate;
        private Boolean? _EmpCreatinineValuePressureIndicator;
        /// <summary>
        /// Pregnant and BreastFeeding are plain Booleans that default to false, while their Emp
        /// indicators are nullable and start true, so each flag and its indicator are kept as
        /// separate values.
        /// </summary>
        private Boolean _Pregnant;
        private Boolean? _EmpPregnancyIndicator;
        private Boolean _BreastFeeding;
        private Boolean? _EmpBreastfeedingIndicator;
        private string _Allergies;
        private Boolean? _EmpAllergiesAndIntolerancesIndicator;
        /// <summary>
        /// Parameter1 to Parameter3 are free-text strings that Wellform cleans;
        /// EmpParameterFreeTextPrintIndicator sits between them in the declarations, but no code
        /// here links it to a particular one.
        /// </summary>
        private string _Parameter1;
        private Boolean? _EmpParameterFreeTextPrintIndicator;
        private string _Parameter2;
        private string _Parameter3;
        private DateTime? _EmpDeliveryDate;

        /// <summary>
        /// No format arguments, matching the other plan sections.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanMedPlanPatient>();

        public string InsuranceID
        {
            get
            {
                return _InsuranceID;
            }
            set
            {
                Set(ref _InsuranceID, value);
            }
        }

        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                Set(ref _FirstName, value);
            }
        }

        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                Set(ref _LastName, value);
            }
        }

        public string Title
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

        public string PrefixWord
        {
            get
            {
                return _PrefixWord;
            }
            set
            {
                Set(ref _PrefixWord, value);
            }
        }

        public string NameSuffix
        {
            get
            {
                return _NameSuffix;
            }
            set
            {
                Set(ref _NameSuffix, value);
            }
        }

        public PartialDate Birthday
        {
            get
            {
                return _Birthday;
            }
            set
            {
                Set(ref _Birthday, value);
            }
        }

        public GalsavanMedPlanPatientGender Gender
        {
            get
            {
                return _Gender;
            }
            set
            {
                Set(ref _Gender, value);
            }
        }

        public Boolean? EmpPrintIndicatorGender
        {
            get
            {
                return _EmpPrintIndicatorGender;
            }
            set
            {
                Set(ref _EmpPrintIndicatorGender, value);
            }
        }

        public Decimal? Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                Set(ref _Weight, value);
            }
        }

        public Boolean? EmpWeightIndicator
        {
            get
            {
                return _EmpWeightIndicator;
            }
            set
            {
                Set(ref _EmpWeightIndicator, value);
            }
        }

        public Decimal? Height
        {
            get
            {
                return _Height;
            }
            set
            {
                Set(ref _Height, value);
            }
        }

        public Boolean? EmpHeightIndicator
        {
            get
            {
                return _EmpHeightIndicator;
            }
            set
            {
                Set(ref _EmpHeightIndicator, value);
            }
        }

        public Decimal? Creatinine
        {
            get
            {
                return _Creatinine;
            }
            set
            {
                Set(ref _Creatinine, value);
            }
        }

        public DateTime? EmpCreatinineValueEntryDate
        {
            get
            {
                return _EmpCreatinineValueEntryDate;
            }
            set
            {
                Set(ref _EmpCreatinineValueEntryDate, value);
            }
        }

        public Boolean? EmpCreatinineValuePressureIndicator
        {
            get
            {
                return _EmpCreatinineValuePressureIndicator;
            }
            set
            {
                Set(ref _EmpCreatinineValuePressureIndicator, value);
            }
        }

        public Boolean Pregnant
        {
            get
            {
                return _Pregnant;
            }
            set
            {
                Set(ref _Pregnant, value);
            }
        }

        public Boolean? EmpPregnancyIndicator
        {
            get
            {
                return _EmpPregnancyIndicator;
            }
            set
            {
                Set(ref _EmpPregnancyIndicator, value);
            }
        }

        public Boolean BreastFeeding
        {
            get
            {
                return _BreastFeeding;
            }
            set
            {
                Set(ref _BreastFeeding, value);
            }
        }

        public Boolean? EmpBreastfeedingIndicator
        {
            get
            {
                return _EmpBreastfeedingIndicator;
            }
            set
            {
                Set(ref _EmpBreastfeedingIndicator, value);
            }
        }

        public string Allergies
        {
            get
            {
                return _Allergies;
            }
            set
            {
                Set(ref _Allergies, value);
            }
        }

        public Boolean? EmpAllergiesAndIntolerancesIndicator
        {
            get
            {
                return _EmpAllergiesAndIntolerancesIndicator;
            }
            set
            {
                Set(ref _EmpAllergiesAndIntolerancesIndicator, value);
            }
        }

        public string Parameter1
        {
            get
            {
                return _Parameter1;
            }
            set
            {
                Set(ref _Parameter1, value);
            }
        }

        public Boolean? EmpParameterFreeTextPrintIndicator
        {
            get
            {
                return _EmpParameterFreeTextPrintIndicator;
            }
            set
            {
                Set(ref _EmpParameterFreeTextPrintIndicator, value);
            }
        }

        public string Parameter2
        {
            get
            {
                return _Parameter2;
            }
            set
            {
                Set(ref _Parameter2, value);
            }
        }

        public string Parameter3
        {
            get
            {
                return _Parameter3;
            }
            set
            {
                Set(ref _Parameter3, value);
            }
        }

        public DateTime? EmpDeliveryDate
        {
            get
            {
                return _EmpDeliveryDate;
            }
            set
            {
                Set(ref _EmpDeliveryDate, value);
            }
        }

        /// <summary>
        /// Sets each of the eight nullable Boolean indicators to true through its property, so a
        /// new patient starts with every indicator on. The nullable decimals, the nullable dates
        /// and the two plain Booleans keep their defaults. Code that builds a patient from stored
        /// data must assign false explicitly where needed, since leaving an indicator out keeps it
        /// true rather than null.
        /// </summary>
        public GalsavanMedPlanPatient()
        {
            // Gives Birthday a constructed value before any object initializer runs; an
            // initializer that sets Birthday overrides it.
            Birthday = new PartialDate();
            EmpWeightIndicator = true;
            EmpHeightIndicator = true;
            EmpCreatinineValuePressureIndicator = true;
            EmpAllergiesAndIntolerancesIndicator = true;
            EmpPregnancyIndicator = true;
            EmpBreastfeedingIndicator = true;
            EmpParameterFreeTextPrintIndicator = true;
            EmpPrintIndicatorGender = true;
        }

        /// <summary>
        /// Reassigns each of the ten string properties from WellformString of its current value,
        /// writing through the setters so Set sees each change. Birthday, Gender, the numbers, the
        /// dates and the Boolean flags are left untouched.
        /// </summary>
        public void Wellform()
        {
            // The null-conditional ?. means a null result from WellformString leaves InsuranceID
            // null instead of throwing. Otherwise ToUpper uses the current culture, so if
            // WellformString returned "ab12" the stored value becomes "AB12".
            InsuranceID = WellformString(InsuranceID)?.ToUpper();
            FirstName = WellformString(FirstName);
            LastName = WellformString(LastName);
            Title = WellformString(Title);
            PrefixWord = WellformString(PrefixWord);
            NameSuffix = WellformString(NameSuffix);
            Allergies = WellformString(Allergies);
            Parameter1 = WellformString(Parameter1);
            Parameter2 = WellformString(Parameter2);
            Parameter3 = WellformString(Parameter3);
        }
    }
}
