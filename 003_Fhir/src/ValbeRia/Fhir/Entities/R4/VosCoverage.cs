/*
 * Holds a bundle's coverage data, together with static extension and system URLs used for its
 * fields. The constructor sets Wop to "00" and every enum to None. These are exactly the values
 * IsEmpty treats as unset, so a new instance reports empty until a field is filled.
 */
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosCoverage : VosEntity
  {
    public static string ExtensionUrlCopaymentState => "http://fhir.de/StructureDefinition/gkv/zuzahlungsstatus";
    public static string ExtensionUrlCopaymentStateValue => "status";

    public static string ExtensionUrlWop => "http://fhir.de/StructureDefinition/gkv/wop";

    public static string ExtensionUrlInsuranceType => "http://fhir.de/StructureDefinition/gkv/versichertenart";

    public static string ExtensionUrlBpg => "http://fhir.de/StructureDefinition/gkv/besondere-personengruppe";

    public static string ExtensionUrlDmp => "http://fhir.de/StructureDefinition/gkv/dmp-kennzeichen";

    public static string SystemUrlPayor => "http://fhir.de/sid/arge-ik/iknr";

    public static string ExtensionUrlSkt => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_SKT";

    public static string ExtensionUrlPayorAlternativeIdentifier =>
      "https://fhir.kbv.de/StructureDefinition/KBV_EX_FOR_Alternative_IK";

    public bool? PatientPayment { get; set; }

    public VosCoverageInsuranceProvider InsuranceProvider { get; set; }

    public PartialDate InsuranceEndDate { get; set; }

    public string IkName { get; set; }

    public string Iknr { get; set; }

    public string AlternativeIknr { get; set; }

    public string Wop { get; set; }

    public VosCoverageInsuranceType InsuranceType { get; set; }

    public VosCoveragePersonsSpecialGroup Bpg { get; set; }

    public VosCoverageDmp Dmp { get; set; }

    public string SKTAdditionalInformation { get; set; }

    public VosCoverage()
    {
      Wop = "00";
      InsuranceType = VosCoverageInsuranceType.None;
      Bpg = VosCoveragePersonsSpecialGroup.None;
      Dmp = VosCoverageDmp.None;
      InsuranceProvider = VosCoverageInsuranceProvider.None;
    }

    /// <summary>
    /// Empty only when the end date is null or formats as "00.00.0000" in Dmy form, and every other
    /// checked field still holds its unset value: no PatientPayment, blank IkName and Iknr, Wop
    /// "00", and all four enums None. AlternativeIknr and SKTAdditionalInformation are not
    /// consulted. Example: a new instance with only Iknr set is not empty.
    /// </summary>
    public override bool IsEmpty
    {
      get
      {
        if (InsuranceEndDate == null || InsuranceEndDate.AsString(PartialDateFormat.Dmy) == "00.00.0000")
        {
          if (!PatientPayment.HasValue && IkName.IsNullOrWhiteSpace() && Iknr.IsNullOrWhiteSpace() && Wop == "00" && InsuranceType == VosCoverageInsuranceType.None && Bpg == VosCoveragePersonsSpecialGroup.None && Dmp == VosCoverageDmp.None)
            return InsuranceProvider == VosCoverageInsuranceProvider.None;

          return false;
        }

        return false;
      }
    }
  }
}
