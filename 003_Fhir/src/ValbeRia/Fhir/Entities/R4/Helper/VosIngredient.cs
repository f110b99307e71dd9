/*
 * Holds one ingredient, identified by item code, system and text, with its strength as a ratio and
 * the code system URL for ask codes.
 */
using GalsavanFramework;
using ValbeRia.Fhir.Entities.R4.Base;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosIngredient : VosEntity
    {
        public static string SystemUrlAskCode => "http://fhir.de/CodeSystem/ask";
        public string ItemCode { get; set; }
        public string ItemSystem { get; set; }
        public string ItemText { get; set; }
        public VosRatio Strength { get; set; }

        /// <summary>
        /// A null Strength adds 0 in place of its hash, so an ingredient without strength still
        /// hashes without throwing.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(ItemCode, ItemSystem, ItemText, Strength?.GetHashCode() ?? 0);
        }
    }
}
