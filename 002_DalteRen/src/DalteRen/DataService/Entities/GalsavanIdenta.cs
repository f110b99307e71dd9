/*
 * Holds identification data for one item. It has optional measurements (diameter, height, length,
 * width, weight) as nullable decimals, two imprint texts, an item form code, an image name and an
 * optional integer flag. Each setter passes the value and its property name to the inherited Set.
 * No value is derived, converted or checked against another, so every field stays exactly as
 * assigned.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanIdenta : Entity
{
    private int? _CustomFlag;
    private decimal? _Diameter;
    private decimal? _Height;
    private string _ImageName;
    private string _Imprinting1;
    private string _Imprinting2;
    private string _ItemFormCode;
    private decimal? _Length;
    private decimal? _Weight;
    private decimal? _Width;

    /// <summary>
    /// Builds a label from the quoted ImageName. The DebuggerBrowsable attribute hides this
    /// property from the debugger's member list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay<GalsavanIdenta>("ImageName = {0}", this.ImageName.Quote());

    public int? CustomFlag
    {
        get => _CustomFlag;
        set => Set(ref _CustomFlag, value, "CustomFlag");
    }

    public decimal? Diameter
    {
        get => _Diameter;
        set => Set(ref _Diameter, value, "Diameter");
    }

    public decimal? Height
    {
        get => _Height;
        set => Set(ref _Height, value, "Height");
    }

    public string ImageName
    {
        get => _ImageName;
        set => Set(ref _ImageName, value, "ImageName");
    }

    public string Imprinting1
    {
        get => _Imprinting1;
        set => Set(ref _Imprinting1, value, "Imprinting1");
    }

    public string Imprinting2
    {
        get => _Imprinting2;
        set => Set(ref _Imprinting2, value, "Imprinting2");
    }

    public string ItemFormCode
    {
        get => _ItemFormCode;
        set => Set(ref _ItemFormCode, value, "ItemFormCode");
    }

    public decimal? Length
    {
        get => _Length;
        set => Set(ref _Length, value, "Length");
    }

    public decimal? Weight
    {
        get => _Weight;
        set => Set(ref _Weight, value, "Weight");
    }

    public decimal? Width
    {
        get => _Width;
        set => Set(ref _Width, value, "Width");
    }
}
