using System.ComponentModel;

namespace DalteRen.Ti.Enums;

public enum TiOrganizationType
{
    [Description("IKNR")]
    Iknr,
    [Description("BSNR")]
    Bsnr,
    [Description("KZVA")]
    Kzva,
}
