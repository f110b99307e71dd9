/*
 * Checks the domain entities carried in the prescription bundles for missing or contradictory data
 * and returns German error text, or null when nothing was found. Each public validator collects
 * one line per problem in a local StringBuilder and returns null instead of an empty string, so
 * callers test results with IsNullOrEmpty. Composite validators call the leaf validators for
 * nested items and put a German heading in front of any non-null result, which turns the messages
 * into a two-level outline. VosBundlePvsVosValidation and VosBundleVosPvsValidation are the two
 * bundle-level entry points: the first checks the call context, the always-required entities and
 * then every optional entity present, and the second checks the bundle's own identifiers and
 * numbers each failing entry. The class is static and has no fields, so calls share no state and
 * can run in any order.
 */
namespace ValbeRia.Fhir
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  using Entities;
  using Entities.Stu3;
  using Entities.Stu3.Base;

  using Hl7.Fhir.Model;

  using GalsavanFramework;
  using GalsavanFramework.Extensions;

  using VosDocumentReferenceMedicationPlanItem = Entities.Stu3.VosDocumentReferenceMedicationPlanItem;

  /// <summary>
  /// EntityValidator
  /// </summary>
  public static class Stu3FhirEntityValidator
  {
    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPractitioner">Behandler</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPractitionerValidation(VosPractitioner vosPractitioner)
    {
      // Every check below runs whatever earlier checks found, so one call reports all problems at
      // once; each message ends with Environment.NewLine so the messages stack as separate lines.
      var strError = new StringBuilder();

      // The else-if makes the two LANR messages exclusive: a missing LANR is never also reported
      // as invalid, and DataValidation.Lanr is only reached when a value is present.
      if (!DataValidation.Mandatory(vosPractitioner.Lanr))
      {
        strError.Append("LANR wurde nicht gefunden." + Environment.NewLine);
      }
      else if (!DataValidation.Lanr(vosPractitioner.Lanr))
      {
        strError.Append("LANR ist ungültig." + Environment.NewLine);
      }

      // First names are a list, so presence goes through the null-tolerant IsEmpty helper rather
      // than DataValidation.Mandatory; a null list and an empty list both produce the message.
      // HumanName itself is dereferenced here and below, so it must not be null.
      if (IsEmpty(vosPractitioner.HumanName.FirstNames))
      {
        strError.Append("Vorname wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosPractitioner.HumanName.LastName))
      {
        strError.Append("Nachname wurde nicht gefunden." + Environment.NewLine);
      }

      // Phones uses the same list check; only the number of entries is looked at, so a single
      // entry that is an empty string still counts as a phone number.
      if (IsEmpty(vosPractitioner.Phones))
      {
        strError.Append("Telefonnummer wurde nicht gefunden." + Environment.NewLine);
      }

      // An empty builder yields null rather than an empty string; callers such as
      // VosBundlePvsVosRequiredEntitiesValidation test with IsNullOrEmpty, which accepts both.
      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Treats a null list like an empty one, so callers need no separate null guard; Any returns
    /// true as soon as one element exists.
    /// </summary>
    private static bool IsEmpty(IList<string> list)
    {
      if (list == null)
      {
        return true;
      }

      return !list.Any();
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosMedicationIngredient">VosMedicationIngredient</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosMedicationIngredientValidation(VosMedicationIngredient vosMedicationIngredient)
    {
      var strError = new StringBuilder();

      // An ingredient needs at least one identifying value: the message appears only when both the
      // ATC code and the name are missing, so either one alone is enough.
      if (!DataValidation.Mandatory(vosMedicationIngredient.AtcCode) && !DataValidation.Mandatory(vosMedicationIngredient.Name))
      {
        strError.Append("Name oder ATC Code des Wirkstoffs wurde nicht gefunden." + Environment.NewLine);
      }

      if (!vosMedicationIngredient.PotencyValue.HasValue
        || DataValidation.Mandatory(vosMedicationIngredient.PotencyUnit)
        || DataValidation.Mandatory(vosMedicationIngredient.PotencyCode)
        || DataValidation.Mandatory(vosMedicationIngredient.DrugReleaseRateUnit)
        || DataValidation.Mandatory(vosMedicationIngredient.DrugReleaseRateCode))
      {
        // Inside this block each of the five potency and release-rate fields is tested on its own,
        // so a caller sees a separate line for every missing part.
        if (!vosMedicationIngredient.PotencyValue.HasValue)
        {
          strError.Append("Wirkstärke wurde nicht gefunden." + Environment.NewLine);
        }

        if (!DataValidation.Mandatory(vosMedicationIngredient.PotencyUnit))
        {
          strError.Append("Einheiten der Wirkstärke wurden nicht gefunden." + Environment.NewLine);
        }

        if (!DataValidation.Mandatory(vosMedicationIngredient.PotencyCode))
        {
          strError.Append("Code der Wirkstärke wurde nicht gefunden." + Environment.NewLine);
        }

        if (!DataValidation.Mandatory(vosMedicationIngredient.DrugReleaseRateUnit))
        {
          strError.Append("Einheiten der Wirkstoffabgaberate wurden nicht gefunden." + Environment.NewLine);
        }

        if (!DataValidation.Mandatory(vosMedicationIngredient.DrugReleaseRateCode))
        {
          strError.Append("Code der Wirkstoffabgaberate wurde nicht gefunden." + Environment.NewLine);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosDocumentReferenceMedicationPlanItem">VosDocumentReferenceMedicationPlanItem</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosDocumentReferenceMedicationPlanItemValidation(VosDocumentReferenceMedicationPlanItem vosDocumentReferenceMedicationPlanItem)
    {
      var strError = new StringBuilder();

      // A plan link needs both an identifier and a link type; the None member of the link type
      // counts as not set.
      if (vosDocumentReferenceMedicationPlanItem.Identifier.IsNullOrEmpty())
      {
        strError.Append("Medikationsplanverknüpfung wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosDocumentReferenceMedicationPlanItem.LinkType == VosDocumentReferenceMedicationPlanLinkType.None)
      {
        strError.Append("Medikationsplanverknüpfungstyp wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosDocumentReferenceContentItem">VosDocumentReferenceContentItem</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosDocumentReferenceContentItemValidation(VosDocumentReferenceContentItem vosDocumentReferenceContentItem)
    {
      var strError = new StringBuilder();

      // Type None counts as missing; Data is read through Length, so an item whose payload has
      // zero length is rejected as an empty document.
      if (vosDocumentReferenceContentItem.Type == VosDocumentReferenceContentTypes.None)
      {
        strError.Append("Dokumentinhaltstyp wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosDocumentReferenceContentItem.Data.Length == 0)
      {
        strError.Append("Dokument ist leer." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosDocumentReferenceERecipeAccess">VosDocumentReferenceERecipeAccess</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosDocumentReferenceERecipeAccessesValidation(VosDocumentReferenceERecipeAccess vosDocumentReferenceERecipeAccess)
    {
      var strError = new StringBuilder();

      // The access code and the task id are both required; each missing one adds its own line.
      if (vosDocumentReferenceERecipeAccess.Code.IsNullOrEmpty())
      {
        strError.Append("AccessCode wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosDocumentReferenceERecipeAccess.TaskId.IsNullOrEmpty())
      {
        strError.Append("TaskId wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientCondition">VosCondition</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientConditionValidation(VosCondition vosPatientCondition)
    {
      var strError = new StringBuilder();

      // The primary ICD-10 code and its version are mandatory; the three secondary codes below
      // require a version only when the code itself is filled in.
      if (!DataValidation.Mandatory(vosPatientCondition.Icd10Code))
      {
        strError.Append("Icd10 Code wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosPatientCondition.Icd10CodeVersion))
      {
        strError.Append("Icd10 Code Version wurde nicht gefunden." + Environment.NewLine);
      }

      if (DataValidation.Mandatory(vosPatientCondition.Icd10MainCodeCrossCode) && !DataValidation.Mandatory(vosPatientCondition.Icd10MainCodeCrossCodeVersion))
      {
        strError.Append("Icd10 Haupt- bzw. Kreuz-Code Version wurde nicht gefunden." + Environment.NewLine);
      }

      // Example: a star code with an empty star code version adds only the Stern-Code line; a star
      // code left empty is not checked further.
      if (DataValidation.Mandatory(vosPatientCondition.Icd10StarCode) && !DataValidation.Mandatory(vosPatientCondition.Icd10StarCodeVersion))
      {
        strError.Append("Icd10 Stern-Code Version wurde nicht gefunden." + Environment.NewLine);
      }

      if (DataValidation.Mandatory(vosPatientCondition.Icd10ExclamationMarkCode) && !DataValidation.Mandatory(vosPatientCondition.Icd10ExclamationMarkCodeVersion))
      {
        strError.Append("Icd10 Ausrufezeichen-Code Version wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosPatientCondition.PatientIdentifier))
      {
        strError.Append("Patient Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      // IsPermanentDiagnostic is nullable, so false is a valid answer and only a missing value is
      // reported.
      if (!vosPatientCondition.IsPermanentDiagnostic.HasValue)
      {
        strError.Append("Ist Dauerdiagnose wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientAllergyIntolerance">VosAllergyIntolerance</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientAllergyIntoleranceValidation(VosAllergyIntolerance vosPatientAllergyIntolerance)
    {
      var strError = new StringBuilder();

      // The clinical status is checked in two steps: null gives the missing message and any value
      // other than Active gives the requirement message, so the two never appear together.
      if (vosPatientAllergyIntolerance.ClinicalStatus == null)
      {
        strError.Append($"Klinischer Status wurde nicht gefunden.{Environment.NewLine}");
      }
      else
      {
        if (vosPatientAllergyIntolerance.ClinicalStatus.Value != AllergyIntolerance.AllergyIntoleranceClinicalStatus.Active)
        {
          strError.Append($"Klinischer Status entspricht nicht den Anforderungen.{Environment.NewLine}");
        }
      }

      // The verification status follows the same two-step pattern and accepts only Confirmed.
      if (vosPatientAllergyIntolerance.VerificationStatus == null)
      {
        strError.Append($"Verifizierung Status wurde nicht gefunden.{Environment.NewLine}");
      }
      else
      {
        if (vosPatientAllergyIntolerance.VerificationStatus.Value != AllergyIntolerance.AllergyIntoleranceVerificationStatus.Confirmed)
        {
          strError.Append($"Verifizierung Status entspricht nicht den Anforderungen.{Environment.NewLine}");
        }
      }

      if (vosPatientAllergyIntolerance.PatientIdentifier.IsNullOrEmpty())
      {
        strError.Append($"Patient Identiefer wurde nicht gefunden.{Environment.NewLine}");
      }

      // Every reaction's substance is walked, and each null or empty ATC or PZN entry adds its own
      // line, so two empty ATC entries in one substance give the ATC message twice. A reaction
      // with empty collections adds nothing. Reactions, each Substance and both collections are
      // dereferenced directly and must not be null.
      foreach (var reaction in vosPatientAllergyIntolerance.Reactions)
      {
        foreach (var atcCode in reaction.Substance.AtcCollection)
        {
          if (atcCode.IsNullOrEmpty())
          {
            strError.Append($"Atc Code wurde nicht gefunden.{Environment.NewLine}");
          }
        }

        foreach (var pznCode in reaction.Substance.PznCollection)
        {
          if (pznCode.IsNullOrEmpty())
          {
            strError.Append($"Pzn Code wurde nicht gefunden.{Environment.NewLine}");
          }
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosMedicationRequest">VosMedicationRequest</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosMedicationRequestValidation(VosMedicationRequest vosMedicationRequest)
    {
      var strError = new StringBuilder();

      if (!DataValidation.Mandatory(vosMedicationRequest.MedicationIdentifier))
      {
        strError.Append("Medikament Identifier wurde nicht gefunden." + Environment.NewLine);
      }

      // The flag state decides the ASV team number rule: None is an error in itself and skips the
      // ASV check, ASV demands a team number, and every other state forbids one.
      if (vosMedicationRequest.FlagState == VosFlagState.None)
      {
        strError.Append("Kennzeichen Status wurde nicht gefunden." + Environment.NewLine);
      }
      else
      {
        if (vosMedicationRequest.FlagState == VosFlagState.ASV)
        {
          if (!DataValidation.Mandatory(vosMedicationRequest.AsvNumber))
          {
            strError.Append("Eine ASV-Teamnummer muss vorhanden sein." + Environment.NewLine);
          }
        }
        else
        {
          if (DataValidation.Mandatory(vosMedicationRequest.AsvNumber))
          {
            strError.Append("Es darf keine ASV-Teamnummer angegeben sein." + Environment.NewLine);
          }
        }
      }

      // SubstitutionAllowed is compared with null, so an explicit false passes and only an absent
      // value is reported.
      if (vosMedicationRequest.SubstitutionAllowed == null)
      {
        strError.Append("aut idem wurde nicht gefunden." + Environment.NewLine);
      }

      // The quantity value and the unit must be given together or not at all; the condition is an
      // exclusive-or, so leaving both empty passes. Example: a value with an empty unit enters the
      // block, and only the Packungseinheit line is added because the value check inside passes.
      if ((!DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityValue) && DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityUnit))
        || (DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityValue) && !DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityUnit)))
      {
        if (!DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityValue))
        {
          strError.Append("Vielfaches der Packungsgröße wurde nicht gefunden." + Environment.NewLine);
        }

        if (!DataValidation.Mandatory(vosMedicationRequest.DispenseRequestQuantityUnit))
        {
          strError.Append("Packungseinheit wurde nicht gefunden." + Environment.NewLine);
        }
      }

      // The patient, organization and practitioner identifiers are each required on their own,
      // whatever the flag state or quantity checks found.
      if (!DataValidation.Mandatory(vosMedicationRequest.PatientIdentifier))
      {
        strError.Append("Patient Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosMedicationRequest.OrganizationIdentifier))
      {
        strError.Append("Betriebsstätten Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosMedicationRequest.PractiotionerIdentifier))
      {
        strError.Append("Behandler Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosMedication">VosMedication</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosMedicationValidation(VosMedication vosMedication)
    {
      var strError = new StringBuilder();

      // A medication is identified by any one of PZN, prescription description or HMV
      // classification code; the message appears only when all three are missing.
      if (!DataValidation.Mandatory(vosMedication.Pzn) && !DataValidation.Mandatory(vosMedication.RegulationDescription) && !DataValidation.Mandatory(vosMedication.HmvClassificationCode))
      {
        strError.Append("Bezeichnung der Verordnung oder PZN wurde nicht gefunden." + Environment.NewLine);
      }

      // Nested ingredients are validated one by one. Each result is appended with a trailing
      // newline, and a valid ingredient returns null, which concatenates as an empty string and
      // leaves only the newline.
      if (vosMedication.MedicationIngredients.Any())
      {
        var tmp = new StringBuilder();
        vosMedication.MedicationIngredients.ForEach(item => tmp.Append(VosMedicationIngredientValidation(item) + Environment.NewLine));
        // Stripping every newline leaves text only if some ingredient reported an error. Example:
        // two ingredients where only the second lacks its potency value (other potency fields
        // filled) give NL, then 'Wirkstärke…' NL NL; text remains, so the whole buffer, including
        // the blank line from the valid one, goes under the Wirkstoff heading.
        if (!tmp.ToString().Replace(Environment.NewLine, "").IsNullOrEmpty())
        {
          strError.Append("Wirkstoff:" + Environment.NewLine + tmp + Environment.NewLine);
        }
      }

      // The HMV rules apply only when the medication has an HMV code and no PZN; when a PZN is
      // present, none of the three HMV checks runs.
      if (DataValidation.Mandatory(vosMedication.Pzn) == false && DataValidation.Mandatory(vosMedication.HmvClassificationCode) == true)
      {
        if (DataValidation.Mandatory(vosMedication.HmvPeriod) == false)
        {
          strError.Append("Die Auswahl von einem Zeitraum ist erforderlich" + Environment.NewLine);
        }

        if (DataValidation.Mandatory(vosMedication.HmvCondition) == false)
        {
          strError.Append("Die Diagnose ist ein Pflichtfeld" + Environment.NewLine);
        }

        // A justification is required only for classification codes that contain the literal
        // substring '.99.99.' somewhere; IndexOf returns -1 when it is absent. The enclosing
        // condition has already passed Mandatory on HmvClassificationCode.
        if ((vosMedication.HmvClassificationCode.IndexOf(".99.99.") > -1) && (DataValidation.Mandatory(vosMedication.HmvJustification) == false))
        {
          strError.Append("Die Begründung ist ein Pflichtfeld" + Environment.NewLine);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosDocumentReference">VosDocumentReference</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosDocumentReferenceValidation(VosDocumentReference vosDocumentReference)
    {
      var strError = new StringBuilder();

      // A document type of None and a null IndexedDate are each reported, independently of the
      // content checks below.
      if (vosDocumentReference.DocumentType == VosDocumentReferenceTypes.None)
      {
        strError.Append("Dokumenttyp wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosDocumentReference.IndexedDate == null)
      {
        strError.Append("Erstellungszeitpunkt wurde nicht gefunden." + Environment.NewLine);
      }

      // At least one content item is required. Only when items exist are they validated, using the
      // same newline-stripping test as the ingredients in VosMedicationValidation to decide
      // whether the Dokumente section is added. Content itself is dereferenced and must not be
      // null.
      if (!vosDocumentReference.Content.Any())
      {
        strError.Append("Es wurden keine Dokumente gefunden." + Environment.NewLine);
      }
      else
      {
        var tmp = new StringBuilder();
        vosDocumentReference.Content.ForEach(item => tmp.Append(VosDocumentReferenceContentItemValidation(item) + Environment.NewLine));
        if (!tmp.ToString().Replace(Environment.NewLine, "").IsNullOrEmpty())
        {
          strError.Append("Dokumente:" + Environment.NewLine + tmp + Environment.NewLine);
        }
      }

      // Medication plan links are optional: an empty list adds no message, and when links are
      // present each goes through VosDocumentReferenceMedicationPlanItemValidation.
      if (vosDocumentReference.MedicationPlans.Any())
      {
        var tmp = new StringBuilder();
        vosDocumentReference.MedicationPlans.ForEach(item => tmp.Append(VosDocumentReferenceMedicationPlanItemValidation(item) + Environment.NewLine));
        if (!tmp.ToString().Replace(Environment.NewLine, "").IsNullOrEmpty())
        {
          strError.Append("Medikationsplanverknüpfungen:" + Environment.NewLine + tmp + Environment.NewLine);
        }
      }
      
      // E-prescription accesses are optional as well; each present item goes through
      // VosDocumentReferenceERecipeAccessesValidation with the same blank-result test.
      if (vosDocumentReference.ERecipeAccesses.Any())
      {
        var tmp = new StringBuilder();
        vosDocumentReference.ERecipeAccesses.ForEach(item => tmp.Append(VosDocumentReferenceERecipeAccessesValidation(item) + Environment.NewLine));
        if (!tmp.ToString().Replace(Environment.NewLine, "").IsNullOrEmpty())
        {
          strError.Append("Medikationsplanverknüpfungen:" + Environment.NewLine + tmp + Environment.NewLine);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosCoverage">VosCoverage</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosCoverageValidation(VosCoverage vosCoverage)
    {
      var strError = new StringBuilder();

      // Status and cost unit type are both required, and the None member of each counts as not
      // set.
      if (vosCoverage.FinancialResourceStatusCode == VosCoverageFinancialResourceStatusCode.None)
      {
        strError.Append("Status wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosCoverage.CostUnitType == VosCoverageInsuranceProvider.None)
      {
        strError.Append("Versicherungsart wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosCoverage.PrincipallyInsuredPersonIdentifier.IsNullOrEmpty())
      {
        strError.Append("Versicherte Person wurde nicht gefunden." + Environment.NewLine);
      }

      // The payor system and the payor IK are required only for GKV coverage, and even then they
      // are waived when PatientWithoutPayorIdentifierValue is true. Example: GKV with empty system
      // and value and the flag false adds both lines; the same data with the flag true adds
      // neither.
      if (vosCoverage.PayorIdentifierSystem.IsNullOrEmpty() && vosCoverage.CostUnitType == VosCoverageInsuranceProvider.GKV && !vosCoverage.PatientWithoutPayorIdentifierValue)
      {
        strError.Append("Kostenträgersystem wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosCoverage.PayorIdentifierValue.IsNullOrEmpty() && vosCoverage.CostUnitType == VosCoverageInsuranceProvider.GKV && !vosCoverage.PatientWithoutPayorIdentifierValue)
      {
        strError.Append("Kostenträgerkennung (IK) wurde nicht gefunden." + Environment.NewLine);
      }

      // A valid-until date for the co-payment state is allowed only together with Exempt; any
      // other state with a date set is rejected, while Exempt without a date passes.
      if (vosCoverage.CoPaymentState != VosCoverageCoPaymentState.Exempt)
      {
        if (vosCoverage.CoPaymentStateValidUntil.HasValue)
        {
          strError.Append("Die Gültigkeit des Zuzahlungsstatuses wurde gesetzt, obwohl keine Befreiung vorliegt." + Environment.NewLine);
        }
      }

      // Together with the two checks below, this makes start and type required as soon as any of
      // type, start or end is given. Example: only an end date adds the Anfang line here and the
      // Art line below; start and type without an end pass, and the range is checked only when
      // both dates exist.
      if (!vosCoverage.DormantBenefitEntitlementStart.HasValue && (vosCoverage.DormantBenefitEntitlementType != VosCoverageDormantBenefitEntitlementType.None || vosCoverage.DormantBenefitEntitlementEnd.HasValue))
      {
        strError.Append("Ruhender Leistungsanspruch Anfang wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosCoverage.DormantBenefitEntitlementStart.HasValue && vosCoverage.DormantBenefitEntitlementEnd.HasValue)
      {
        if (!DataValidation.DateTimeRange(vosCoverage.DormantBenefitEntitlementStart, vosCoverage.DormantBenefitEntitlementEnd, true))
        {
          strError.Append("Ruhender Leistungsanspruch Datumsbereich ist ungültig" + Environment.NewLine);
        }
      }

      if (vosCoverage.DormantBenefitEntitlementType == VosCoverageDormantBenefitEntitlementType.None && (vosCoverage.DormantBenefitEntitlementStart.HasValue || vosCoverage.DormantBenefitEntitlementEnd.HasValue))
      {
        strError.Append("Ruhender Leistungsanspruch Art wurde nicht gefunden." + Environment.NewLine);
      }

      // The medical and dental selective contracts must both be None or both be set; each
      // direction has its own message, so exactly one of the two lines appears when only one side
      // is set.
      if (vosCoverage.SelectiveContractMedical == VosCoverageSelectiveContract.None && vosCoverage.SelectiveContractDental != VosCoverageSelectiveContract.None)
      {
        strError.Append("Ärztlicher Selektivvertrag wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosCoverage.SelectiveContractDental == VosCoverageSelectiveContract.None && vosCoverage.SelectiveContractMedical != VosCoverageSelectiveContract.None)
      {
        strError.Append("Zahnärztlicher Selektivvertrag wurde nicht gefunden." + Environment.NewLine);
      }

      // The family-doctor-centred care flag and, below, the structured treatment programme flag
      // are allowed only when the medical selective contract is IsAvailable; any other value, None
      // included, with a flag set adds a message.
      if (vosCoverage.SelectiveContractMedical != VosCoverageSelectiveContract.IsAvailable)
      {
        if (vosCoverage.SelectiveContractFamilyDoctorCenteredCare)
        {
          strError.Append("Hausarztzentrierte Versorgung des Selektivvertrags ist gesetzt, obwohl kein ärztlicher Selektivvertrag vorliegt." + Environment.NewLine);
        }
      }

      if (vosCoverage.SelectiveContractMedical != VosCoverageSelectiveContract.IsAvailable)
      {
        if (vosCoverage.SelectiveContractStructuredTreatmentProgramms)
        {
          strError.Append("Strukturierte Behandlungsprogramme des Selektivvertrags ist gesetzt, obwohl kein ärztlicher Selektivvertrag vorliegt." + Environment.NewLine);
        }
      }

      // Insurance type may stay None only for PKV cost units; every other cost unit type, None
      // included, requires it.
      if (vosCoverage.InsuranceType == VosCoverageInsuranceType.None && vosCoverage.CostUnitType != VosCoverageInsuranceProvider.PKV)
      {
        strError.Append("Versichertenart wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosMedicationStatement">VosMedicationStatement</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosMedicationStatementValidation(VosMedicationStatement vosMedicationStatement)
    {
      // Unlike the other validators, this one accepts null and treats it as having no errors,
      // returning before any property is read.
      if (vosMedicationStatement == null)
      {
        return null;
      }

      var strError = new StringBuilder();

      if (vosMedicationStatement.MedicationIdentifier.IsNullOrEmpty())
      {
        strError.Append("Medikament Identifier wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosMedicationStatement.PatientIdentifier.IsNullOrEmpty())
      {
        strError.Append("Patient Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      // The intake period may be open-ended: an end without a start is an error, a start alone
      // passes, and only a complete pair is passed to DataValidation.DateTimeRange.
      if (vosMedicationStatement.EffectivePeriodStart == null)
      {
        if (vosMedicationStatement.EffectivePeriodEnd != null)
        {
          strError.Append("Anfangsdatum der Medikamenteneinnahmer wurde nicht gefunden." + Environment.NewLine);
        }
      }
      else
      {
        if (vosMedicationStatement.EffectivePeriodEnd != null)
        {
          if (!DataValidation.DateTimeRange(vosMedicationStatement.EffectivePeriodStart, vosMedicationStatement.EffectivePeriodEnd, true))
          {
            strError.Append("Datumsbereich der Medikamenteneinnahmer ist ungültig." + Environment.NewLine);
          }
        }
      }

      // A dose is present when free text is given or when at least one of the morning, noon,
      // evening and night slots has both a value and a unit; the message appears only if all five
      // options fail. Example: only an evening value with a unit passes, while a value whose unit
      // is None does not count.
      if (!DataValidation.Mandatory(vosMedicationStatement.DoseFreetext)
        && !IsDoseValid(vosMedicationStatement.DoseMorgensValue, vosMedicationStatement.DoseMorgensCode)
        && !IsDoseValid(vosMedicationStatement.DoseNoonValue, vosMedicationStatement.DoseNoonCode)
        && !IsDoseValid(vosMedicationStatement.DoseEveningsValue, vosMedicationStatement.DoseEveningsCode)
        && !IsDoseValid(vosMedicationStatement.DoseNightValue, vosMedicationStatement.DoseNightCode))
      {
        strError.Append("Dosierung wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// A slot counts only when DataValidation.Mandatory accepts the value and the unit is not None;
    /// either half on its own is ignored.
    /// </summary>
    private static bool IsDoseValid(decimal? value, VosMedicationStatementDosisUnit code)
    {
      return DataValidation.Mandatory(value) && code != VosMedicationStatementDosisUnit.None;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosAddress">VosAddress</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosAddressValidation(VosAddress vosAddress)
    {
      var strError = new StringBuilder();

      // A PO box excludes street and house number; filling in either one next to a PO box triggers
      // the first message.
      if (DataValidation.Mandatory(vosAddress.PoBox))
      {
        if (DataValidation.Mandatory(vosAddress.Street) || DataValidation.Mandatory(vosAddress.HouseNumber))
        {
          strError.Append($"Wenn Postfach verwendet wird, dürfen 'Strasse' und 'Hausnummer' nicht verwendet werden.{Environment.NewLine}");
        }
      }

      // This second check runs only for a pure PO box address, so it and the first message never
      // appear together; such an address must not be typed Physical or Both, and any other type
      // passes.
      if (DataValidation.Mandatory(vosAddress.PoBox) && !DataValidation.Mandatory(vosAddress.Street) && !DataValidation.Mandatory(vosAddress.HouseNumber))
      {
        if (vosAddress.Type == Address.AddressType.Physical || vosAddress.Type == Address.AddressType.Both)
        {
          strError.Append($"Eine Postfach-Adresse darf nicht vom Type 'Physisch' oder 'Beide' sein.{Environment.NewLine}");
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Aufrufkontext: Rezepte
    /// 1. Practitioner/Verordner
    /// 2. Organization/Betriebsstätte
    /// 3. Device/Kassensystem
    /// 4. Practitioner/Ausstellender Arzt
    /// 5. Medication/Medication
    /// 6. MedicationRequest/MedicationRequest
    /// 7. DocumentReference/Barcodes
    /// 8. Patient/Patienteninformation
    ///
    /// Aufrufkontext: ASV
    /// 9. Practitioner/AsvVerordner
    ///
    /// Aufrufkontext: Dauermedikationen
    /// 10. MedicationStatement/Dauermedikationen
    ///
    /// Aufrufkontext: Dokumente
    /// 11. DocumentReference/Dokumente
    /// </summary>
    /// <param name="vosBundle">VosBundlePvsVos</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosBundlePvsVosValidation(VosBundlePvsVos vosBundle)
    {
      // Messages are collected in a fixed order: call context, required entities, the single
      // optional entities, then each collection; the returned text follows that order.
      var strError = new StringBuilder();

      // When FhirCallContext is None, the raw FhirCallContextValue decides the message: 'not
      // defined' when it is empty, otherwise 'invalid', with the supplied value echoed in the
      // text.
      if (vosBundle.FhirCallContext == FhirCallContexts.None)
      {
        if (vosBundle.FhirCallContextValue.IsNullOrEmpty())
        {
          strError.Append("Der Aufrufkontext ist nicht definiert." + Environment.NewLine);
        }
        else
        {
          strError.Append($"Der Aufrufkontext {vosBundle.FhirCallContextValue} ist ungültig. Es dürfen nur Werte von 1 bis 11 übergeben werden." + Environment.NewLine);
        }
      }

      // Required entities are checked on every call; a null result appends nothing, because
      // StringBuilder.Append ignores a null string.
      strError.Append(VosBundlePvsVosRequiredEntitiesValidation(vosBundle));

      // The practitioner role is the only optional entity whose check depends on bundle data:
      // IsNationalCostUnitType is passed through and makes an unset flag state an error.
      if (vosBundle.VosPractitionerRole != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPractitionerRole, isNationalCostUnitType: vosBundle.IsNationalCostUnitType));
      }

      // Each single optional entity is validated only when present; the dispatcher then treats an
      // entity whose IsEmpty is true as missing data.
      if (vosBundle.VosPatient != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatient));
      }

      if (vosBundle.VosCoverage != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosCoverage));
      }

      if (vosBundle.VosPatientWeight != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatientWeight));
      }

      if (vosBundle.VosPatientHeight != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatientHeight));
      }

      if (vosBundle.VosPatientCreatinineValue != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatientCreatinineValue));
      }

      if (vosBundle.VosPatientPregnant != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatientPregnant));
      }

      if (vosBundle.VosPatientBreastFeeding != null)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(vosBundle.VosPatientBreastFeeding));
      }

      // The collections are iterated without null checks, so the bundle must supply them non-null,
      // though they may be empty; each item goes through the same dispatcher, which adds its own
      // heading per failing item.
      foreach (var item in vosBundle.VosDocumentReferences)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      foreach (var item in vosBundle.VosPatientAllergyIntolerances)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      foreach (var item in vosBundle.VosPatientConditions)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      foreach (var item in vosBundle.VosMedicationRequests)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      foreach (var item in vosBundle.VosMedications)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      foreach (var item in vosBundle.VosMedicationStatements)
      {
        strError.Append(VosBundlePvsVosOptionalEntitiesValidation(item));
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Convenience overload for every entity except the practitioner role; the flag is read only in
    /// the VosPractitionerRole case, so passing false changes nothing for the other types.
    /// </summary>
    private static string VosBundlePvsVosOptionalEntitiesValidation(VosEntity item)
    {
      return VosBundlePvsVosOptionalEntitiesValidation(item, false);
    }

    private static string VosBundlePvsVosOptionalEntitiesValidation(VosEntity item, bool isNationalCostUnitType)
    {
      var strError = new StringBuilder();

      var strResult = "";

      // Dispatch uses the runtime class name as a string rather than a type pattern: a subclass,
      // or a class with another name, matches no case and yields null with no validation at all.
      // Every case has the same shape: IsEmpty gives a 'not found' line, otherwise the typed
      // validator's result is placed under a German heading.
      switch (item.GetType().Name)
      {
        case "VosPractitionerRole":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Practitioner Rolle Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              // This is the only case that uses isNationalCostUnitType.
              strResult = VosPractitionerRoleValidation(item as VosPractitionerRole, isNationalCostUnitType);

              if (!string.IsNullOrEmpty(strResult))
              {
                strError.Append("Behandler Rolle:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosPatient":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientValidation(item as VosPatient);

              if (!string.IsNullOrEmpty(strResult))
              {
                strError.Append("Patient:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosCoverage":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Kostenträger Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosCoverageValidation(item as VosCoverage);

              if (!string.IsNullOrEmpty(strResult))
              {
                strError.Append("Kostenträger:" + Environment.NewLine + strResult);
              }
            }
          }
          break;
        case "VosObservationWeight":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Gewicht Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              // All observation cases delegate to validators built on
              // VosPatientObservationValidation, so each also gets the shared status and patient
              // identifier checks.
              strResult = VosPatientWeightValidation(item as VosObservationWeight);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Gewicht:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosObservationHeight":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Körpergröße Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientHeightValidation(item as VosObservationHeight);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Körpergröße:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosObservationCreatinineValue":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Kreatininwert Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientCreatineValueValidation(item as VosObservationCreatinineValue);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Kreatininwert:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosObservationPregnant":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Schwanger Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientPregnantValidation(item as VosObservationPregnant);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Schwanger:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosObservationBreastFeeding":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Stillend Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientBreastFeedingValidation(item as VosObservationBreastFeeding);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Stillend:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosDocumentReference":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Dokument Referenz Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosDocumentReferenceValidation(item as VosDocumentReference);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Dokument Referenz:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosAllergyIntolerance":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Allergie Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientAllergyIntoleranceValidation(item as VosAllergyIntolerance);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Allergie:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosCondition":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Patient Diagnose Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosPatientConditionValidation(item as VosCondition);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Diagnose:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosMedication":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Medikament Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosMedicationValidation(item as VosMedication);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Medikament:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosMedicationRequest":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Rezept Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              strResult = VosMedicationRequestValidation(item as VosMedicationRequest);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Rezept:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
        case "VosMedicationStatement":
          {
            if (item.IsEmpty)
            {
              strError.Append("Die Dosirung Daten wurden nicht gefunden." + Environment.NewLine);
            }
            else
            {
              // The null guard in VosMedicationStatementValidation is never reached from here,
              // because item.IsEmpty has already been read.
              strResult = VosMedicationStatementValidation(item as VosMedicationStatement);

              if (!String.IsNullOrEmpty(strResult))
              {
                strError.Append("Dosirung:" + Environment.NewLine + strResult);
              }
            }
          }

          break;
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    private static string VosBundlePvsVosRequiredEntitiesValidation(VosBundlePvsVos vosBundle)
    {
      // The responsible practitioner is required only when at least one entry in VosPractitioners
      // has the qualification DoctorInTraining or DoctorAsRepresentative; comparing FirstOrDefault
      // with null works like Any with the same predicate.
      bool mustVosPractitionerResponsibleValidate()
      {
        return vosBundle.VosPractitioners.FirstOrDefault(practitioner => practitioner.QualificationType.EqualsAny(
          VosPractitionerQualificationType.DoctorInTraining,
          VosPractitionerQualificationType.DoctorAsRepresentative
        )) != null;
      }

      var strError = new StringBuilder();

      if (mustVosPractitionerResponsibleValidate())
      {
        // When it is required, a null or empty responsible practitioner gives one combined line;
        // otherwise its full practitioner validation is nested under the heading.
        if (vosBundle.VosPractitionerResponsible == null || vosBundle.VosPractitionerResponsible.IsEmpty)
        {
          strError.Append("Verantwortlicher Behandler:Die Practitioner Daten wurden nicht gefunden." + Environment.NewLine);
        }
        else
        {
          var tmp = VosPractitionerValidation(vosBundle.VosPractitionerResponsible);

          if (!tmp.IsNullOrEmpty())
          {
            strError.Append("Verantwortlicher Behandler:" + Environment.NewLine + tmp);
          }
        }
      }

      // The issuing practitioner is always required, with the same null-or-empty test and the same
      // nested validation.
      if (vosBundle.VosPractitionerIssuing == null || vosBundle.VosPractitionerIssuing.IsEmpty)
      {
        strError.Append("Ausstellender Behandler:Die Practitioner Daten wurden nicht gefunden." + Environment.NewLine);
      }
      else
      {
        var tmp = VosPractitionerValidation(vosBundle.VosPractitionerIssuing);

        if (!tmp.IsNullOrEmpty())
        {
          strError.Append("Ausstellender Behandler:" + Environment.NewLine + tmp);
        }
      }

      // Organization, device and user are dereferenced without null checks, so the bundle must
      // always supply these objects; only their IsEmpty state decides whether data is missing.
      if (vosBundle.VosOrganization.IsEmpty)
      {
        strError.Append("Die Betriebsstätte Daten wurden nicht gefunden." + Environment.NewLine);
      }
      else
      {
        var tmp = VosOrganizationValidation(vosBundle.VosOrganization);

        if (!tmp.IsNullOrEmpty())
        {
          strError.Append("Betriebsstätte:" + Environment.NewLine + tmp);
        }
      }

      // The device is only tested for emptiness; none of its fields is validated here.
      if (vosBundle.VosDevice.IsEmpty)
      {
        strError.Append("Die System Daten wurden nicht gefunden." + Environment.NewLine);
      }

      if (vosBundle.VosUserPrimarySystem.IsEmpty)
      {
        strError.Append("Die Anwender Daten wurden nicht gefunden." + Environment.NewLine);
      }
      else
      {
        var tmp = VosUserPrimarySystemValidation(vosBundle.VosUserPrimarySystem);

        if (!tmp.IsNullOrEmpty())
        {
          strError.Append("Anwender:" + Environment.NewLine + tmp);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPractitionerRole">VosPractitionerRole</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPractitionerRoleValidation(VosPractitionerRole vosPractitionerRole)
    {
      // Convenience overload that treats the cost unit type as not national, so a FlagState of
      // None is never reported as missing, although an ASV number is still rejected in that case.
      return VosPractitionerRoleValidation(vosPractitionerRole, false);

    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPractitionerRole">VosPractitionerRole</param>
    /// <param name="isNationalCostUnitType">isNationalCostUnitType</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPractitionerRoleValidation(VosPractitionerRole vosPractitionerRole, bool isNationalCostUnitType)
    {
      var strError = new StringBuilder();

      if (!DataValidation.Mandatory(vosPractitionerRole.PractitionerReference))
      {
        strError.Append("Behandler Referenz wurde nicht gefunden." + Environment.NewLine);
      }

      // Both sides are plain bools, so & gives the same result as && here. A None flag state is an
      // error only for national cost unit types; otherwise it falls into the else branch and is
      // handled like any non-ASV state. Example: None, isNationalCostUnitType false and an ASV
      // number set give the 'Es darf keine ASV-Teamnummer' line.
      if (vosPractitionerRole.FlagState == VosFlagState.None & isNationalCostUnitType)
      {
        strError.Append("Kennzeichen Status wurde nicht gefunden." + Environment.NewLine);
      }
      else
      {
        if (vosPractitionerRole.FlagState == VosFlagState.ASV)
        {
          if (!DataValidation.Mandatory(vosPractitionerRole.AsvNumber))
          {
            strError.Append("Eine ASV-Teamnummer muss vorhanden sein." + Environment.NewLine);
          }
        }
        else
        {
          if (DataValidation.Mandatory(vosPractitionerRole.AsvNumber))
          {
            strError.Append("Es darf keine ASV-Teamnummer angegeben sein." + Environment.NewLine);
          }
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosOrganization">VosOrganization</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosOrganizationValidation(VosOrganization vosOrganization)
    {
      var strError = new StringBuilder();

      // As with the LANR, a missing BSNR is not also reported as invalid, and DataValidation.Bsnr
      // only sees a value that is present.
      if (!DataValidation.Mandatory(vosOrganization.Bsnr))
      {
        strError.Append("BSNR wurde nicht gefunden." + Environment.NewLine);
      }
      else if (!DataValidation.Bsnr(vosOrganization.Bsnr))
      {
        strError.Append("BSNR ist ungültig." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosOrganization.Name))
      {
        strError.Append("Name wurde nicht gefunden." + Environment.NewLine);
      }

      // An empty address is reported as missing; a filled one goes through VosAddressValidation,
      // whose lines are appended without a heading and followed by an extra blank line.
      if (vosOrganization.Address.IsEmpty)
      {
        strError.Append("Adresse wurde nicht gefunden." + Environment.NewLine);
      }
      else
      {
        var tmp = VosAddressValidation(vosOrganization.Address);

        if (!tmp.IsNullOrEmpty())
        {
          strError.Append(tmp + Environment.NewLine);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosUserPrimarySystem">VosUserPrimarySystem</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosUserPrimarySystemValidation(VosUserPrimarySystem vosUserPrimarySystem)
    {
      var strError = new StringBuilder();

      // The user identifier is required only once a primary system URL is given; without a URL
      // nothing is checked and the method returns null.
      if (DataValidation.Mandatory(vosUserPrimarySystem.PrimarySystemUrl))
      {
        if (!DataValidation.Mandatory(vosUserPrimarySystem.PrimarySystemIdentifier))
        {
          strError.Append("AnwenderId wurde nicht gefunden." + Environment.NewLine);
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosHumanName">VosHumanName</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosHumanNameValidation(VosHumanName vosHumanName)
    {
      var strError = new StringBuilder();

      // Only the name's Text is checked; first and last names are not looked at here.
      if (!DataValidation.Mandatory(vosHumanName.Text))
      {
        strError.Append("Name wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatient">VosPatient</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientValidation(VosPatient vosPatient)
    {
      var strError = new StringBuilder();

      // The patient identifier, last name and birthday go through DataValidation.Mandatory, while
      // first names are tested with Any, which counts entries and ignores their content;
      // HumanName.FirstNames must therefore not be null.
      if (!DataValidation.Mandatory(vosPatient.PatientIdentifierValue))
      {
        strError.Append("Patient Identiefer wurde nicht gefunden." + Environment.NewLine);
      }

      if (!vosPatient.HumanName.FirstNames.Any())
      {
        strError.Append("Vorname wurde nicht gefunden." + Environment.NewLine);
      }

      if (!DataValidation.Mandatory(vosPatient.HumanName.LastName))
      {
        strError.Append("Nachname wurde nicht gefunden." + Environment.NewLine);
      }

      // Presence is tested on BirthdayFhir, and the format check then reads Birthday; the format
      // message echoes BirthdayFhir and lists the accepted patterns year, year-month and full
      // date.
      if (!DataValidation.Mandatory(vosPatient.BirthdayFhir))
      {
        strError.Append("Geburtsdatum wurde nicht gefunden." + Environment.NewLine);
      }
      else if (!DataValidation.Birthday(vosPatient.Birthday))
      {
        strError.Append(string.Format("Geburtsdatum {0} entspricht keinem gültigem Format (JJJJ , JJJJ-MM, JJJJ-MM-DD)", vosPatient.BirthdayFhir) + Environment.NewLine);
      }

      // The patient's address is only tested for emptiness; VosAddressValidation is not applied to
      // it, unlike the organization's address.
      if (vosPatient.Address.IsEmpty)
      {
        strError.Append("Adresse wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientWeight">VosPatientWeight</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientWeightValidation(VosObservationWeight vosPatientWeight)
    {
      var strError = new StringBuilder();

      // The shared observation checks come first, and their null result appends nothing; the
      // weight-specific value and unit checks follow.
      strError.Append(VosPatientObservationValidation(vosPatientWeight));

      if (vosPatientWeight.Value == null)
      {
        strError.Append("Wert wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosPatientWeight.Unit == VosObservationWeightUnit.None)
      {
        strError.Append("Einheit wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientHeight">VosPatientHeight</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientHeightValidation(VosObservationHeight vosPatientHeight)
    {
      var strError = new StringBuilder();

      // Height follows the weight pattern: shared checks first, then a null value and a None unit
      // are each reported.
      strError.Append(VosPatientObservationValidation(vosPatientHeight));

      if (vosPatientHeight.Value == null)
      {
        strError.Append("Wert wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosPatientHeight.Unit == VosObservationHeightUnit.None)
      {
        strError.Append("Einheit wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientCreatineValue">VosObservationCreatinineValue</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientCreatineValueValidation(VosObservationCreatinineValue vosPatientCreatineValue)
    {
      var strError = new StringBuilder();

      // Creatinine has no unit check; only the shared checks and a null value are reported.
      strError.Append(VosPatientObservationValidation(vosPatientCreatineValue));

      if (vosPatientCreatineValue.Value == null)
      {
        strError.Append("Wert wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientPregnant">VosObservationPregnant</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientPregnantValidation(VosObservationPregnant vosPatientPregnant)
    {
      // Pregnancy has no fields of its own to check, so the result is exactly the shared
      // observation result, null when status and patient identifier are set.
      return VosPatientObservationValidation(vosPatientPregnant);
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosPatientBreastFeeding">VosPatientBreastFeeding</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosPatientBreastFeedingValidation(VosObservationBreastFeeding vosPatientBreastFeeding)
    {
      // Breastfeeding likewise returns only the shared observation result.
      return VosPatientObservationValidation(vosPatientBreastFeeding);
    }

    /// <summary>
    /// Generic over unit and value types so that every VosObservation subtype shares these two
    /// checks: State must not be None and PatientIdentifier must not be empty. It returns null on
    /// success, so callers can append the result directly.
    /// </summary>
    private static string VosPatientObservationValidation<TUnit, TValue>(VosObservation<TUnit, TValue> vosPatientObservation)
    {
      var strError = new StringBuilder();

      if (vosPatientObservation.State == VosObservationState.None)
      {
        strError.Append("Status wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosPatientObservation.PatientIdentifier.IsNullOrEmpty())
      {
        strError.Append("Patient Identifier wurde nicht gefunden." + Environment.NewLine);
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }

    /// <summary>
    /// Gibt fehlende Pflichtdaten als textuelle Fehlerbeschreibung zurück
    /// </summary>
    /// <param name="vosBundleVosPvs">VosBundleVosPvs</param>
    /// <returns>leer gdw kein Datenfehler vorliegt</returns>
    public static string VosBundleVosPvsValidation(VosBundleVosPvs vosBundleVosPvs)
    {
      var strError = new StringBuilder();

      // The bundle identifier and the KBV check number are required on their own, whatever the
      // entries contain.
      if (vosBundleVosPvs.BundlePvsVosIdentifier.IsNullOrEmpty())
      {
        strError.Append("AufrufBundle-Identifier wurde nicht gefunden." + Environment.NewLine);
      }

      if (vosBundleVosPvs.DeviceNashipCheckNumber.IsNullOrEmpty())
      {
        strError.Append("KBV-Prüfnummer wurde nicht gefunden." + Environment.NewLine);
      }

      // At least one entry in any of the four collections is required; when all four are empty,
      // only this message is added and no item is validated.
      if (!vosBundleVosPvs.DocumentReferences.Any()
        && !vosBundleVosPvs.Medications.Any()
        && !vosBundleVosPvs.MedicationRequests.Any()
        && !vosBundleVosPvs.MedicationStatements.Any())
      {
        strError.Append("Eintrage wurden nicht gefunden." + Environment.NewLine);
      }
      else
      {
        // Each counter numbers only the failing items of its category, not their position.
        // Example: three documents where only the second and third fail get the headings Dokument1
        // and Dokument2, and each failing block is followed by an extra blank line.
        var intCount1 = 0;
        var intCount2 = 0;
        var intCount3 = 0;
        var intCount4 = 0;

        // Categories are reported in a fixed order, documents, requests, medications and then
        // statements, whatever order the bundle uses.
        foreach (var item in vosBundleVosPvs.DocumentReferences)
        {
          var tmp = VosDocumentReferenceValidation(item);

          if (!tmp.IsNullOrEmpty())
          {
            intCount1 += 1;
            strError.Append($"Dokument{intCount1}{Environment.NewLine}");
            strError.Append(tmp + Environment.NewLine);
          }
        }

        foreach (var item in vosBundleVosPvs.MedicationRequests)
        {
          var tmp = VosMedicationRequestValidation(item);

          if (!tmp.IsNullOrEmpty())
          {
            intCount2 += 1;
            strError.Append($"Rezept{intCount2}{Environment.NewLine}");
            strError.Append(tmp + Environment.NewLine);
          }
        }

        foreach (var item in vosBundleVosPvs.Medications)
        {
          var tmp = VosMedicationValidation(item);

          if (!tmp.IsNullOrEmpty())
          {
            intCount3 += 1;
            strError.Append($"Medikament{intCount3}{Environment.NewLine}");
            strError.Append(tmp + Environment.NewLine);
          }
        }

        foreach (var item in vosBundleVosPvs.MedicationStatements)
        {
          // VosMedicationStatementValidation returns null for a null entry, so null statements
          // count as valid here and take no number.
          var tmp = VosMedicationStatementValidation(item);

          if (!tmp.IsNullOrEmpty())
          {
            intCount4 += 1;
            strError.Append($"Dosirung{intCount4}{Environment.NewLine}");
            strError.Append(tmp + Environment.NewLine);
          }
        }
      }

      if (strError.Length > 0)
      {
        return strError.ToString();
      }

      return null;
    }
  }
}
