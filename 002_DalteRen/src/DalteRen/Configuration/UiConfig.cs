/*
 * Holds the application's persisted UI and session settings as one observable object that can be
 * written to JSON text and rebuilt from it. Each property keeps its value in a private backing
 * field and writes through the inherited Set, passing its own name. The parameterless constructor
 * puts in the defaults, and both other constructors call it first. The string constructor applies
 * stored JSON over those defaults and then converts an older interaction-severity number once,
 * recording this in a version field. The copy constructor rebuilds an instance from another one's
 * AsString text, and AsString produces the text that the string constructor reads back.
 */
using DalteRen.Care.Entities;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.UI.Data;
using ValbeRia.Json;

namespace DalteRen.Configuration
{
    /// <summary>
    /// Every setter below passes the backing field, the new value and a nameof-derived property
    /// name to the inherited Set. Renaming a property therefore changes the reported name along
    /// with it, with no string literal to keep in step.
    /// </summary>
    public sealed class UiConfig : ObservableObject
    {
        private int _MinimizeToTray;

        /// <summary>
        /// Kept as an int rather than a bool; the constructor does not assign it, so a new instance
        /// starts at 0.
        /// </summary>
        public int MinimizeToTray
        {
            get { return _MinimizeToTray;  }
            set { Set(ref _MinimizeToTray, value, nameof(MinimizeToTray));  }
        }
        
        private bool _TaskbarIconBalloonConfirmed;

        /// <summary>
        /// Not assigned in the constructor, so it starts as false until stored text or a caller
        /// sets it.
        /// </summary>
        public bool TaskbarIconBalloonConfirmed
        {
            get { return _TaskbarIconBalloonConfirmed;  }
            set { Set(ref _TaskbarIconBalloonConfirmed, value, nameof(TaskbarIconBalloonConfirmed));  }
        }

        private string[] _CollapsedProductSearchFilters;

        /// <summary>
        /// The constructor never creates this array, so it is null on a fresh instance; readers
        /// have to handle null as well as an empty array.
        /// </summary>
        public string[] CollapsedProductSearchFilters
        {
            get { return _CollapsedProductSearchFilters;  }
            set { Set(ref _CollapsedProductSearchFilters, value, nameof(CollapsedProductSearchFilters));  }
        }

        private string[] _CollapsedProductSearchCustomFilters;

        /// <summary>
        /// Null by default for the same reason as CollapsedProductSearchFilters.
        /// </summary>
        public string[] CollapsedProductSearchCustomFilters
        {
            get { return _CollapsedProductSearchCustomFilters;  }
            set { Set(ref _CollapsedProductSearchCustomFilters, value, nameof(CollapsedProductSearchCustomFilters));  }
        }

        private bool _ProductSearchInProductName;

        /// <summary>
        /// All three ProductSearchIn flags are switched on by the constructor, so a fresh config
        /// searches name, active components and company name together.
        /// </summary>
        public bool ProductSearchInProductName
        {
            get { return _ProductSearchInProductName;  }
            set { Set(ref _ProductSearchInProductName, value, nameof(ProductSearchInProductName));  }
        }

        private bool _ProductSearchInActiveComponents;

        public bool ProductSearchInActiveComponents
        {
            get { return _ProductSearchInActiveComponents;  }
            set { Set(ref _ProductSearchInActiveComponents, value, nameof(ProductSearchInActiveComponents));  }
        }

        private bool _ProductSearchInCompanyName;

        public bool ProductSearchInCompanyName
        {
            get { return _ProductSearchInCompanyName;  }
            set { Set(ref _ProductSearchInCompanyName, value, nameof(ProductSearchInCompanyName));  }
        }

        private bool _HmvSearchInHmvProductGroup;

        /// <summary>
        /// The seven HmvSearchIn flags all start as true in the constructor; stored text can switch
        /// individual ones off.
        /// </summary>
        public bool HmvSearchInHmvProductGroup
        {
            get { return _HmvSearchInHmvProductGroup;  }
            set { Set(ref _HmvSearchInHmvProductGroup, value, nameof(HmvSearchInHmvProductGroup));  }
        }

        private bool _HmvSearchInHmvPlace;

        public bool HmvSearchInHmvPlace
        {
            get { return _HmvSearchInHmvPlace;  }
            set { Set(ref _HmvSearchInHmvPlace, value, nameof(HmvSearchInHmvPlace));  }
        }

        private bool _HmvSearchInHmvSubGroup;

        public bool HmvSearchInHmvSubGroup
        {
            get { return _HmvSearchInHmvSubGroup;  }
            set { Set(ref _HmvSearchInHmvSubGroup, value, nameof(HmvSearchInHmvSubGroup));  }
        }

        private bool _HmvSearchInHmvType;

        public bool HmvSearchInHmvType
        {
            get { return _HmvSearchInHmvType;  }
            set { Set(ref _HmvSearchInHmvType, value, nameof(HmvSearchInHmvType));  }
        }

        private bool _HmvSearchInHmvCompanyName;

        public bool HmvSearchInHmvCompanyName
        {
            get { return _HmvSearchInHmvCompanyName;  }
            set { Set(ref _HmvSearchInHmvCompanyName, value, nameof(HmvSearchInHmvCompanyName));  }
        }

        private bool _HmvSearchInHmvProductDescription;

        public bool HmvSearchInHmvProductDescription
        {
            get { return _HmvSearchInHmvProductDescription;  }
            set { Set(ref _HmvSearchInHmvProductDescription, value, nameof(HmvSearchInHmvProductDescription));  }
        }

        private bool _HmvSearchInHmvKeyword;

        public bool HmvSearchInHmvKeyword
        {
            get { return _HmvSearchInHmvKeyword;  }
            set { Set(ref _HmvSearchInHmvKeyword, value, nameof(HmvSearchInHmvKeyword));  }
        }

        private string[] _CollapsedDigaSearchFilters;

        /// <summary>
        /// Like the product filter arrays, this stays null until it is assigned or loaded.
        /// </summary>
        public string[] CollapsedDigaSearchFilters
        {
            get { return _CollapsedDigaSearchFilters;  }
            set { Set(ref _CollapsedDigaSearchFilters, value, nameof(CollapsedDigaSearchFilters));  }
        }

        private bool _DigaSearchInDigaName;

        /// <summary>
        /// The four DigaSearchIn flags all default to true in the constructor.
        /// </summary>
        public bool DigaSearchInDigaName
        {
            get { return _DigaSearchInDigaName;  }
            set { Set(ref _DigaSearchInDigaName, value, nameof(DigaSearchInDigaName));  }
        }

        private bool _DigaSearchInDigaCategory;

        public bool DigaSearchInDigaCategory
        {
            get { return _DigaSearchInDigaCategory;  }
            set { Set(ref _DigaSearchInDigaCategory, value, nameof(DigaSearchInDigaCategory));  }
        }

        private bool _DigaSearchInDigaCompanyName;

        public bool DigaSearchInDigaCompanyName
        {
            get { return _DigaSearchInDigaCompanyName;  }
            set { Set(ref _DigaSearchInDigaCompanyName, value, nameof(DigaSearchInDigaCompanyName));  }
        }

        private bool _DigaSearchInDigaIcd;

        public bool DigaSearchInDigaIcd
        {
            get { return _DigaSearchInDigaIcd;  }
            set { Set(ref _DigaSearchInDigaIcd, value, nameof(DigaSearchInDigaIcd));  }
        }

        private bool _DigaDetailsIsProfileExpanded;

        /// <summary>
        /// Of the DigaDetails sections, the constructor opens Profile, Information, VigieA and
        /// Company and closes Properties, Platforms and Contraindications. A change to those
        /// defaults belongs in the constructor, not here.
        /// </summary>
        public bool DigaDetailsIsProfileExpanded
        {
            get { return _DigaDetailsIsProfileExpanded;  }
            set { Set(ref _DigaDetailsIsProfileExpanded, value, nameof(DigaDetailsIsProfileExpanded));  }
        }

        private bool _DigaDetailsIsPropertiesExpanded;

        public bool DigaDetailsIsPropertiesExpanded
        {
            get { return _DigaDetailsIsPropertiesExpanded;  }
            set { Set(ref _DigaDetailsIsPropertiesExpanded, value, nameof(DigaDetailsIsPropertiesExpanded));  }
        }

        private bool _DigaDetailsIsPlatformsExpanded;

        public bool DigaDetailsIsPlatformsExpanded
        {
            get { return _DigaDetailsIsPlatformsExpanded;  }
            set { Set(ref _DigaDetailsIsPlatformsExpanded, value, nameof(DigaDetailsIsPlatformsExpanded));  }
        }

        private bool _DigaDetailsIsContraindicationsExpanded;

        public bool DigaDetailsIsContraindicationsExpanded
        {
            get { return _DigaDetailsIsContraindicationsExpanded;  }
            set { Set(ref _DigaDetailsIsContraindicationsExpanded, value, nameof(DigaDetailsIsContraindicationsExpanded));  }
        }

        private bool _DigaDetailsIsInformationExpanded;

        public bool DigaDetailsIsInformationExpanded
        {
            get { return _DigaDetailsIsInformationExpanded;  }
            set { Set(ref _DigaDetailsIsInformationExpanded, value, nameof(DigaDetailsIsInformationExpanded));  }
        }

        private bool _DigaDetailsIsVigieAExpanded;

        public bool DigaDetailsIsVigieAExpanded
        {
            get { return _DigaDetailsIsVigieAExpanded;  }
            set { Set(ref _DigaDetailsIsVigieAExpanded, value, nameof(DigaDetailsIsVigieAExpanded));  }
        }

        private bool _DigaDetailsIsCompanyExpanded;

        public bool DigaDetailsIsCompanyExpanded
        {
            get { return _DigaDetailsIsCompanyExpanded;  }
            set { Set(ref _DigaDetailsIsCompanyExpanded, value, nameof(DigaDetailsIsCompanyExpanded));  }
        }

        private bool _ProductDetailsArvExpanded;

        /// <summary>
        /// The constructor sets this and the Amr, BenefitAssessments, Information and VigieA
        /// product sections to true.
        /// </summary>
        public bool ProductDetailsArvExpanded
        {
            get { return _ProductDetailsArvExpanded;  }
            set { Set(ref _ProductDetailsArvExpanded, value, nameof(ProductDetailsArvExpanded));  }
        }

        private bool _ProductDetailsAmrExpanded;

        public bool ProductDetailsAmrExpanded
        {
            get { return _ProductDetailsAmrExpanded;  }
            set { Set(ref _ProductDetailsAmrExpanded, value, nameof(ProductDetailsAmrExpanded));  }
        }

        private bool _ProductDetailsBenefitAssessmentsExpanded;

        public bool ProductDetailsBenefitAssessmentsExpanded
        {
            get { return _ProductDetailsBenefitAssessmentsExpanded;  }
            set { Set(ref _ProductDetailsBenefitAssessmentsExpanded, value, nameof(ProductDetailsBenefitAssessmentsExpanded));  }
        }

        private bool _ProductDetailsInformationExpanded;

        public bool ProductDetailsInformationExpanded
        {
            get { return _ProductDetailsInformationExpanded;  }
            set { Set(ref _ProductDetailsInformationExpanded, value, nameof(ProductDetailsInformationExpanded));  }
        }

        private bool _ProductDetailsVigieAExpanded;

        public bool ProductDetailsVigieAExpanded
        {
            get { return _ProductDetailsVigieAExpanded;  }
            set { Set(ref _ProductDetailsVigieAExpanded, value, nameof(ProductDetailsVigieAExpanded));  }
        }

        private bool _ProductDetailsCompanyExpanded;

        /// <summary>
        /// This is the only ProductDetails section the constructor leaves out, so it starts as
        /// false while DigaDetailsIsCompanyExpanded starts as true.
        /// </summary>
        public bool ProductDetailsCompanyExpanded
        {
            get { return _ProductDetailsCompanyExpanded;  }
            set { Set(ref _ProductDetailsCompanyExpanded, value, nameof(ProductDetailsCompanyExpanded));  }
        }

        private double? _ProductInformationGridSplitterPosition;
        
        /// <summary>
        /// Nullable so that "no stored position" can be told apart from a real position of 0; the
        /// constructor leaves it null.
        /// </summary>
        public double? ProductInformationGridSplitterPosition
        {
            get { return _ProductInformationGridSplitterPosition;  }
            set { Set(ref _ProductInformationGridSplitterPosition, value, nameof(ProductInformationGridSplitterPosition));  }
        }

        /// <summary>
        /// Not assigned in the constructor, so sample packages start hidden (false).
        /// </summary>
        private bool _SearchShowSamplePackages;
        
        /// <summary>
        /// Indicates whether packages for samples should be shown in search results.
        /// </summary>
        public bool SearchShowSamplePackages
        {
            get { return _SearchShowSamplePackages;  }
            set { Set(ref _SearchShowSamplePackages, value, nameof(SearchShowSamplePackages));  }
        }

        /// <summary>
        /// Also left at false by the constructor.
        /// </summary>
        private bool _SearchShowDiscount;

        /// <summary>
        /// Indicates whether packages with a reimbursable integration fee should be shown in search results.
        /// </summary>
        public bool SearchShowDiscount
        {
            get { return _SearchShowDiscount;  }
            set { Set(ref _SearchShowDiscount, value, nameof(SearchShowDiscount));  }
        }
        
        private GalsavanInteractionSeverity _InteractionMinimumSeverity;

        /// <summary>
        /// Indicates the minimum interaction severity to be shown (no interactions or all ismissed).
        /// </summary>
        public GalsavanInteractionSeverity InteractionMinimumSeverity
        {
            get { return _InteractionMinimumSeverity;  }
            set { Set(ref _InteractionMinimumSeverity, value, nameof(InteractionMinimumSeverity));  }
        }

        private int _InteractionMinimumSeverityVersion;

        /// <summary>
        /// Marks which numbering InteractionMinimumSeverity is stored in. 0 means it still has to
        /// be converted on load, and 1 means it has already been converted. The constructor does
        /// not set it, so every fresh instance begins at 0.
        /// </summary>
        public int InteractionMinimumSeverityVersion
        {
            get { return _InteractionMinimumSeverityVersion;  }
            set { Set(ref _InteractionMinimumSeverityVersion, value, nameof(InteractionMinimumSeverityVersion));  }
        }

        private bool _InteractionMedPlan;

        /// <summary>
        /// Specifies whether interactions with the medication plan are to be displayed.
        /// </summary>
        public bool InteractionMedPlan
        {
            get { return _InteractionMedPlan;  }
            set { Set(ref _InteractionMedPlan, value, nameof(InteractionMedPlan));  }
        }

        private bool _FreeTextPrescription;

        /// <summary>
        /// Not set by the constructor, so it defaults to false.
        /// </summary>
        public bool FreeTextPrescription
        {
            get { return _FreeTextPrescription; }
            set { Set(ref _FreeTextPrescription, value, nameof(FreeTextPrescription)); }
        }

        private bool _AddToMedPlan;

        /// <summary>
        /// Specifies whether drug prescriptions are included in the medication plan.
        /// </summary>
        public bool AddToMedPlan
        {
            get { return _AddToMedPlan; }
            set { Set(ref _AddToMedPlan, value, nameof(AddToMedPlan)); }
        }

        private bool _SkipLicenseHint;

        /// <summary>
        /// Specifies whether the location/license hint dialog on startup should be skipped.
        /// </summary>
        public bool SkipLicenseHint
        {
            get { return _SkipLicenseHint;  }
            set { Set(ref _SkipLicenseHint, value, nameof(SkipLicenseHint));  }
        }

        private bool _LicenseComplete;

        /// <summary>
        /// Indicates whether the location has completed the onboarding processs. 
        /// </summary>
        public bool LicenseComplete
        {
            get { return _LicenseComplete;  }
            set { Set(ref _LicenseComplete, value, nameof(LicenseComplete));  }
        }

        private bool _LicenseWasOrdered;

        /// <summary>
        /// Indicates whether the license was ordered.
        /// </summary>
        public bool LicenseWasOrdered
        {
            get { return _LicenseWasOrdered;  }
            set { Set(ref _LicenseWasOrdered, value, nameof(LicenseWasOrdered));  }
        }
        
        private bool _LicenseWaitingForActivation;

        /// <summary>
        /// Indicates whether the user license was downloaded but is awaiting activation.
        /// </summary>
        public bool LicenseWaitingForActivation
        {
            get { return _LicenseWaitingForActivation;  }
            set { Set(ref _LicenseWaitingForActivation, value, nameof(LicenseWaitingForActivation));  }
        }

        private bool _LicenseMissing;

        /// <summary>
        /// Indicates whether a user license is missing.
        /// </summary>
        public bool LicenseMissing
        {
            get { return _LicenseMissing;  }
            set { Set(ref _LicenseMissing, value, nameof(LicenseMissing));  }
        }

        private bool _LicenseMustBeRecalled;

        /// <summary>
        /// Indicates whether an expired user license must be recalled.
        /// </summary>
        public bool LicenseMustBeRecalled
        {
            get { return _LicenseMustBeRecalled;  }
            set { Set(ref _LicenseMustBeRecalled, value, nameof(LicenseMustBeRecalled));  }
        }

        private string _SelectedStamp;

        /// <summary>
        /// Null until assigned or loaded; the constructor gives it no default.
        /// </summary>
        public string SelectedStamp
        {
            get { return _SelectedStamp; }
            set { Set(ref _SelectedStamp, value, nameof(SelectedStamp)); }
        }

        private UserLicense _License;

        /// <summary>
        /// The location license.
        /// </summary>
        public UserLicense License
        {
            get { return _License; }
            set { Set(ref _License, value, nameof(License)); }
        }

        private string _ProxyUrl;

        /// <summary>
        /// The URL of the optional proxy server used for network communication.
        /// </summary>
        public string ProxyUrl
        {
            get { return _ProxyUrl; }
            set { Set(ref _ProxyUrl, value, nameof(ProxyUrl)); }
        }

        private string _ProxyUserName;

        /// <summary>
        /// The optional user name used for proxy server authentication.
        /// </summary>
        public string ProxyUserName
        {
            get { return _ProxyUserName; }
            set { Set(ref _ProxyUserName, value, nameof(ProxyUserName)); }
        }

        private string _ProxyPassword;

        /// <summary>
        /// The optional password used for proxy server authentication.
        /// </summary>
        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set { Set(ref _ProxyPassword, value, nameof(ProxyPassword)); }
        }

        private bool _TemplatesVisible;

        /// <summary>
        /// The visibility of favorite templates in the portal.
        /// </summary>
        public bool TemplatesVisible
        {
            get { return _TemplatesVisible; }
            set { Set(ref _TemplatesVisible, value, nameof(TemplatesVisible)); }
        }

        private GalsavanDosageModel _DosageTemplates;

        /// <summary>
        /// The configured dosage templates (favorite dosages).
        /// </summary>
        public GalsavanDosageModel DosageTemplates
        {
            get { return _DosageTemplates; }
            set { Set(ref _DosageTemplates, value, nameof(DosageTemplates)); }
        }

        private bool _IsRegistrationAddressEqualsLicenseAddress;

        /// <summary>
        /// Indicates whether the address when registering at HCP equals the license address.
        /// </summary>
        public bool IsRegistrationAddressEqualsLicenseAddress
        {
            get { return _IsRegistrationAddressEqualsLicenseAddress; }
            set { Set(ref _IsRegistrationAddressEqualsLicenseAddress, value, nameof(IsRegistrationAddressEqualsLicenseAddress)); }
        }

        private bool _IsDigaMode;

        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        public bool IsDigaMode
        {
            get { return _IsDigaMode; }
            set { Set(ref _IsDigaMode, value, nameof(IsDigaMode)); }
        }

        private bool _IsUserSessionMode;

        /// <summary>
        /// Not assigned in the constructor, so it starts as false.
        /// </summary>
        public bool IsUserSessionMode
        {
            get { return _IsUserSessionMode; }
            set { Set(ref _IsUserSessionMode, value, nameof(IsUserSessionMode)); }
        }

        private bool _UseElectronicPrescriptionStandAlone;

        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        public bool UseElectronicPrescriptionStandAlone
        {
            get { return _UseElectronicPrescriptionStandAlone; }
            set { Set(ref _UseElectronicPrescriptionStandAlone, value, nameof(UseElectronicPrescriptionStandAlone)); }
        }

        private CareFacility _Facility;

        /// <summary>
        /// Facility and CareLicense both stay null until a caller or stored text supplies them.
        /// </summary>
        public CareFacility Facility
        {
            get { return _Facility; }
            set { Set(ref _Facility, value, nameof(Facility)); }
        }

        private CareLicense _CareLicense;

        public CareLicense CareLicense
        {
            get { return _CareLicense; }
            set { Set(ref _CareLicense, value, nameof(CareLicense)); }
        }
        
        /// <summary>
        /// Establishes the defaults that the copy and string constructors build on, because both
        /// chain to this() before applying stored values. Any member not named here keeps the
        /// language default of false, 0 or null, including InteractionMinimumSeverityVersion.
        /// </summary>
        public UiConfig()
        {
            ProductSearchInProductName = true;
            ProductSearchInActiveComponents = true;
            ProductSearchInCompanyName = true;
            
            HmvSearchInHmvProductGroup = true;
            HmvSearchInHmvPlace = true;
            HmvSearchInHmvSubGroup = true;
            HmvSearchInHmvType = true;
            HmvSearchInHmvCompanyName = true;
            HmvSearchInHmvProductDescription = true;
            HmvSearchInHmvKeyword = true;

            DigaSearchInDigaName = true;
            DigaSearchInDigaCategory = true;
            DigaSearchInDigaCompanyName = true;
            DigaSearchInDigaIcd = true;

            DigaDetailsIsProfileExpanded = true;
            DigaDetailsIsPropertiesExpanded = false;
            DigaDetailsIsPlatformsExpanded = false;
            DigaDetailsIsContraindicationsExpanded = false;
            DigaDetailsIsInformationExpanded = true;
            DigaDetailsIsVigieAExpanded = true;
            DigaDetailsIsCompanyExpanded = true;

            ProductDetailsArvExpanded = true;
            ProductDetailsAmrExpanded = true;
            ProductDetailsBenefitAssessmentsExpanded = true;
            ProductDetailsInformationExpanded = true;
            ProductDetailsVigieAExpanded = true;
    
            // None is only the starting point. When the string constructor runs with version 0,
            // the switch there still maps this value through its raw integer.
            InteractionMinimumSeverity = GalsavanInteractionSeverity.None;
            InteractionMedPlan = true;
            AddToMedPlan = true;

            SkipLicenseHint = false;
            LicenseComplete = false;
            LicenseWasOrdered = false;
            IsDigaMode = true;
            UseElectronicPrescriptionStandAlone = true;
        }

        /// <summary>
        /// Renders config to JSON with AsString and reads that text back, so what reaches the new
        /// instance is what the JSON text carries. Unlike the string constructor, it does not run
        /// the severity conversion. A null config throws NullReferenceException at the
        /// config.AsString() call.
        /// </summary>
        public UiConfig(UiConfig config) : this()
        { // Deep-Copy
            // The freshly deserialized object is the source and this is the target of
            // ConvertObject. The defaults from this() are already in place when it runs.
            CSharp.ConvertObject(JSerialize.Deserialize<UiConfig>(config.AsString()), this);
        }

        /// <summary>
        /// Rebuilds settings from text in the form AsString produces. A null or empty string skips
        /// deserialization and keeps the constructor defaults, which still go through the severity
        /// check below.
        /// </summary>
        public UiConfig(string str) : this()
        {
            // Only calls the deserializer when there is text. Otherwise every value stays as set
            // by this().
            if (!str.IsNullOrEmpty())
            {
                CSharp.ConvertObject(JSerialize.Deserialize<UiConfig>(str), this);
            }
            // Version 0 means the stored severity predates the current numbering, or that no
            // version was stored at all. Raising the version to 1 at the end makes this block run
            // only once, provided the upgraded config is saved.
            if(InteractionMinimumSeverityVersion == 0)
            {
                // Works on the raw integer and maps each old number to a named member. For
                // example, a stored 3 becomes Minimal and the version becomes 1, so the next load
                // leaves Minimal alone. A number outside 1 to 6, such as 0, matches no case and is
                // kept unchanged.
                switch ((int)InteractionMinimumSeverity)
                {
                    case 1:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.Severe;
                        break;
                    case 2:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.Moderate;
                        break;
                    case 3:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.Minimal;
                        break;
                    case 4:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.Contradictory;
                        break;
                    case 5:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.Therapeutical;
                        break;
                    case 6:
                        InteractionMinimumSeverity = GalsavanInteractionSeverity.None;
                        break;
                }
                // Set after the switch whether or not a case matched, so an unrecognized number is
                // not looked at again on later loads of the saved text.
                InteractionMinimumSeverityVersion = 1;
            }
           
        }

        /// <summary>
        /// The compact form, identical to AsString(false). Its output is the input the string
        /// constructor and the copy constructor rely on.
        /// </summary>
        public string AsString()
        {
            return AsString(false);
        }

        /// <summary>
        /// Serializes the whole object through JSerialize, passing formatted straight to
        /// JSerialize.Serialize.
        /// </summary>
        public string AsString(bool formatted)
        {
            return JSerialize.Serialize(this, formatted);
        }
    }
}
