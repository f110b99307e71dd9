/*
 * Pairs a GalsavanRmStatusCode with an int array of alternative packages. Both properties are set
 * through the inherited Set under their own names, and nothing else is computed.
 */
using DalteRen.DataService.Enums;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanRmPackageAlternatives : Entity
{
    private GalsavanRmStatusCode _StatusCode;
    private int[] _AlternativePackages;

    public GalsavanRmStatusCode StatusCode
    {
        get => _StatusCode;
        set => Set(ref _StatusCode, value, "StatusCode");
    }

    public int[] AlternativePackages
    {
        get => _AlternativePackages;
        set => Set(ref _AlternativePackages, value, "AlternativePackages");
    }
}
