/*
 * Carries the data for one bundle built from a base URL. This covers identifiers of a linked
 * bundle, a device check number, a primary-system user identifier, and lists of medication,
 * document and provenance entries. The constructor normalises the base URL and creates every list,
 * and GetHashCode combines the scalar fields with an order-insensitive XOR over most of the lists.
 */
using System.Collections.Generic;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
  public class VosBundleVosPvs : VosEntity
  {
    public static string Profile => "https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Bundle_VoS_PVS";
    public static string ExtensionUrlSystemKontext => "https://fhir.kbv.de/StructureDefinition/KBV_EX_VoS_User_Device";
    public static string SystemUrlNashipCheckNumber => "https://fhir.kbv.de/NamingSystem/KBV_NS_FOR_Pruefnummer";

    public static string ExtensionUrlUserPrimarySystemPrimarySystemIdentifier => "Anwender";
    public static string ExtensionUrlNashipCheckNumber => "KBV-Pruefnummer";

    public string BaseUrl { get; set; }

    public string BundlePvsVosIdentifier { get; set; }

    /// <summary>
    /// Relies on the constructor having applied EnsureEndsWith("/") to the base URL, so "Bundle/"
    /// is appended directly; example: base "x/" and identifier "7" give "x/Bundle/7".
    /// </summary>
    public string LinkUrl => BaseUrl + "Bundle/" + BundlePvsVosIdentifier;

    public string DeviceNashipCheckNumber { get; set; }

    public string UserPrimarySystemPrimarySystemIdentifier { get; set; }

    public List<VosMedicationPZN> MedicationPZNs { get; set; }
    
    public List<VosMedicationDiga> MedicationDigas { get; set; }

    public List<VosMedicationFreeText> MedicationFreeTexts { get; set; }

    public List<VosMedicationRequest> MedicationRequests { get; set; }

    public List<VosDocumentReference> DocumentReferences { get; set; }

    public List<VosProvenanceEPrescription> ProvenanceEPrescriptions { get; set; }

    /// <summary>
    /// XOR of item hashes ignores list order and counts null items as 0, and two items with equal
    /// hashes cancel each other out. Only the PZN, free-text, request and document lists feed the
    /// hash, and each of them is read without a null check.
    /// </summary>
    public override int GetHashCode()
    {
      var result = CSharp.GetHashCode(BaseUrl, BundlePvsVosIdentifier, DeviceNashipCheckNumber,
        UserPrimarySystemPrimarySystemIdentifier);

      foreach(VosMedicationPZN item in MedicationPZNs)
        result ^= item?.GetHashCode() ?? 0;

      foreach (var item in MedicationFreeTexts)
        result ^= item?.GetHashCode() ?? 0;

      foreach (var item in MedicationRequests)
        result ^= item?.GetHashCode() ?? 0;

      foreach (var item in DocumentReferences)
        result ^= item?.GetHashCode() ?? 0;

      return result;
    }

    public VosBundleVosPvs(string baseUrl)
    {
      BaseUrl = baseUrl.EnsureEndsWith("/");

      MedicationPZNs = new List<VosMedicationPZN>();
      MedicationDigas = new List<VosMedicationDiga>();
      MedicationFreeTexts = new List<VosMedicationFreeText>();
      MedicationRequests = new List<VosMedicationRequest>();
      DocumentReferences = new List<VosDocumentReference>();
      ProvenanceEPrescriptions = new List<VosProvenanceEPrescription>();
    }
  }
}
