/*
 * Holds one medication ingredient with its name, ATC code, potency and drug release rate. Each
 * rate part is backed by a field that falls back to a fixed default when unset. Two display
 * strings are built from value and unit.
 */
using ValbeRia.Fhir.Entities.Stu3.Base;
using GalsavanFramework.Extensions;
using Newtonsoft.Json;

namespace ValbeRia.Fhir.Entities.Stu3
{
    public class VosMedicationIngredient : VosEntity
    {
        private decimal? _DrugReleaseRateValue;
        private string _DrugReleaseRateUnit;
        private string _DrugReleaseRateCode;

        public string Name { get; set; }
        public string AtcCode { get; set; }
        public decimal? PotencyValue { get; set; }
        public string PotencyUnit { get; set; }
        public string PotencyCode { get; set; }
        /// <summary>
        /// The defaults are 1, Stück and 1, and assigning null or empty brings the default back.
        /// The rate getters therefore never report unset, and DrugReleaseRateOutput is never empty:
        /// an untouched ingredient gives 1 Stück.
        /// </summary>
        public decimal? DrugReleaseRateValue { get { return _DrugReleaseRateValue ?? 1; } set { _DrugReleaseRateValue = value; } }
        public string DrugReleaseRateUnit { get { return _DrugReleaseRateUnit.IsNullOrEmpty() ? "Stück" : _DrugReleaseRateUnit; } set { _DrugReleaseRateUnit = value; } }
        public string DrugReleaseRateCode { get { return _DrugReleaseRateCode.IsNullOrEmpty() ? "1" : _DrugReleaseRateCode; } set { _DrugReleaseRateCode = value; } }
        public bool? IsActive { get; set; }

        [JsonIgnore]
        public string PotencyOutput
        {
            get
            {
                var output = "";
                // Stays empty unless both value and unit are set. The value is formatted with the
                // current culture, so 2.5 and mg may render as 2,5 mg.
                if (PotencyValue.HasValue && !PotencyUnit.IsNullOrEmpty())
                {
                    output = string.Format("{0} {1}",
                        PotencyValue,
                        PotencyUnit);
                }
                return output;
            }
        }

        [JsonIgnore]
        public string DrugReleaseRateOutput
        {
            get
            {
                var output = "";
                if (DrugReleaseRateValue.HasValue && !DrugReleaseRateUnit.IsNullOrEmpty())
                {
                    output = string.Format("{0} {1}",
                        DrugReleaseRateValue,
                        DrugReleaseRateUnit);
                }
                return output;
            }
        }

        public VosMedicationIngredient()
            : base()
        {
        }
    }
}
