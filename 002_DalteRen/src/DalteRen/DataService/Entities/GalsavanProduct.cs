/*
 * Entity for a product: name, company, dispensing type, a set of boolean classification flags,
 * document ids, and collections of items, packages and ICD codes. Each setter goes through
 * Entity.Set with its property name. The constructor gives the three collections empty instances,
 * so Packages can be enumerated at once by IsPriceUvP and AssociateProductThin.
 * AssociateProductThin attaches a thinner product view and pairs each package with the thin
 * package that has the same Id.
 */
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProduct : Entity
    {
        private string _Name;
        private string _CompanyName;
        private GalsavanDispensingType _DispensingType;
        private bool _IsLifestyle;
        private bool _IsLifestyleLimited;
        private bool _IsNegative;
        private bool _IsTransfusionLaw;
        private bool _IsMedicineProduct;
        private bool _IsMedicineProductException;
        private bool _IsImport;
        private bool _IsThalidomide;
        private bool _IsPriscus;
        private bool _IsDiGA;
        private bool _IsOtc;
        private bool _IsOtx;
        private bool _IsVaccine;
        private bool _IsPharmaceutical;
        private bool _IsPrescriberIdNeeded; // Verordnerkennung bei Rezeptursubstanzen notwendig
        private string _TherapyHintFileName;
        private bool _HasDiscountAgreement;
        private int? _BasicInformationDocumentId;
        private int? _ExtendedInformationDocumentId;
        private int? _ExtendedInformationOriginalDocumentId;
        private GalsavanItemCollection _Items;
        private GalsavanProductPackageCollection _Packages;
        private GalsavanCatalogEntryCollection _IcdCodes;
        private GalsavanProductThin _AssociatedProductThin;
        private int? _TransfusionLaw;
        private bool _IsBandage;


        /// <summary>
        /// Hidden from the debugger's member list. The DebuggerDisplay attribute above uses it to
        /// show the id and the quoted name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanProduct>("Id = {0}, Name = {1}",
                                                                             Id,
                                                                             new QuotedString(Name));


        [CanBeNull]
        public string Name
        {
            get => _Name;
            set => Set(ref _Name, value, nameof(Name));
        }


        [CanBeNull]
        public string CompanyName
        {
            get => _CompanyName;
            set => Set(ref _CompanyName, value, nameof(CompanyName));
        }


        /// <summary>
        /// An enum-typed value, so it holds the enum's default value until it is set.
        /// </summary>
        public GalsavanDispensingType DispensingType
        {
            get => _DispensingType;
            set => Set(ref _DispensingType, value, nameof(DispensingType));
        }


        public bool IsLifestyle
        {
            get => _IsLifestyle;
            set => Set(ref _IsLifestyle, value, nameof(IsLifestyle));
        }


        public bool IsLifestyleLimited
        {
            get => _IsLifestyleLimited;
            set => Set(ref _IsLifestyleLimited, value, nameof(IsLifestyleLimited));
        }


        public bool IsNegative
        {
            get => _IsNegative;
            set => Set(ref _IsNegative, value, nameof(IsNegative));
        }


        public bool IsTransfusionLaw
        {
            get => _IsTransfusionLaw;
            set => Set(ref _IsTransfusionLaw, value, nameof(IsTransfusionLaw));
        }


        public bool IsMedicineProduct
        {
            get => _IsMedicineProduct;
            set => Set(ref _IsMedicineProduct, value, nameof(IsMedicineProduct));
        }


        public bool IsMedicineProductException
        {
            get => _IsMedicineProductException;
            set => Set(ref _IsMedicineProductException, value, nameof(IsMedicineProductException));
        }


        public bool IsImport
        {
            get => _IsImport;
            set => Set(ref _IsImport, value, nameof(IsImport));
        }


        public bool IsThalidomide
        {
            get => _IsThalidomide;
            set => Set(ref _IsThalidomide, value, nameof(IsThalidomide));
        }


        public bool IsPriscus
        {
            get => _IsPriscus;
            set => Set(ref _IsPriscus, value, nameof(IsPriscus));
        }


        public bool IsDiGA
        {
            get => _IsDiGA;
            set => Set(ref _IsDiGA, value, nameof(IsDiGA));
        }


        public bool IsOtc
        {
            get => _IsOtc;
            set => Set(ref _IsOtc, value, nameof(IsOtc));
        }


        public bool IsOtx
        {
            get => _IsOtx;
            set => Set(ref _IsOtx, value, nameof(IsOtx));
        }


        public bool IsVaccine
        {
            get => _IsVaccine;
            set => Set(ref _IsVaccine, value, nameof(IsVaccine));
        }


        public bool IsPharmaceutical
        {
            get => _IsPharmaceutical;
            set => Set(ref _IsPharmaceutical, value, nameof(IsPharmaceutical));
        }


        public bool IsPrescriberIdNeeded
        {
            get => _IsPrescriberIdNeeded;
            set => Set(ref _IsPrescriberIdNeeded, value, nameof(IsPrescriberIdNeeded));
        }


        [CanBeNull]
        public string TherapyHintFileName
        {
            get => _TherapyHintFileName;
            set => Set(ref _TherapyHintFileName, value, nameof(TherapyHintFileName));
        }


        public bool HasDiscountAgreement
        {
            get => _HasDiscountAgreement;
            set => Set(ref _HasDiscountAgreement, value, nameof(HasDiscountAgreement));
        }


        /// <summary>
        /// The three document ids are independent nullable ints. Nothing here checks them against
        /// any document collection.
        /// </summary>
        public int? BasicInformationDocumentId
        {
            get => _BasicInformationDocumentId;
            set => Set(ref _BasicInformationDocumentId, value, nameof(BasicInformationDocumentId));
        }


        public int? ExtendedInformationDocumentId
        {
            get => _ExtendedInformationDocumentId;
            set => Set(ref _ExtendedInformationDocumentId, value, nameof(ExtendedInformationDocumentId));
        }


        public int? ExtendedInformationOriginalDocumentId
        {
            get => _ExtendedInformationOriginalDocumentId;
            set => Set(ref _ExtendedInformationOriginalDocumentId, value, nameof(ExtendedInformationOriginalDocumentId));
        }


        /// <summary>
        /// These NotNull collections start non-null because of the constructor. The setter passes
        /// on whatever it is given.
        /// </summary>
        [NotNull]
        public GalsavanItemCollection Items
        {
            get => _Items;
            set => Set(ref _Items, value, nameof(Items));
        }


        [NotNull]
        public GalsavanProductPackageCollection Packages
        {
            get => _Packages;
            set => Set(ref _Packages, value, nameof(Packages));
        }


        [NotNull]
        public GalsavanCatalogEntryCollection IcdCodes
        {
            get => _IcdCodes;
            set => Set(ref _IcdCodes, value, nameof(IcdCodes));
        }


        [CanBeNull]
        public GalsavanProductThin AssociatedProductThin
        {
            get => _AssociatedProductThin;
            set => Set(ref _AssociatedProductThin, value, nameof(AssociatedProductThin));
        }


        public int? TransfusionLaw
        {
            get => _TransfusionLaw;
            set => Set(ref _TransfusionLaw, value, nameof(TransfusionLaw));
        }


        public bool IsBandage
        {
            get => _IsBandage;
            set => Set(ref _IsBandage, value, nameof(IsBandage));
        }


        /// <summary>
        /// Computed on every read and not stored through Set. It is true when any package has a
        /// recommended price but no pharmacy sale price. For example, packages (10, null) and (10,
        /// 12) give true, and no packages gives false.
        /// </summary>
        public bool IsPriceUvP => Packages.Any(x => x.PriceRecommended.HasValue && !x.PricePharmacySale.HasValue);


        /// <summary>
        /// Filling the collections here keeps Packages non-null before IsPriceUvP or
        /// AssociateProductThin run. These assignments go through Set like any later change.
        /// </summary>
        public GalsavanProduct()
        {
            Items    = new GalsavanItemCollection();
            Packages = new GalsavanProductPackageCollection();
            IcdCodes = new GalsavanCatalogEntryCollection();
        }


        /// <summary>
        /// Stores the thin view, then searches productThin.Packages linearly for each package's Id.
        /// A package with no match gets null, which overwrites any earlier link. Packages added
        /// after this call are not linked, so call it again after changing Packages.
        /// </summary>
        public void AssociateProductThin([NotNull] GalsavanProductThin productThin)
        {
            AssociatedProductThin = productThin;

            foreach (var package in Packages)
                package.AssociatedProductPackageThin = productThin.Packages.FirstOrDefault(itm => itm.Id == package.Id);
        }
    }
}
