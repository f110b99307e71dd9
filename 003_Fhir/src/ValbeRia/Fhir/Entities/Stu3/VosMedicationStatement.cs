/*
 * Models one medication-plan dosage entry that maps onto a FHIR MedicationStatement. It holds the
 * referenced medication and patient, an effective period, free-text dosage and four time-of-day
 * dose slots. Reference strings are derived from the stored identifiers and are kept out of JSON.
 * The constructors store the resource name in fhirObjectName for the inherited Reference.
 */
using Newtonsoft.Json;
using System;
using GalsavanFramework.Extensions;

namespace ValbeRia.Fhir.Entities.Stu3
{
  public class VosMedicationStatement : VosEntry
  {
    #region MedicationStatement.dosage

    public static string SystemUrlDosageTimingEvent => "http://hl7.org/fhir/v3/TimingEvent";

    #endregion

    #region MedicationStatement.meta

    public static string Profile => "https://fhir.kbv.de/StructureDefinition/74_PR_VoS_Dosierung";

    #endregion

    #region MedicationStatement

    public static new string FhirObjectName => "MedicationStatement";

    #endregion

    #region MedicationStatement.medication

    [JsonIgnore]
    public string MedicamentIdentifierReference => MedicationIdentifier.IsNullOrEmpty() ? null : $"{VosMedication.FhirObjectName}/{MedicationIdentifier}";
    public string MedicationIdentifier { get; set; }
    public string MedicationExternalIdentifier { get; set; }
    public DateTime? EffectivePeriodStart { get; set; }
    /// <summary>
    /// The period dates work the other way round from the request's issue date: the raw DateTime
    /// values are serialized, and these dd-MM-yyyy strings are excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public string EffectivePeriodStartOutput => EffectivePeriodStart?.ToString("dd-MM-yyyy");
    public DateTime? EffectivePeriodEnd { get; set; }
    [JsonIgnore]
    public string EffectivePeriodEndOutput => EffectivePeriodEnd?.ToString("dd-MM-yyyy");

    #endregion

    #region MedicationStatement.subject

    [JsonIgnore]
    public string PatientIdentifierReference => PatientIdentifier.IsNullOrEmpty() ? null : $"{VosPatient.FhirObjectName}/{PatientIdentifier}";
    public string PatientIdentifier { get; set; }

    #endregion

    #region MedicationStatement.dosage

    public string DoseFreetext { get; set; }

    /// <summary>
    /// Morning, noon, evening and night each pair a numeric value with a unit code. The matching
    /// Unit property is the text that GetDescription returns for that code, so it changes whenever
    /// the code changes.
    /// </summary>
    public decimal? DoseMorgensValue { get; set; }
    public VosMedicationStatementDosisUnit DoseMorgensCode { get; set; }
    public string DoseMorgensUnit => DoseMorgensCode.GetDescription();

    public decimal? DoseNoonValue { get; set; }
    public VosMedicationStatementDosisUnit DoseNoonCode { get; set; }
    public string DoseNoonUnit => DoseNoonCode.GetDescription();

    public decimal? DoseEveningsValue { get; set; }
    public VosMedicationStatementDosisUnit DoseEveningsCode { get; set; }
    public string DoseEveningsUnit => DoseEveningsCode.GetDescription();

    public decimal? DoseNightValue { get; set; }
    public VosMedicationStatementDosisUnit DoseNightCode { get; set; }
    public string DoseNightUnit => DoseNightCode.GetDescription();

    public bool? MedicalPlanFlag { get; set; }

    #endregion

    /// <summary>
    /// Sets fhirObjectName so Reference produces "MedicationStatement/&lt;Identifier&gt;".
    /// </summary>
    public VosMedicationStatement()
    {
      fhirObjectName = FhirObjectName;
    }

    public VosMedicationStatement(string identifier) : this()
    {
      this.Identifier = identifier;
    }
  }
}
