using Newtonsoft.Json;

using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4
{
    /// <summary>
    /// Adds only ExternalIdentifier to the members inherited from VosEntity.
    /// </summary>
    public class VosEntry : VosEntity
    {
        /// <summary>
        /// Zu Abwärtskompatibilität tragen wir die IDs der ersten Datenbank des Backend
        /// </summary>
        public string ExternalIdentifier { get; set; }

        public VosEntry() : base() { }
    }
}
