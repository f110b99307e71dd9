/*
 * Medication entry identified by a PZN. It extends the free-text entry with trade name, norm size,
 * amount, ingredients and Avp, and adds its own profile and category constants. A copy constructor
 * lifts an existing free-text entry into this type. GetHashCode layers these fields on top of the
 * base hash.
 */
using Hl7.Fhir.Model;
using Newtonsoft.Json;

using System.Collections.ObjectModel;

using GalsavanFramework;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities.Helper;
using ValbeRia.Fhir.Entities.R4.Converter;
using ValbeRia.Fhir.Entities.R4.Helper;
using ValbeRia.Fhir.Helper;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// This entry is used for medications identified by a PZN
    /// </summary>
    public class VosMedicationPZN : VosMedicationFreeText
    {
        public static string ExtensionUrlPackagingSize => "https://fhir.kbv.de/StructureDefinition/KBV_EX_ERP_Medication_PackagingSize";
        public override string Profile => $"https://fhir.kbv.de/StructureDefinition/KBV_PR_VoS_Medication_PZN";
        public static string SystemUrlPZN => "http://fhir.de/CodeSystem/ifa/pzn";
        public static string SystemUrlDosageForm => "https://fhir.kbv.de/CodeSystem/KBV_CS_SFHIR_KBV_DARREICHUNGSFORM";
        public static string ExtensionUrlCategory => "https://fhir.kbv.de/StructureDefinition/KBV_EX_Base_Medication_Type";
        public static string SystemUrlCategory => "http://snomed.info/sct";
        public static string VersionCategory => "http://snomed.info/sct/900000000000207008/version/20220331";
        public static string CodeCategory => "763158003";
        public static string DisplayCategory => "Medicinal product (product)";

        /// <summary>
        /// Our Name/Description
        /// </summary>
        public string TradeName { get; set; }
        /// <summary>
        /// VosMedicationDiga hides this with its own PZN declared with new, so which value is read
        /// depends on the static type of the variable.
        /// </summary>
        public string PZN { get; set; }
        public VosMedicationNormSize NormSize { get; set; }
        public VosRatio Amount { get; set; }
        public ObservableCollection<VosIngredient> Ingredients { get; set; }
        public decimal? Avp { get; set; }

        /// <summary>
        /// Starts from the base hash, and Amount is read through ?. so null is allowed. Avp is left
        /// out. Ingredients is XORed in without regard to order, so it must not be null.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = CSharp.GetHashCode(base.GetHashCode(), TradeName, PZN, NormSize, Amount?.GetHashCode());
            foreach (var item in Ingredients)
            {
                hashCode ^= item != null ? item.GetHashCode() : 0;
            }

            return hashCode;
        }

        public VosMedicationPZN() : base()
        {
            Ingredients = new ObservableCollection<VosIngredient>();
        }

        /// <summary>
        /// Copies Identifier and the five general fields only. HMV fields and ExternalIdentifier
        /// are not carried over, and Profile becomes the PZN one because of the new type.
        /// </summary>
        public VosMedicationPZN(VosMedicationFreeText vosMedicationFreeText) : this()
        {
            this.Identifier = vosMedicationFreeText.Identifier;
            this.MedicationCategoryCode = vosMedicationFreeText.MedicationCategoryCode;
            this.IsMedicationVaccine = vosMedicationFreeText.IsMedicationVaccine;
            this.IsOverTheCounter = vosMedicationFreeText.IsOverTheCounter;
            this.Description = vosMedicationFreeText.Description;
            this.Form = vosMedicationFreeText.Form;
        }
    }
}
