/*
 * Converts FHIR R4 Medication resources into the program's own medication entities, for the PZN
 * kind and the Diga kind. VosMedicationPZN builds on the result of VosMedicationFreeText for the
 * same resource and then adds the norm size, the packaging-size amount, the ingredients, the PZN
 * code with trade name, and the dosage form. It calls the private VosIngredient helper once for
 * each ingredient. VosMedicationDiga keeps only the id and the PZN code. Both public methods wrap
 * any failure in an exception whose message names the resource id.
 */
using Hl7.Fhir.Model;
using System;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Helper;
using Medication = Hl7.Fhir.Model.Medication;

namespace ValbeRia.Fhir
{
    public partial class FhirR4EntityConverter
    {
        
        /// <summary>
        /// Starts from the free-text conversion and fills in each PZN-specific field only when its
        /// source element is present, so a missing element leaves that field as the constructor set
        /// it.
        /// </summary>
        public VosMedicationPZN VosMedicationPZN(Medication fhirMedication)
        {
            try
            {
                GalsavanRatio galsavanRatio = null;

                var galsavanMedication = new GalsavanMedicationPZN(VosMedicationFreeText(fhirMedication));

                // Extensions & Amount (Ratio) konvertieren
                if (fhirMedication.Extension?.Any(elem => elem.Url == Entities.R4.VosMedicationFreeText.ExtensionUrlNormSize) == true)
                {
                    // Takes the first extension with the norm-size URL. If its value is not a
                    // Code, the cast yields null and NormSize stays unset.
                    var extNormSize = fhirMedication.Extension.First(elem => elem.Url == Entities.R4.VosMedicationFreeText.ExtensionUrlNormSize).Value as Code;
                    // Checking IsDefined first means Enum.Parse only sees a string that matches an
                    // enum member name, so an unknown code is skipped instead of throwing.
                    if (extNormSize != null && Enum.IsDefined(typeof(GalsavanMedicationNormSize), extNormSize.Value))
                    {
                        galsavanMedication.NormSize = (GalsavanMedicationNormSize)Enum.Parse(typeof(GalsavanMedicationNormSize), extNormSize.Value);
                    }
                }
                // Only a packaging-size extension whose value is a non-empty FhirString counts.
                // The numerator's own Value is never read; the amount text comes from this
                // extension.
                if (fhirMedication.Amount?.Numerator?.Extension?.Any(elem => elem.Url == Entities.R4.VosMedicationPZN.ExtensionUrlPackagingSize && !((elem.Value as FhirString)?.ToString()).IsNullOrEmpty()) == true)
                {
                    var extPackagingSize = fhirMedication.Amount.Numerator.Extension.First(elem => elem.Url == Entities.R4.VosMedicationPZN.ExtensionUrlPackagingSize && !((elem.Value as FhirString)?.ToString()).IsNullOrEmpty()).Value as FhirString;
                    galsavanRatio = new GalsavanRatio()
                    {
                        Numerator = new GalsavanQuantity()
                        {
                            Code = fhirMedication.Amount.Numerator.Code,
                            Unit = fhirMedication.Amount.Numerator.Unit,
                            Value = extPackagingSize?.ToString()
                        }
                    };

                    // The denominator is not copied. HasDenominator only records whether its value
                    // equals GalsavanRatio.DenominatorFixedValue, and it stays false for any other
                    // value or a missing denominator.
                    if (fhirMedication.Amount?.Denominator?.Value == GalsavanRatio.DenominatorFixedValue)
                    {
                        galsavanRatio ??= new GalsavanRatio();
                        galsavanRatio.HasDenominator = true;
                    }

                    // Amount is only assigned inside this branch, so a resource without a usable
                    // packaging-size extension gets no amount at all, even if it has a
                    // denominator.
                    galsavanMedication.Amount = galsavanRatio;
                }

                //Ingredients
                if (fhirMedication.Ingredient?.Any() == true)
                {
                    // A new list is created only when the resource has at least one ingredient.
                    // Each ingredient is converted in input order.
                    galsavanMedication.Ingredients = [];
                    foreach (var fhirIngredientComponent in fhirMedication.Ingredient)
                    {
                        galsavanMedication.Ingredients.Add(VosIngredient(fhirIngredientComponent));
                    }
                }

                //Bezeichung Medikament (ist in PZN und FreeText identisch)
                if (fhirMedication.Code?.Coding.Any(elem => elem.System == Entities.R4.VosMedicationPZN.SystemUrlPZN) == true)
                {
                    // Uses the first coding whose system is the PZN URL. TradeName is taken from
                    // Code.Text only in this case, so a resource without a PZN coding keeps
                    // whatever trade name the free-text step set.
                    galsavanMedication.PZN =
                        fhirMedication.Code.Coding.First(elem =>
                            elem.System == Entities.R4.VosMedicationPZN.SystemUrlPZN).Code;
                    galsavanMedication.TradeName = fhirMedication.Code.Text;
                }

                //FormCode
                if (fhirMedication.Form?.Coding?.Any(elem => elem.System == Entities.R4.VosMedicationPZN.SystemUrlDosageForm && !elem.Code.IsNullOrEmpty()) == true)
                {
                    // Uses the first dosage-form coding that has a non-empty code, skipping
                    // earlier ones with the right system but an empty code.
                    galsavanMedication.Form = fhirMedication.Form?.Coding?.First(elem => elem.System == Entities.R4.VosMedicationPZN.SystemUrlDosageForm && !elem.Code.IsNullOrEmpty()).Code;
                }

                return galsavanMedication;
            }
            catch (Exception ex)
            {
                // Keeps the original exception as the inner exception. The null-conditional on Id
                // lets a null input still produce this message.
                throw new Exception($"Beim Konvertieren von fhirMedication (ID = {fhirMedication?.Id}) in GalsavanMedicationPZN ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }

        /// <summary>
        /// Reads only the id and the PZN coding; trade name, amount, ingredients and form are not
        /// converted for this kind.
        /// </summary>
        public VosMedicationDiga VosMedicationDiga(Medication fhirMedication)
        {
            try
            {
                var galsavanMedication = new GalsavanMedicationDiga()
                {
                    Identifier = fhirMedication.Id,
                    IsLoaded = true,
                };

                //Bezeichung Medikament (ist in PZN und FreeText identisch)
                if (fhirMedication.Code?.Coding.Any(elem => elem.System == Entities.R4.VosMedicationPZN.SystemUrlPZN) == true)
                {
                    galsavanMedication.PZN =
                        fhirMedication.Code.Coding.First(elem =>
                            elem.System == Entities.R4.VosMedicationPZN.SystemUrlPZN).Code;
                }

                return galsavanMedication;
            }
            catch (Exception ex)
            {
                throw new Exception($"Beim Konvertieren von fhirMedication (ID = {fhirMedication?.Id}) in GalsavanMedicationDiga ist ein Fehler aufgetreten:{Environment.NewLine}{ex.Message}", ex);
            }
        }

        #region Helper

        /// <summary>
        /// Always returns a new ingredient. Strength is set only when the numerator has both a
        /// non-empty code and a non-empty unit.
        /// </summary>
        private VosIngredient VosIngredient(Medication.IngredientComponent fhirIngredientComponent)
        {
            var galsavanIngredient = new GalsavanIngredient();

            //Strength - Ratio
            if (fhirIngredientComponent.Strength?.Numerator?.Code.IsNullOrEmpty() == false)
            {
                //Pflichtfeld für relevante Daten im GalsavanIngredient 
                if (fhirIngredientComponent.Strength?.Numerator?.Unit.IsNullOrEmpty() == false)
                {
                    galsavanIngredient.Strength = new GalsavanRatio()
                    {
                        Numerator = new GalsavanQuantity()
                        {
                            Code = fhirIngredientComponent.Strength?.Numerator?.Code,
                            Unit = fhirIngredientComponent.Strength?.Numerator?.Unit,
                            Value = fhirIngredientComponent.Strength?.Numerator?.Value.ToString()
                        },
                        HasDenominator = fhirIngredientComponent.Strength?.Denominator?.Value == GalsavanRatio.DenominatorFixedValue
                    };
                }
            }

            //Item - CodeableConcept
            if (fhirIngredientComponent.Item is CodeableConcept codeableConcept)
            {
                // Takes the first coding whose system is either the ASK URL or the PZN URL, in
                // list order with no preference between them. For codings [PZN 123, ASK 456] the
                // result is "123".
                galsavanIngredient.ItemCode = codeableConcept.Coding.FirstOrDefault(elem => 
                    elem.System == Entities.R4.Helper.VosIngredient.SystemUrlAskCode || elem.System == Entities.R4.VosMedicationPZN.SystemUrlPZN)?.Code;
                // An empty Text is stored as null so that later checks only need to test for null.
                galsavanIngredient.ItemText = codeableConcept.Text.IsNullOrEmpty() ? null : codeableConcept.Text;
            }

            return galsavanIngredient;
        }

        #endregion
    }
}
