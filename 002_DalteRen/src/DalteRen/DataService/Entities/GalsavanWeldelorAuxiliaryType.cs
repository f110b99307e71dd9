/*
 * Holds an auxiliary type with a name, a parent code and its product list. From these it derives
 * three display strings: Code, FullName, and a product count in brackets.
 */
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorAuxiliaryType : Entity
{
    private string _Name;
    private string _ParentCode;
    private GalsavanHmvProductCollection _HmvProducts;

    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    public string ParentCode
    {
        get => _ParentCode;
        set => Set(ref _ParentCode, value, "ParentCode");
    }

    /// <summary>
    /// Joins ParentCode and Id with a dot. For example, ParentCode "12" and Id 4 give "12.4".
    /// </summary>
    public string Code => $"{ParentCode}.{Id}";

    public GalsavanHmvProductCollection HmvProducts
    {
        get => _HmvProducts;
        set => Set(ref _HmvProducts, value, "HmvProducts");
    }

    public GalsavanWeldelorAuxiliaryType()
    {
        // Starts with an empty collection, so a new instance shows an empty count display.
        HmvProducts = [];
    }

    /// <summary>
    /// The D2 format pads to at least two digits. For example, Id 4 and Name "Bandages" give "04
    /// Bandages", while 123 stays "123".
    /// </summary>
    public string FullName => $"{Id:D2} {Name}";

    public string ProductsCountDisplay
    {
        get
        {
            // Three products give "(3)". Zero products or a null list give an empty string.
            if (ProductsCount > 0)
            {
                return $"({ProductsCount})";
            }

            return string.Empty;
        }
    }

    private int ProductsCount
    {
        get
        {
            // This guard covers HmvProducts being set to null after construction, so the display
            // never dereferences null.
            if (HmvProducts is null)
            {
                return 0;
            }

            return HmvProducts.Count;
        }
    }
}
