/*
 * Holds a coded quantity. Value is kept as a string, not a number, next to its code, unit and
 * system.
 */
using GalsavanFramework;
using ValbeRia.Fhir.Entities.R4.Base;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosQuantity : VosEntity
    {
        public string Code { get; set; }
        public string Unit { get; set; }
        public string Value { get; set; }
        public string System { get; set; }
        
        /// <summary>
        /// All four members go into the hash, so it changes whenever any of them changes.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(Code, Unit, Value, System);
        }
    }
}
