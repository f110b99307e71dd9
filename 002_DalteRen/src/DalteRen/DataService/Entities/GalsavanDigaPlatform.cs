/*
 * Holds one platform entry as five plain strings: name, required hardware, required software, URL
 * and version. Every setter passes the new value and the property's name to the inherited Set.
 * Nothing is derived, parsed or validated here; the only extra member is the debugger label.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public sealed class GalsavanDigaPlatform : Entity
{
    private string _Name;
    private string _RequieredHardware;
    private string _RequieredSoftware;
    private string _Url;
    private string _Version;

    /// <summary>
    /// The debugger label shows Id and the quoted Name through the framework helper, using the "Id
    /// = {0}, Name = {1}" pattern.
    /// </summary>
    private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay<GalsavanDiga>("Id = {0}, Name = {1}", this.Id, this.Name.Quote());

    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    public string RequieredHardware
    {
        get => _RequieredHardware;
        set => Set(ref _RequieredHardware, value, "RequieredHardware");
    }

    public string RequieredSoftware
    {
        get => _RequieredSoftware;
        set => Set(ref _RequieredSoftware, value, "RequieredSoftware");
    }

    public string Url
    {
        get => _Url;
        set => Set(ref _Url, value, "Url");
    }

    public string Version
    {
        get => _Version;
        set => Set(ref _Version, value, "Version");
    }
}
