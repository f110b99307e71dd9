/*
 * Fills a bundle entity from an STU3 Composition and converts an STU3 Patient into a VosPatient.
 * AddCompositionToVosBundle copies the composition header, then turns the author, custodian and
 * first-section references into entity objects built only from the reference id, sorted by the
 * referenced resource type. It also reads a call context code from the subject's first extension.
 * VosPatient builds a patient marked as loaded from the id, first identifier, first name, gender,
 * birth date, first address, native language and a contract-id extension, and wraps any failure in
 * an exception that names the patient id.
 */
using System;
using System.Linq;
using Hl7.Fhir.Model;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using FhirEntities = ValbeRia.Fhir.Entities;
using Stu3Entities = ValbeRia.Fhir.Entities.Stu3;
using Stu3 = Hl7.Fhir.Model;

namespace ValbeRia.Fhir { 
  public partial class FhirStu3EntityConverter {
    /// <summary>
    /// Works on the passed bundle in place. Header fields are always overwritten, while entity
    /// slots are only set when the composition contains a matching reference, so values already on
    /// the bundle can survive.
    /// </summary>
    private void AddCompositionToVosBundle(ref Stu3Entities.VosBundlePvsVos vosBundle, Stu3.Composition composition, string fullUrl) {
      vosBundle.CompositionId = composition.Id;
      vosBundle.CompositionDate = composition.Date;
      vosBundle.CompositionTitle = composition.Title;
      vosBundle.EntryComponentFullUrl = fullUrl;
 
      //author
      foreach (var author in composition.Author) {
        // Only the first coding of the identifier type decides the author kind, and authors
        // without an identifier type are skipped. If several authors have the same kind, the last
        // one replaces the earlier ones.
        if (author.Identifier?.Type != null && author.Identifier.Type.Coding.Any()) {
          if (author.Identifier.Type.Coding[0].Code == Stu3Entities.VosBundlePvsVos.CodeAuthorTypeUserPrimarySystem) {
            vosBundle.VosUserPrimarySystem = new Stu3Entities.VosUserPrimarySystem(GetIdFromResourceReference(author));
          }
          else if (author.Identifier.Type.Coding[0].Code == "System") {
            vosBundle.VosDevice = new Stu3Entities.VosDevice(GetIdFromResourceReference(author));
          }
        }
      }
      //custodian
      if (composition.Custodian != null) {
        vosBundle.VosOrganization = new Stu3Entities.VosOrganization(GetIdFromResourceReference(composition.Custodian));
      }
      //section.entries
      if (composition.Section != null && composition.Section.Any() && composition.Section[0].Entry != null) {
        foreach (var elem in composition.Section[0].Entry) {
          // Entries are dispatched on the referenced resource type name. Single-valued slots
          // (PractitionerRole, Patient, Coverage) keep the first reference seen, or one already
          // set before the call. List slots skip duplicates by Identifier, so two entries with the
          // same reference id add only one VosPractitioner.
          switch (GetTypeNameFromResourceReference(elem)) {
            case "Practitioner":
              //den zurückgegebenen Practitioner nur hinzufügen, wenn noch nicht vorhanden
              if (!vosBundle.VosPractitioners.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosPractitioners.Add(new Stu3Entities.VosPractitioner(GetIdFromResourceReference(elem)));
              break;
            case "PractitionerRole":
              if (vosBundle.VosPractitionerRole == null) {
                vosBundle.VosPractitionerRole = new Stu3Entities.VosPractitionerRole(GetIdFromResourceReference(elem));
              }
              break;
            case "Patient":
              if (vosBundle.VosPatient == null) {
                vosBundle.VosPatient = new Stu3Entities.VosPatient(GetIdFromResourceReference(elem));
              }
              break;
            case "Coverage":
              if (vosBundle.VosCoverage == null) {
                vosBundle.VosCoverage = new Stu3Entities.VosCoverage(GetIdFromResourceReference(elem));
              }
              break;
            case "Observation":
              if (!vosBundle.VosPatientObservations.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosPatientObservations.Add(new Stu3Entities.VosObservation<object, object>(GetIdFromResourceReference(elem)));
              break;
            case "DocumentReference":
              if (!vosBundle.VosDocumentReferences.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosDocumentReferences.Add(new Stu3Entities.VosDocumentReference(GetIdFromResourceReference(elem)));
              break;
            case "AllergyIntolerance":
              if (!vosBundle.VosPatientAllergyIntolerances.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosPatientAllergyIntolerances.Add(new Stu3Entities.VosAllergyIntolerance(GetIdFromResourceReference(elem)));
              break;
            case "Condition":
              if (!vosBundle.VosPatientConditions.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosPatientConditions.Add(new Stu3Entities.VosCondition(GetIdFromResourceReference(elem)));
              break;
            case "MedicationRequest":
              if (!vosBundle.VosMedicationRequests.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosMedicationRequests.Add(new Stu3Entities.VosMedicationRequest(GetIdFromResourceReference(elem)));
              break;
            case "Medication":
              if (!vosBundle.VosMedications.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosMedications.Add(new Stu3Entities.VosMedication(GetIdFromResourceReference(elem)));
              break;
            case "MedicationStatement":
              if (!vosBundle.VosMedicationStatements.Any(elem1 => elem1.Identifier == GetIdFromResourceReference(elem)))
                vosBundle.VosMedicationStatements.Add(new Stu3Entities.VosMedicationStatement(GetIdFromResourceReference(elem)));
              break;
            // Entries of any other resource type are ignored.
            default:
              //hier nichts tun
              break;
          }
        }
      }
      // The call context is taken only from the subject's first extension, and only when that
      // extension's URL matches the call-context URL.
      if (composition.Subject?.Extension != null && composition.Subject.Extension.Any() &&
          composition.Subject.Extension[0].Url == Stu3Entities.VosBundlePvsVos.ExtensionUrlCallContext) {
        if (composition.Subject.Extension[0].Value is CodeableConcept contextConcept && contextConcept.Coding.Any()) {
          // The raw code is always stored. The enum is set only when the code is an integer that
          // FhirStartUpContext defines. For example, "3" sets it if 3 is defined, while "abc"
          // leaves FhirCallContext as it was.
          vosBundle.FhirCallContextValue = contextConcept.Coding[0].Code;
          int fhirCallContextId;
          if (int.TryParse(contextConcept.Coding[0].Code, out fhirCallContextId) && Enum.IsDefined(typeof(FhirStartUpContext), fhirCallContextId)) {
            vosBundle.FhirCallContext = (FhirStartUpContext)fhirCallContextId;
          }
        }
      }
    }


    public Stu3Entities.VosPatient VosPatient(Patient fhirPatient) {
      // Parses a FHIR date string such as YYYY, YYYY-MM or YYYY-MM-DD by fixed character
      // positions, without checking the separators. "1980-05-17" gives year 1980, month 5 and day
      // 17. "1980-13" keeps the year and drops the invalid month. The day is read only when the
      // length is exactly 10, and it is not checked against the month.
      PartialDate StringToPartialDate(string fhirPatientBirthDate) {
        var partialDate = new PartialDate();
        if (!fhirPatientBirthDate.IsNullOrEmpty()) {
          //Jahr
          if (fhirPatientBirthDate.Length >= 4) {
            int? year = fhirPatientBirthDate.Left(4).ToInt32OrNull();
            if (year.HasValue) partialDate.Year = year.Value;
          }
          //Monat
          if (fhirPatientBirthDate.Length >= 7) {
            int? month = fhirPatientBirthDate.Substring(5, 2).ToInt32OrNull();
            if (month.HasValue && month.Value >= 1 && month.Value <= 12) partialDate.Month = month.Value;
          }
          //Tag
          if (fhirPatientBirthDate.Length == 10) {
            int? day = fhirPatientBirthDate.Substring(8, 2).ToInt32OrNull();
            if (day.HasValue && day.Value >= 1 && day.Value <= 31) partialDate.Day = day.Value;
          }
        }
        return partialDate;
      }

      try {
        // Serves only as the out target of the TryParse below; its initial value is never read.
        int fhirPatientNativeLanguageCode = -10;
        var vosPatient = new Stu3Entities.VosPatient {
          Identifier = fhirPatient.Id,
          IsLoaded = true,
          PatientIdentifierValue = GetFirstFhirIdentifierValue(fhirPatient.Identifier),
          PatientIdentifierReferenceUrl = GetFirstFhirIdentifierSystem(fhirPatient.Identifier)
        };
        //ACHTUNG: nur den ersten Eintrag in der Name-Liste verwenden. Es gibt noch mehr Felder: fhirPatient.Name.Prefix, .Prefix, .Suffix
        // Bei VOS handelt es sich aber nur um einen String.
        if (fhirPatient.Name != null && fhirPatient.Name.Any()) vosPatient.HumanName = VosHumanName(fhirPatient.Name[0]);

        if (fhirPatient.Gender != null) {
          // A gender is mapped only if its numeric value also exists in VosPatientGender, because
          // the cast below relies on both enums sharing numbers.
          if (Enum.IsDefined(typeof(FhirEntities.VosPatientGender), (int)fhirPatient.Gender)) {
            // Other becomes X unless the first gender extension has the official-gender URL and a
            // coding with the matching system and code "D". In that case the gender becomes D.
            if (fhirPatient.Gender == AdministrativeGender.Other) {
              vosPatient.Gender = FhirEntities.VosPatientGender.X;
              //herausfinden, ob der gegebene Code "X" durch eine Extension im Geschlechtseintrag des fhirPatient als "D" reklassifiziert wird
              if (fhirPatient.GenderElement.Extension != null && fhirPatient.GenderElement.Extension.Any() &&
                  fhirPatient.GenderElement.Extension[0].Url == Stu3Entities.VosPatient.ExtensionUrlGenderAmtlich) {
                //"normale" Extension, also keine IsModifier-Extension
                if (fhirPatient.GenderElement.Extension[0].Value is Coding coding &&
                    coding.System == Stu3Entities.VosPatient.SystemUrlGenderAmtlich && coding.Code == "D") {
                  vosPatient.Gender = FhirEntities.VosPatientGender.D;
                }
              }
            }
            else {
              vosPatient.Gender = (FhirEntities.VosPatientGender)fhirPatient.Gender.Value;
            }
          }
        }

        // Both the parsed partial date and the raw FHIR string are kept. An empty string yields a
        // PartialDate with no parts set.
        vosPatient.Birthday = StringToPartialDate(fhirPatient.BirthDate);
        vosPatient.BirthdayFhir = fhirPatient.BirthDate;

        //ACHTUNG: im StringToProperty wurde die gesamte Logik in VosPatient verlagert, so dass es sich nur noch um die erste Address handelt
        if (fhirPatient.Address.Any()) vosPatient.Address = VosAddress(fhirPatient.Address[0]);

        //NativeLanguage befindet sich im ersten Element der Communication-Eigenschaft als CodeValue
        if (fhirPatient.Communication != null && fhirPatient.Communication.Any()) {
          // The native language comes from the first coding of the first communication entry's
          // Language.
          CodeableConcept codeableConcept = fhirPatient.Communication[0].Language;
          if (codeableConcept.Coding != null && codeableConcept.Coding.Any()
              && int.TryParse(codeableConcept.Coding[0].Code, out fhirPatientNativeLanguageCode)
              && Enum.IsDefined(typeof(Stu3Entities.VosPatientNativeLanguage), fhirPatientNativeLanguageCode)) {
            // Parsing the code string gives the same value as the integer already checked with
            // IsDefined.
            vosPatient.NativeLanguage =
              (Stu3Entities.VosPatientNativeLanguage)Enum.Parse(typeof(Stu3Entities.VosPatientNativeLanguage), codeableConcept.Coding[0].Code);
          }
        }
        if (fhirPatient.Extension != null && fhirPatient.Extension.Any()) {
          foreach (Extension fhirPatientExtension in fhirPatient.Extension) {
            // The URL comparison ignores case. Every matching extension is visited, so the last
            // FhirString value wins.
            if (fhirPatientExtension.Url.ToLower() == FhirEntities.Base.VosEntity.PatientExtensionUrlWeldelorContractId.ToLower()) {
              if (fhirPatientExtension.Value is FhirString fhirPatientExtensionValue) {
                vosPatient.WeldelorContractId = fhirPatientExtensionValue.ToString();
              }
            }
          }
        }
        return vosPatient;
      }
      catch (Exception ex) {
        // Any failure is rethrown with the patient id in the message and the original exception
        // kept as the inner exception. The null-conditional access lets the message still be built
        // when fhirPatient itself is null.
        throw new Exception("Beim Konvertieren fhirPatient (ID = " + fhirPatient?.Id + ") in vosPatient ist ein Fehler aufgetreten:"
                            + Environment.NewLine + ex.Message, ex);
      }
    }
  }
}
