/*
 * Holds a dosage as a quantity paired with an optional FHIR event timing.
 */
using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities.R4.Base;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosDosage : VosEntity
    {
        private const string SystemUrlDosageUnit = "https://fhir.kbv.de/CodeSystem/KBV_CS_SFHIR_BMP_DOSIEREINHEIT";
        private const string CodeDosageUnit = "1";
        private const string UnitDosageUnit = "Stück";
        
        public VosQuantity Quantity { get; set; }
        public Timing.EventTiming? Timing { get; set; }

        /// <summary>
        /// Pre-fills Quantity with unit code 1, "Stück", in the dose-unit code system, so callers
        /// usually set only Quantity.Value. Assigning a new VosQuantity drops these defaults.
        /// </summary>
        public VosDosage()
        {
            Quantity = new VosQuantity()
            {
                Code = CodeDosageUnit,
                System = SystemUrlDosageUnit,
                Unit = UnitDosageUnit,
            };
        }
    }
}
