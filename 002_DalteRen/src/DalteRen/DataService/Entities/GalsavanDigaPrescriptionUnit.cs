/*
 * Holds one prescription unit keyed by a PZN string. Price and maximum price are kept both as text
 * and as nullable decimals, next to indication and contraindication arrays, age and gender group
 * arrays, and two catalog collections. Every setter passes the value and the property name to the
 * inherited Set. The only computed member, AdditionalCosts, reads just the two decimal prices.
 * InappropriateGenderGroups is marked JsonIgnore, so System.Text.Json neither writes it nor fills
 * it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json.Serialization;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public sealed class GalsavanDigaPrescriptionUnit : Entity
{
    private string _Pzn;
    private string _Name;
    /// <summary>
    /// This is the price as text. It is not parsed into PriceValue or checked against it, so the
    /// two are assigned independently.
    /// </summary>
    private string _Price;
    private decimal? _PriceValue;
    /// <summary>
    /// This is the maximum price as text, set independently of MaximumPriceValue, which is the
    /// value AdditionalCosts actually compares.
    /// </summary>
    private string _MaximumPrice;
    private decimal? _MaximumPriceValue;
    private string _DurationOfApplication;
    private GalsavanDigaIndication[] _Indications;
    private GalsavanDigaIndication[] _Contraindications;
    private string[] _AgeGroups;
    private string[] _GenderGroups;
    private string _ContraindicationExlusionCriteria;
    private string _ContractualMedicalServices;
    private GalsavanCatalogEntryCollection _IndicationsCatalog;
    private GalsavanCatalogEntryCollection _ContraindicationsCatalog;
    private IEnumerable<string> _InappropriateGenderGroups;

    /// <summary>
    /// The debugger label shows Id and the quoted PZN.
    /// </summary>
    private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay<GalsavanDiga>("Id = {0}, PZN = {1}", this.Id, this.Pzn.Quote());

    public string Pzn
    {
        get { return _Pzn; }
        set { Set(ref _Pzn, value, "Pzn"); }
    }

    public string Name
    {
        get { return _Name; }
        set { Set(ref _Name, value, "Name"); }
    }

    public string Price
    {
        get { return _Price; }
        set { Set(ref _Price, value, "Price"); }
    }

    public decimal? PriceValue
    {
        get { return _PriceValue; }
        set { Set(ref _PriceValue, value, "PriceValue"); }
    }

    public string MaximumPrice
    {
        get { return _MaximumPrice; }
        set { Set(ref _MaximumPrice, value, "MaximumPrice"); }
    }

    public decimal? MaximumPriceValue
    {
        get { return _MaximumPriceValue; }
        set { Set(ref _MaximumPriceValue, value, "MaximumPriceValue"); }
    }

    public string DurationOfApplication
    {
        get { return _DurationOfApplication; }
        set { Set(ref _DurationOfApplication, value, "DurationOfApplication"); }
    }

    public GalsavanDigaIndication[] Indications
    {
        get { return _Indications; }
        set { Set(ref _Indications, value, "Indications"); }
    }

    public GalsavanDigaIndication[] Contraindications
    {
        get { return _Contraindications; }
        set { Set(ref _Contraindications, value, "Contraindications"); }
    }

    public string[] AgeGroups
    {
        get { return _AgeGroups; }
        set { Set(ref _AgeGroups, value, "AgeGroups"); }
    }

    public string[] GenderGroups
    {
        get { return _GenderGroups; }
        set { Set(ref _GenderGroups, value, "GenderGroups"); }
    }

    public string ContraindicationExlusionCriteria
    {
        get { return _ContraindicationExlusionCriteria; }
        set { Set(ref _ContraindicationExlusionCriteria, value, "ContraindicationExlusionCriteria"); }
    }

    public string ContractualMedicalServices
    {
        get { return _ContractualMedicalServices; }
        set { Set(ref _ContractualMedicalServices, value, "ContractualMedicalServices"); }
    }

    public GalsavanCatalogEntryCollection IndicationsCatalog
    {
        get { return _IndicationsCatalog; }
        set { Set(ref _IndicationsCatalog, value, "IndicationsCatalog"); }
    }

    public GalsavanCatalogEntryCollection ContraindicationsCatalog
    {
        get { return _ContraindicationsCatalog; }
        set { Set(ref _ContraindicationsCatalog, value, "ContraindicationsCatalog"); }
    }

    [JsonIgnore]
    public IEnumerable<string> InappropriateGenderGroups
    {
        get { return _InappropriateGenderGroups; }
        set { Set(ref _InappropriateGenderGroups, value, "InappropriateGenderGroups"); }
    }

    /// <summary>
    /// Returns the amount by which the maximum price exceeds the price, followed by a euro sign.
    /// </summary>
    public string AdditionalCosts
    {
        get
        {
            // This is a lifted comparison on nullable decimals. It is false when either value is
            // null or when the maximum is not above the price, and all those cases fall through to
            // the zero text.
            if (MaximumPriceValue > PriceValue)
            {
                // Interpolation formats the decimal with the current culture and keeps its scale.
                // For example, MaximumPriceValue 250.00 and PriceValue 200.00 give 50.00, shown as
                // "50.00 €" or "50,00 €" depending on the culture.
                return $"{MaximumPriceValue - PriceValue} €";
            }

            // This is a fixed literal with a comma separator, returned whatever the current
            // culture is.
            return "0,00 €";
        }
    }
}
