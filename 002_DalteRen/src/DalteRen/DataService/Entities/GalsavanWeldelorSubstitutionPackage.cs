/*
 * Holds one substitution package. It has a name, a PZN, a company, a package size, ATC name and
 * code, an active ingredient, efficacy and notification texts, three price strings, an optional
 * sort value, a category and six boolean flags. Each flag (IsNegative, IsExceptDistribution,
 * IsOtc, IsBtm, IsLifestyle, IsPriscus) has a read-only Output twin that turns it into display
 * text. Setters route through the inherited Set with the property name, and the prices stay
 * strings that are never parsed.
 */
using DalteRen.DataService.Enums;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorSubstitutionPackage : Entity
{
    private string _Name;
    private string _Pzn;
    private bool _IsNegative;
    private GalsavanWeldelorCategory _WeldelorCategorName;
    private string _CompanyName;
    private bool _IsExceptDistribution;
    private string _PackageSize;
    private bool _IsOtc;
    /// <summary>
    /// Nullable, so a package without a sort value holds null rather than 0.
    /// </summary>
    private int? _Sorting;
    private string _Price;
    private string _Efficacy;
    private string _Notifications;
    private string _PriceFixed;
    private bool _IsBtm;
    private bool _IsLifestyle;
    private string _PricePatientPayment;
    private string _AtcName;
    private string _AtcCode;
    private string _ActiveIngredientName;
    private bool _IsPriscus;

    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    public string Pzn
    {
        get => _Pzn;
        set => Set(ref _Pzn, value, "Pzn");
    }

    public bool IsNegative
    {
        get => _IsNegative;
        set => Set(ref _IsNegative, value, "IsNegative");
    }

    /// <summary>
    /// Display text for IsNegative: true gives "Ja" and false gives "-". The other five Output
    /// properties follow the same two-value pattern.
    /// </summary>
    public string IsNegativeOutput
    {
        get
        {
            if (IsNegative)
            {
                return "Ja";
            }

            return "-";
        }
    }

    /// <summary>
    /// The public name Category is backed by _WeldelorCategorName, and the name handed to Set is
    /// "Category", matching the property rather than the field.
    /// </summary>
    public GalsavanWeldelorCategory Category
    {
        get => _WeldelorCategorName;
        set => Set(ref _WeldelorCategorName, value, "Category");
    }

    public string CompanyName
    {
        get => _CompanyName;
        set => Set(ref _CompanyName, value, "CompanyName");
    }

    public bool IsExceptDistribution
    {
        get => _IsExceptDistribution;
        set => Set(ref _IsExceptDistribution, value, "IsExceptDistribution");
    }

    public string IsExceptDistributionOutput
    {
        get
        {
            if (IsExceptDistribution)
            {
                return "Ja";
            }

            return "-";
        }
    }

    public string PackageSize
    {
        get => _PackageSize;
        set => Set(ref _PackageSize, value, "PackageSize");
    }

    public bool IsOtc
    {
        get => _IsOtc;
        set => Set(ref _IsOtc, value, "IsOtc");
    }

    public string IsOtcOutput
    {
        get
        {
            if (IsOtc)
            {
                return "Ja";
            }

            return "-";
        }
    }

    public int? Sorting
    {
        get => _Sorting;
        set => Set(ref _Sorting, value, "Sorting");
    }

    /// <summary>
    /// Price, PriceFixed and PricePatientPayment are plain strings. This class applies no
    /// arithmetic, parsing or formatting to them.
    /// </summary>
    public string Price
    {
        get => _Price;
        set => Set(ref _Price, value, "Price");
    }

    public string Efficacy
    {
        get => _Efficacy;
        set => Set(ref _Efficacy, value, "Efficacy");
    }

    public string Notifications
    {
        get => _Notifications;
        set => Set(ref _Notifications, value, "Notifications");
    }

    public string PriceFixed
    {
        get => _PriceFixed;
        set => Set(ref _PriceFixed, value, "PriceFixed");
    }

    public bool IsBtm
    {
        get => _IsBtm;
        set => Set(ref _IsBtm, value, "IsBtm");
    }

    public string IsBtmOutput
    {
        get
        {
            if (IsBtm)
            {
                return "Ja";
            }

            return "-";
        }
    }

    public bool IsLifestyle
    {
        get => _IsLifestyle;
        set => Set(ref _IsLifestyle, value, "IsLifestyle");
    }

    public string IsLifestyleOutput
    {
        get
        {
            if (IsLifestyle)
            {
                return "Ja";
            }

            return "-";
        }
    }

    public string PricePatientPayment
    {
        get => _PricePatientPayment;
        set => Set(ref _PricePatientPayment, value, "PricePatientPayment");
    }

    public string AtcName
    {
        get => _AtcName;
        set => Set(ref _AtcName, value, "AtcName");
    }

    public string AtcCode
    {
        get => _AtcCode;
        set => Set(ref _AtcCode, value, "AtcCode");
    }

    public string ActiveIngredientName
    {
        get => _ActiveIngredientName;
        set => Set(ref _ActiveIngredientName, value, "ActiveIngredientName");
    }

    public bool IsPriscus
    {
        get => _IsPriscus;
        set => Set(ref _IsPriscus, value, "IsPriscus");
    }

    /// <summary>
    /// The display twin of IsPriscus is named IsPriscusleOutput, so bindings and lookups must use
    /// that exact spelling.
    /// </summary>
    public string IsPriscusleOutput
    {
        get
        {
            if (IsPriscus)
            {
                return "Ja";
            }

            return "-";
        }
    }
}
