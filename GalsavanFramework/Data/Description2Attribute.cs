using System;

namespace GalsavanFramework.Data
{
    /// <summary>
    /// Eine zweite Beschreibung eines Wertes (z. B. ein Kürzel neben der Beschreibung).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Description2Attribute : Attribute
    {
        public string Description { get; }

        public Description2Attribute(string description)
        {
            Description = description;
        }
    }
}
