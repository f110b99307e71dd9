/*
 * Lists four organization identifier kinds, each carrying a Description attribute label.
 */
using System.ComponentModel;

namespace DalteRen.Ti.Enums;

public enum TiOrganizationIdentifierType
{
    [Description("IKNR")]
    Iknr,
    [Description("BSNR")]
    Bsnr,
    [Description("KZVA")]
    Kzva,
    [Description("KSN")]
    Ksn,
}
