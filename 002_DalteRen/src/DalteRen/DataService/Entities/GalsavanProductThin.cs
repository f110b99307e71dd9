/*
 * Models a product in thin form: name and company, a dispensing type, a set of boolean
 * classification flags, a therapy hint file name, an optional TransfusionLaw number and two child
 * lists, items and packages. The constructor creates empty Items and Packages collections, so a
 * fresh product has both lists ready. In turn, each GalsavanItemThin starts with empty
 * CompositionElements, and each GalsavanProductPackageThin starts with empty
 * AlternativeDiscountAgreements. Setters pass the field, the value and the property name to the
 * base class Set helper. The collection types for packages, items and products are declared
 * alongside.
 */
using System.Collections.Generic;
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanProductThin : Entity
    {
        private string _Name;
        private string _CompanyName;
        /// <summary>
        /// DispensingType is a GalsavanDispensingType enum from DataService.Enums, so it always has
        /// a value and starts at the enum's default.
        /// </summary>
        private GalsavanDispensingType _DispensingType;
        /// <summary>
        /// The boolean flags below are independent stored values; none is computed from another or
        /// from the child lists.
        /// </summary>
        private bool _IsLifestyle;
        private bool _IsLifestyleLimited;
        private bool _IsNegative;
        private bool _IsTransfusionLaw;
        private bool _IsMedicineProductException;
        private bool _IsImport;
        /// <summary>
        /// HasAmr1, HasAmr3Constraint and HasAmr3Exclusion are plain flags; the product holds no
        /// GalsavanAmr entries to derive them from.
        /// </summary>
        private bool _HasAmr1;
        private bool _HasAmr3Constraint;
        private bool _HasAmr3Exclusion;
        private bool _HasNoOtcException;
        private string _TherapyHintFileName;
        private bool _IsSampleProduct;
        private GalsavanItemThinCollection _Items;
        private GalsavanProductPackageThinCollection _Packages;
        /// <summary>
        /// A nullable int kept apart from IsTransfusionLaw; this class does not set either one from
        /// the other.
        /// </summary>
        private int? _TransfusionLaw;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // The summary shows Id from the Entity base and the quoted Name.
                return CSharp.DebuggerDisplay<GalsavanProductThin>(
                    "Id = {0}, Name = {1}",
                    Id, Name.ToQuoted());
            }
        }


        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public string CompanyName
        {
            get { return _CompanyName; }
            set { Set(ref _CompanyName, value, nameof(CompanyName)); }
        }

        public GalsavanDispensingType DispensingType
        {
            get { return _DispensingType; }
            set { Set(ref _DispensingType, value, nameof(DispensingType)); }
        }
        
        public bool IsLifestyle
        {
            get { return _IsLifestyle; }
            set { Set(ref _IsLifestyle, value, nameof(IsLifestyle)); }
        }

        public bool IsLifestyleLimited
        {
            get { return _IsLifestyleLimited; }
            set { Set(ref _IsLifestyleLimited, value, nameof(IsLifestyleLimited)); }
        }

        public bool IsNegative
        {
            get { return _IsNegative; }
            set { Set(ref _IsNegative, value, nameof(IsNegative)); }
        }

        public bool IsTransfusionLaw
        {
            get { return _IsTransfusionLaw; }
            set { Set(ref _IsTransfusionLaw, value, nameof(IsTransfusionLaw)); }
        }

        public bool IsMedicineProductException
        {
            get { return _IsMedicineProductException; }
            set { Set(ref _IsMedicineProductException, value, nameof(IsMedicineProductException)); }
        }

        public bool IsImport
        {
            get { return _IsImport; }
            set { Set(ref _IsImport, value, nameof(IsImport)); }
        }

        public bool HasAmr1
        {
            get { return _HasAmr1; }
            set { Set(ref _HasAmr1, value, nameof(HasAmr1)); }
        }

        public bool HasAmr3Constraint
        {
            get { return _HasAmr3Constraint; }
            set { Set(ref _HasAmr3Constraint, value, nameof(HasAmr3Constraint)); }
        }

        public bool HasAmr3Exclusion
        {
            get { return _HasAmr3Exclusion; }
            set { Set(ref _HasAmr3Exclusion, value, nameof(HasAmr3Exclusion)); }
        }

        public bool HasNoOtcException
        {
            get { return _HasNoOtcException; }
            set { Set(ref _HasNoOtcException, value, nameof(HasNoOtcException)); }
        }

        public string TherapyHintFileName
        {
            get { return _TherapyHintFileName; }
            set { Set(ref _TherapyHintFileName, value, nameof(TherapyHintFileName)); }
        }

        public bool IsSampleProduct
        {
            get { return _IsSampleProduct; }
            set { Set(ref _IsSampleProduct, value, nameof(IsSampleProduct)); }
        }


        public GalsavanItemThinCollection Items
        {
            get { return _Items; }
            set { Set(ref _Items, value, nameof(Items)); }
        }

        /// <summary>
        /// Replacing Packages with a new collection goes through Set; adding to the existing
        /// collection does not call this setter.
        /// </summary>
        public GalsavanProductPackageThinCollection Packages
        {
            get { return _Packages; }
            set { Set(ref _Packages, value, nameof(Packages)); }
        }

        public int? TransfusionLaw
        {
            get { return _TransfusionLaw; }
            set { Set(ref _TransfusionLaw, value, nameof(TransfusionLaw)); }
        }


        public GalsavanProductThin()
        {
            // Both lists are created through their setters, so Set runs twice during construction.
            Items = new GalsavanItemThinCollection();
            Packages = new GalsavanProductPackageThinCollection();
        }
    }


    /// <summary>
    /// Forwards nothing, packages, or packages with totalCount to DataServiceEntityCollection.
    /// </summary>
    public sealed class GalsavanProductPackageThinCollection : DataServiceEntityCollection<GalsavanProductPackageThin>
    {
        public GalsavanProductPackageThinCollection()
        {
        }

        public GalsavanProductPackageThinCollection(IEnumerable<GalsavanProductPackageThin> packages)
            : base(packages)
        {
        }

        public GalsavanProductPackageThinCollection(IEnumerable<GalsavanProductPackageThin> packages, int totalCount)
            : base(packages, totalCount)
        {
        }
    }


    /// <summary>
    /// Holds GalsavanItemThin entries for GalsavanProductThin.Items; its constructors only forward
    /// to the base.
    /// </summary>
    public sealed class GalsavanItemThinCollection : DataServiceEntityCollection<GalsavanItemThin>
    {
        public GalsavanItemThinCollection()
        {
        }

        public GalsavanItemThinCollection(IEnumerable<GalsavanItemThin> items)
            : base(items)
        {
        }

        public GalsavanItemThinCollection(IEnumerable<GalsavanItemThin> items, int totalCount)
            : base(items, totalCount)
        {
        }
    }


    public sealed class GalsavanProductThinCollection : DataServiceEntityCollection<GalsavanProductThin>
    {
        public GalsavanProductThinCollection()
        {
        }

        public GalsavanProductThinCollection(IEnumerable<GalsavanProductThin> products)
            : base(products)
        {
        }

        /// <summary>
        /// totalCount passes to the base unchanged and is not checked against the products
        /// sequence.
        /// </summary>
        public GalsavanProductThinCollection(IEnumerable<GalsavanProductThin> products, int totalCount)
            : base(products, totalCount)
        {
        }
    }
}
