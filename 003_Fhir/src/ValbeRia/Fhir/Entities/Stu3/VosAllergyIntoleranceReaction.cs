/*
 * Models one reaction of an allergy intolerance entry, holding a substance subelement that the
 * constructor creates so callers can fill it at once.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    using Newtonsoft.Json;
    using GalsavanFramework;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;
    using ValbeRia.Fhir.Entities.Stu3.Base;
    using ValbeRia.Localization;

    public class VosAllergyIntoleranceReaction : VosEntity
    {
        public static string TextManifestation
        {
            get
            {
                // Returns the same fixed literal on every read, shared by all reactions rather
                // than set per instance.
                return "nicht notwendig";
            }
        }

        /// <summary>
        /// Gets or sets the substance subelement.
        /// </summary>
        public VosAllergyIntoleranceReactionSubstance Substance { get; set; }

        public VosAllergyIntoleranceReaction()
        {
            // Substance is non-null after construction, though its setter can still replace it
            // with null.
            this.Substance = new VosAllergyIntoleranceReactionSubstance();
        }
    }
}
