/*
 * Holds a ratio of two quantities, with a flag for whether a denominator is present and a shared
 * fixed denominator value of 1.
 */
using Newtonsoft.Json;
using GalsavanFramework;
using ValbeRia.Fhir.Entities.R4.Base;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosRatio : VosEntity
    {
        /// <summary>
        /// Static and mutable, so a change affects every ratio in the process.
        /// </summary>
        [JsonIgnore]
        public static decimal DenominatorFixedValue = 1M;

        public VosQuantity Numerator { get; set; }
        public VosQuantity Denominator { get; set; }
        public bool HasDenominator { get; set; }
        
        /// <summary>
        /// HasDenominator is hashed on its own, so two ratios with equal quantities but different
        /// flags hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(Numerator?.GetHashCode(), Denominator?.GetHashCode(), HasDenominator);
        }
    }
}
