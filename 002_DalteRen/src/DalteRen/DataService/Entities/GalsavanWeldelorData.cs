/*
 * Links an integer product id to a GalsavanWeldelorCategory, both set through the inherited Set.
 * The constructor assigns GalsavanWeldelorCategory.None through the setter, so a new instance
 * reports None until a category is assigned.
 */
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public sealed class GalsavanWeldelorData : Entity
{
    private int _ProductId;
    private GalsavanWeldelorCategory _WeldelorCategory;

    public int ProductId
    {
        get => _ProductId;
        set => Set(ref _ProductId, value, "ProductId");
    }

    public GalsavanWeldelorCategory WeldelorCategory
    {
        get => _WeldelorCategory;
        set => Set(ref _WeldelorCategory, value, "WeldelorCategory");
    }

    public GalsavanWeldelorData()
    {
        WeldelorCategory = GalsavanWeldelorCategory.None;
    }
}
