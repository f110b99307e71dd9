namespace ValbeRia.Fhir.Entities.Stu3
{
    using System.Collections.ObjectModel;
    using GalsavanFramework;
    using GalsavanFramework.Extensions;
    using ValbeRia.Data;
    using ValbeRia.Fhir.Entities.Stu3.Base;

    /// <summary>
    /// The substance behind a reaction, identified by any number of ATC and PZN codes and a free
    /// text.
    /// </summary>
    public class VosAllergyIntoleranceReactionSubstance : VosEntity
    {
        /// <summary>
        /// Gets or sets value for the ATC element. Optional, repeatable
        /// </summary>
        public ObservableCollection<string>? AtcCollection { get; set; }

        /// <summary>
        /// Gets or sets value for the PZN element. Optional, repeatable
        /// </summary>
        public ObservableCollection<string>? PznCollection { get; set; }

        /// <summary>
        /// Gets or sets the text element.
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// Both code lists start empty rather than null, though their type allows null.
        /// </summary>
        public VosAllergyIntoleranceReactionSubstance()
        {
            this.AtcCollection = new ObservableCollection<string>();
            this.PznCollection = new ObservableCollection<string>();
        }
    }
}
