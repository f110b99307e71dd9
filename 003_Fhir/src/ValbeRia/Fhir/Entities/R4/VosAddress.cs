/*
 * Holds one postal address as flat fields plus free-form lines, and reuses the FHIR Address type
 * and use enums for its kind. IsEmpty tells whether any scalar field has content. The constructor
 * starts Lines as an empty observable collection.
 */
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosAddress : ValbeRia.Fhir.Entities.R4.Base.VosEntity
  {
    #region  Address

    public Address.AddressType? Type { get; set; }
    public Address.AddressUse? Use { get; set; }
    public ObservableCollection<string> Lines { get; set; }
    public string Street { get; set; }
    public string HouseNumber { get; set; }
    public string AddressSuffix { get; set; }
    public string PoBox { get; set; }
    public string ZipCode { get; set; }
    public string City { get; set; }
    public string CountryCode { get; set; }

    #endregion

    #region IsEmpty

    [JsonIgnore]
    public override bool IsEmpty
    {
      get
      {
        // Uses IsNullOrWhiteSpace, so whitespace-only text counts as empty: a City of "  " with
        // everything else unset still gives true.
        return (Type == null
          && Use == null
          && Street.IsNullOrWhiteSpace()
          && HouseNumber.IsNullOrWhiteSpace()
          && AddressSuffix.IsNullOrWhiteSpace()
          && PoBox.IsNullOrWhiteSpace()
          && ZipCode.IsNullOrWhiteSpace()
          && City.IsNullOrWhiteSpace()
          && CountryCode.IsNullOrWhiteSpace());
      }
    }
    #endregion

    #region Construktor

    public VosAddress()
    {
      // Created up front so callers can add lines or subscribe to changes without a null check.
      this.Lines = new ObservableCollection<string>();
    }

    #endregion
  }
}
