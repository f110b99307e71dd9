/*
 * Models one package of a product in thin form: name and size data, sales status, several optional
 * prices, a set of flags, house list names, alternative discount agreements and Weldelor display
 * values. Every property stores into its own field through the base class Set helper, passing the
 * property's name. Optional numbers are nullable, so an absent price or size stays null instead of
 * 0, while the flags are plain bools that start false. The constructor gives each package an empty
 * AlternativeDiscountAgreements collection and a WeldelorCategory of None. HouseLists has no
 * default and stays null until assigned. GalsavanProductThin keeps these packages in its Packages
 * collection.
 */
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProductPackageThin : Entity
    {
        private string _Name;
        /// <summary>
        /// Nullable enum: null means no norm size, which is distinct from any
        /// GalsavanPackageNormSize member.
        /// </summary>
        private GalsavanPackageNormSize? _NormSize;
        /// <summary>
        /// SizeAmount and SizeUnit are stored separately; nothing here requires a unit when an
        /// amount is present.
        /// </summary>
        private decimal? _SizeAmount;
        private string _SizeUnit;
        /// <summary>
        /// Factor1 and Factor2 are two independent nullable ints; this class never multiplies or
        /// otherwise combines them.
        /// </summary>
        private int? _Factor1;
        private int? _Factor2;
        private GalsavanSalesStatus? _SalesStatus;
        /// <summary>
        /// All five price fields are nullable decimals, so null marks a missing price while 0 is a
        /// real amount; none is computed from another here.
        /// </summary>
        private decimal? _PriceFixed;
        private decimal? _PricePharmacySale;
        private decimal? _PricePatientPayment;
        private decimal? _PricePatientPaymentWithDiscount;        
        private decimal? _PricePatientPaymentAdd;        
        private string _PatientPaymentHint;
        /// <summary>
        /// These flags default to false, which also stands for not set, since they cannot be null.
        /// </summary>
        private bool _HasDiscountAgreement;
        private bool _HasArv;
        private bool _IsSamplePackage;
        private bool _CheaperPackageExists;
        private string[] _HouseLists;
        private GalsavanAlternativeDiscountAgreementCollection _AlternativeDiscountAgreements;
        /// <summary>
        /// Stored only: this class never derives it from HouseLists.
        /// </summary>
        private bool _ComputedIsHouseList;
        private GalsavanWeldelorCategory _WeldelorCategory;
        private bool _IsShowDiscountedInsteadPrice;
        /// <summary>
        /// Kept as a string rather than a decimal, so it can hold text that is not a number; it is
        /// separate from PricePatientPayment.
        /// </summary>
        private string _WeldelorPricePatientPayment;
        private string _WeldelorNotification;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanProductPackageThin>(
                    "Id = {0}, Name = {1}",
                    Id, Name.ToQuoted());
            }
        }


        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public GalsavanPackageNormSize? NormSize
        {
            get { return _NormSize; }
            set { Set(ref _NormSize, value, nameof(NormSize)); }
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

        public decimal? PricePatientPayment
        {
            get { return _PricePatientPayment; }
            set { Set(ref _PricePatientPayment, value, nameof(PricePatientPayment)); }
        }

        public decimal? PricePatientPaymentWithDiscount
        {
            get { return _PricePatientPaymentWithDiscount; }
            set { Set(ref _PricePatientPaymentWithDiscount, value, nameof(PricePatientPaymentWithDiscount)); }
        }

        public decimal? PricePatientPaymentAdd
        {
            get { return _PricePatientPaymentAdd; }
            set { Set(ref _PricePatientPaymentAdd, value, nameof(PricePatientPaymentAdd)); }
        }

        public string PatientPaymentHint
        {
            get { return _PatientPaymentHint; }
            set { Set(ref _PatientPaymentHint, value, nameof(PatientPaymentHint)); }
        }

        public bool HasDiscountAgreement
        {
            get { return _HasDiscountAgreement; }
            set { Set(ref _HasDiscountAgreement, value, nameof(HasDiscountAgreement)); }
        }

        public bool HasArv
        {
            get { return _HasArv; }
            set { Set(ref _HasArv, value, nameof(HasArv)); }
        }

        public bool IsSamplePackage
        {
            get { return _IsSamplePackage; }
            set { Set(ref _IsSamplePackage, value, nameof(IsSamplePackage)); }
        }

        public bool CheaperPackageExists
        {
            get { return _CheaperPackageExists; }
            set { Set(ref _CheaperPackageExists, value, nameof(CheaperPackageExists)); }
        }

        /// <summary>
        /// The setter only sees a whole new array; changing elements of the current array in place
        /// does not go through Set.
        /// </summary>
        public string[] HouseLists
        {
            get { return _HouseLists; }
            set { Set(ref _HouseLists, value, nameof(HouseLists)); }
        }

        public GalsavanAlternativeDiscountAgreementCollection AlternativeDiscountAgreements
        {
            get { return _AlternativeDiscountAgreements; }
            set { Set(ref _AlternativeDiscountAgreements, value, nameof(AlternativeDiscountAgreements)); }
        }

        public bool ComputedIsHouseList
        {
            get { return _ComputedIsHouseList; }
            set { Set(ref _ComputedIsHouseList, value, nameof(ComputedIsHouseList)); }
        }

        public GalsavanWeldelorCategory WeldelorCategory
        {
            get { return _WeldelorCategory; }
            set { Set(ref _WeldelorCategory, value, nameof(WeldelorCategory)); }
        }

        public bool IsShowDiscountedInsteadPrice
        {
            get { return _IsShowDiscountedInsteadPrice; }
            set { Set(ref _IsShowDiscountedInsteadPrice, value, nameof(IsShowDiscountedInsteadPrice)); }
        }

        public string WeldelorPricePatientPayment
        {
            get { return _WeldelorPricePatientPayment; }
            set { Set(ref _WeldelorPricePatientPayment, value, nameof(WeldelorPricePatientPayment)); }
        }

        public string WeldelorNotification
        {
            get { return _WeldelorNotification; }
            set { Set(ref _WeldelorNotification, value, nameof(WeldelorNotification)); }
        }


        public GalsavanProductPackageThin()
        {
            // Created here so the collection is never null right after construction.
            AlternativeDiscountAgreements = new GalsavanAlternativeDiscountAgreementCollection();
            // Sets None explicitly instead of relying on the enum's default value, and does so
            // through the setter so Set runs.
            WeldelorCategory = GalsavanWeldelorCategory.None;
        }
    }
}
