/*
 * Holds one dosage block entry: a name, a Dosage and a DosageMode, each set through the inherited
 * Set. The constructor assigns a new Dosage, so a fresh instance has a non-null Dosage until a
 * caller replaces it.
 */
using DalteRen.Data;
using System.Diagnostics;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public sealed class GalsavanDosageBlockEntry : Entity
{
    private string _Name;
    private Dosage _Dosage;
    private DosageMode _Mode;

    public Dosage Dosage
    {
        get => _Dosage;
        set => Set(ref _Dosage, value, "Dosage");
    }

    public DosageMode Mode
    {
        get => _Mode;
        set => Set(ref _Mode, value, "Mode");
    }

    public string Name
    {
        get => _Name;
        set => Set(ref _Name, value, "Name");
    }

    public GalsavanDosageBlockEntry()
    {
        Dosage = new Dosage();
    }
}
