/*
 * Describes one product package: its identifying number, names, form, maker, size and norm size,
 * price fields, flags about discounts, samples and wound treatment, and three owned collections of
 * items, prices and benefit assessments. Scalar and collection properties hold their values in
 * backing fields and store them through the base Entity's Set helper, passing the property name.
 * PriceDifference is the one value that is derived, from the pharmacy sale and fixed prices,
 * rather than stored. The constructor creates the three collections and sets the package type,
 * leaving the associated thin package null.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using Enums;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProductPackage :
        Entity
    {
        #region backfields
        private string _Pzn;
        private string _Name;
        private string _NameRecipe;
        private string _PharmFormIfa;
        private string _CompanyName;
        /// <summary>
        /// Nullable, so a package without a norm size holds null rather than one of the enum's
        /// values.
        /// </summary>
        private GalsavanPackageNormSize? _NormSize;
        /// <summary>
        /// Nullable, like the size fields below, so an unknown count stays distinct from zero.
        /// </summary>
        private int? _PackageItemCount;
        private decimal? _SizeAmount;
        private string _SizeUnit;
        private int? _Factor1;
        private int? _Factor2;
        private GalsavanSalesStatus? _SalesStatus;
        /// <summary>
        /// The price fields are all nullable decimals, so a missing price is null rather than 0,
        /// and PriceDifference relies on that to yield null.
        /// </summary>
        private decimal? _PriceFixed;
        private decimal? _PricePharmacySale;
        private decimal? _PriceRecommended;
        private decimal? _PricePatientPayment;
        private string _PatientPaymentHint;
        /// <summary>
        /// Both comparison group numbers are nullable, so a package may carry neither, one or both.
        /// </summary>
        private int? _PriceComparisonGroup1;
        private int? _PriceComparisonGroup2;
        /// <summary>
        /// The discount, sample and wound-treatment flags are plain bools, so an unset flag reads
        /// as false.
        /// </summary>
        private bool _HasDiscountAgreement;
        private bool _HasDiscountAlternative;
        private bool _IsSamplePackage;
        private string _RegistrationNumber;
        private GalsavanItemCollection _Items;
        private GalsavanPriceCollection _Prices;
        private GalsavanBenefitAssessmentCollection _BenefitAssessments;
        /// <summary>
        /// Refers to another package in thin form. Unlike the collections, it is not created in the
        /// constructor and stays null until assigned.
        /// </summary>
        private GalsavanProductPackageThin _AssociatedProductPackageThin;
        /// <summary>
        /// Not nullable, so it always holds a value, and the constructor sets None explicitly.
        /// </summary>
        private GalsavanRmPackageType _RmPackageType;
        private bool _HasOtherProductForWoundTreatmentInfo;
        private bool _IsOtherProductForWoundTreatment;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay<GalsavanProductPackage>("Id = {0}, Name = {1}", Id, new QuotedString(Name)); }
        }

        public string Pzn
        {
            get { return _Pzn; }
            set { Set(ref _Pzn, value, nameof(Pzn)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public string NameRecipe
        {
            get { return _NameRecipe; }
            set { Set(ref _NameRecipe, value, nameof(NameRecipe)); }
        }

        public string PharmFormIfa
        {
            get { return _PharmFormIfa; }
            set { Set(ref _PharmFormIfa, value, nameof(PharmFormIfa)); }
        }


        public string CompanyName
        {
            get { return _CompanyName; }
            set { Set(ref _CompanyName, value, nameof(CompanyName)); }
        }

        public GalsavanPackageNormSize? NormSize
        {
            get { return _NormSize; }
            set { Set(ref _NormSize, value, nameof(NormSize)); }
        }

        public int? PackageItemCount
        {
            get { return _PackageItemCount; }
            set { Set(ref _PackageItemCount, value, nameof(PackageItemCount)); }
        }

        public decimal? SizeAmount
        {
            get { return _SizeAmount; }
            set { Set(ref _SizeAmount, value, nameof(SizeAmount)); }
        }

        public string SizeUnit
        {
            get { return _SizeUnit; }
            set { Set(ref _SizeUnit, value, nameof(SizeUnit)); }
        }

        public int? Factor1
        {
            get { return _Factor1; }
            set { Set(ref _Factor1, value, nameof(Factor1)); }
        }

        public int? Factor2
        {
            get { return _Factor2; }
            set { Set(ref _Factor2, value, nameof(Factor2)); }
        }

        public GalsavanSalesStatus? SalesStatus
        {
            get { return _SalesStatus; }
            set { Set(ref _SalesStatus, value, nameof(SalesStatus)); }
        }

        public decimal? PriceFixed
        {
            get { return _PriceFixed; }
            set { Set(ref _PriceFixed, value, nameof(PriceFixed)); }
        }

        public decimal? PricePharmacySale
        {
            get { return _PricePharmacySale; }
            set { Set(ref _PricePharmacySale, value, nameof(PricePharmacySale)); }
        }

        /// <summary>
        /// Has no setter and no backing field; each read computes the value from the two price
        /// fields with lifted decimal subtraction, so it is null when either price is null. For
        /// example, a pharmacy sale price of 12.50 and a fixed price of 10.00 give 2.50, a fixed
        /// price of 14.00 gives -1.50, and a missing fixed price gives null.
        /// </summary>
        public decimal? PriceDifference
        {
            get { return _PricePharmacySale - _PriceFixed; }
        }

        public decimal? PriceRecommended
        {
            get { return _PriceRecommended; }
            set { Set(ref _PriceRecommended, value, nameof(PriceRecommended)); }
        }

        public decimal? PricePatientPayment
        {
            get { return _PricePatientPayment; }
            set { Set(ref _PricePatientPayment, value, nameof(PricePatientPayment)); }
        }

        public string PatientPaymentHint
        {
            get { return _PatientPaymentHint; }
            set { Set(ref _PatientPaymentHint, value, nameof(PatientPaymentHint)); }
        }

        public int? PriceComparisonGroup1
        {
            get { return _PriceComparisonGroup1; }
            set { Set(ref _PriceComparisonGroup1, value, nameof(PriceComparisonGroup1)); }
        }

        public int? PriceComparisonGroup2
        {
            get { return _PriceComparisonGroup2; }
            set { Set(ref _PriceComparisonGroup2, value, nameof(PriceComparisonGroup2)); }
        }

        public bool HasDiscountAgreement
        {
            get { return _HasDiscountAgreement; }
            set { Set(ref _HasDiscountAgreement, value, nameof(HasDiscountAgreement)); }
        }

        public bool HasDiscountAlternative
        {
            get { return _HasDiscountAlternative; }
            set { Set(ref _HasDiscountAlternative, value, nameof(HasDiscountAlternative)); }
        }

        public bool IsSamplePackage
        {
            get { return _IsSamplePackage; }
            set { Set(ref _IsSamplePackage, value, nameof(IsSamplePackage)); }
        }

        public string RegistrationNumber
        {
            get { return _RegistrationNumber; }
            set { Set(ref _RegistrationNumber, value, nameof(RegistrationNumber)); }
        }

        /// <summary>
        /// Holds full item entities, each with its own composition elements and catalog codes, so
        /// one package reaches the whole tree below it.
        /// </summary>
        public GalsavanItemCollection Items
        {
            get { return _Items; }
            set { Set(ref _Items, value, nameof(Items)); }
        }

        /// <summary>
        /// Prices and BenefitAssessments are separate from the single price fields above, and
        /// nothing here keeps the two in step.
        /// </summary>
        public GalsavanPriceCollection Prices
        {
            get { return _Prices; }
            set { Set(ref _Prices, value, nameof(Prices)); }
        }

        public GalsavanBenefitAssessmentCollection BenefitAssessments
        {
            get { return _BenefitAssessments; }
            set { Set(ref _BenefitAssessments, value, nameof(BenefitAssessments)); }
        }

        public GalsavanProductPackageThin AssociatedProductPackageThin
        {
            get { return _AssociatedProductPackageThin; }
            set { Set(ref _AssociatedProductPackageThin, value, nameof(AssociatedProductPackageThin)); }
        }

        public GalsavanRmPackageType RmPackageType
        {
            get { return _RmPackageType; }
            set { Set(ref _RmPackageType, value, nameof(RmPackageType)); }
        }

        /// <summary>
        /// Gets or sets whether this Package has information about other products for wound treatment.
        /// </summary>
        public bool HasOtherProductForWoundTreatmentInfo
        {
            get { return _HasOtherProductForWoundTreatmentInfo; }
            set { Set(ref _HasOtherProductForWoundTreatmentInfo, value, nameof(HasOtherProductForWoundTreatmentInfo)); }
        }

        /// <summary>
        /// Gets or sets whether this is a other product for wound treatment.
        /// </summary>
        public bool IsOtherProductForWoundTreatment
        {
            get { return _IsOtherProductForWoundTreatment; }
            set { Set(ref _IsOtherProductForWoundTreatment, value, nameof(IsOtherProductForWoundTreatment)); }
        }
        #endregion

        #region constructor
        public GalsavanProductPackage()
        {
            // The three collections start empty so callers can add to them and read their counts
            // without null checks.
            Items = new GalsavanItemCollection();
            Prices = new GalsavanPriceCollection();
            BenefitAssessments = new GalsavanBenefitAssessmentCollection();
            // Gives the package type a named starting value of None.
            RmPackageType = GalsavanRmPackageType.None;
        }
        #endregion
    }
}
