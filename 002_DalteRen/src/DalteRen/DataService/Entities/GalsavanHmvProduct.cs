/*
 * Holds one product entry: names, a classification code, an optional numeric product code,
 * questionnaire, description, article, period, condition and justification texts, an amount, and
 * four integer ids (ProductGroupId, PlaceId, SubGroupId, TypeId). Setters route through the
 * inherited Set with the property name. Two read-only strings are derived: Code joins the
 * classification and product codes, and FullName joins Name and Articles. A new instance starts
 * with Period "Kein" and Amount 1.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public sealed class GalsavanHmvProduct : Entity
{
    private string _Name;
    private string _CompanyName;
    private int? _HmvProductCode;
    private string _HmvClassificationCode;
    private string _QuestionnaireCode;
    private bool _AuxiliaryFlag;
    private string _Description;
    private string _Articles;
    private string _Period;
    private decimal _Amount;
    private string _Condition;
    private string _Justification;
    private string _HmvClassificationName;
    private int _ProductGroupId;
    private int _PlaceId;
    private int _SubGroupId;
    private int _TypeId;

    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    public string CompanyName
    {
        get => _CompanyName;
        set => Set(ref _CompanyName, value, "CompanyName");
    }

    public int? HmvProductCode
    {
        get => _HmvProductCode;
        set => Set(ref _HmvProductCode, value, "HmvProductCode");
    }

    public string HmvClassificationCode
    {
        get => _HmvClassificationCode;
        set => Set(ref _HmvClassificationCode, value, "HmvClassificationCode");
    }

    public string Code
    {
        get
        {
            // Without a product code, the classification code stands alone. If the classification
            // code is null too, the result is an empty string rather than null.
            if (this.HmvProductCode == null) return this.HmvClassificationCode ?? "";
            return $"{this.HmvClassificationCode}.{this.HmvProductCode}";
        }
    }

    /// <summary>
    /// The two values are joined with a semicolon, and concatenation treats null as empty. For
    /// example, Name "Bandage" with null Articles gives "Bandage;".
    /// </summary>
    public string FullName => Name + ";" + Articles;

    public string QuestionnaireCode
    {
        get => _QuestionnaireCode;
        set => Set(ref _QuestionnaireCode, value, "QuestionnaireCode");
    }

    public bool AuxiliaryFlag
    {
        get => _AuxiliaryFlag;
        set => Set(ref _AuxiliaryFlag, value, "AuxiliaryFlag");
    }

    public string Description
    {
        get => _Description;
        set => Set(ref _Description, value, "Description");
    }

    public string Articles
    {
        get => _Articles;
        set => Set(ref _Articles, value, "Articles");
    }

    public string Period
    {
        get => _Period;
        set => Set(ref _Period, value, "Period");
    }

    public decimal Amount
    {
        get => _Amount;
        set => Set(ref _Amount, value, "Amount");
    }

    public string Condition
    {
        get => _Condition;
        set => Set(ref _Condition, value, "Condition");
    }

    public string Justification
    {
        get => _Justification;
        set => Set(ref _Justification, value, "Justification");
    }

    public string HmvClassificationName
    {
        get => _HmvClassificationName;
        set => Set(ref _HmvClassificationName, value, "HmvClassificationName");
    }

    public int ProductGroupId
    {
        get => _ProductGroupId;
        set => Set(ref _ProductGroupId, value, "ProductGroupId");
    }

    public int PlaceId
    {
        get => _PlaceId;
        set => Set(ref _PlaceId, value, "PlaceId");
    }

    public int SubGroupId
    {
        get => _SubGroupId;
        set => Set(ref _SubGroupId, value, "SubGroupId");
    }

    public int TypeId
    {
        get => _TypeId;
        set => Set(ref _TypeId, value, "TypeId");
    }

    public GalsavanHmvProduct()
    {
        // The defaults go through the setters, so they pass through Set like any later change. A
        // caller that never assigns Period or Amount keeps these values.
        this.Period = "Kein";
        this.Amount = 1m;
    }
}
