/*
 * Extends TiErpPractitioner with a Telematik identifier. It offers an empty constructor for
 * deserialization and a copying constructor.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public sealed class TiPractitioner : TiErpPractitioner
    {
        /// <summary>
        /// The JSON key uses "telematikID", while TiCardInfo uses "telematikId".
        /// </summary>
        [JsonProperty("telematikID")]
        public string TelematikId { get; set; }

        public TiPractitioner()
        {
        }

        /// <summary>
        /// Copies the listed inherited fields by assignment. TelematikId is not copied and stays
        /// null. A null argument throws NullReferenceException.
        /// </summary>
        public TiPractitioner(TiErpPractitioner tiErpPractitioner)
        {
            Identifier = tiErpPractitioner.Identifier;
            IdentifierType = tiErpPractitioner.IdentifierType;
            Title = tiErpPractitioner.Title;
            FirstName = tiErpPractitioner.FirstName;
            LastName = tiErpPractitioner.LastName;
            NameSuffix = tiErpPractitioner.NameSuffix;
            NamePrefixWord = tiErpPractitioner.NamePrefixWord;
            QualificationType = tiErpPractitioner.QualificationType;
            QualificationJobTitle = tiErpPractitioner.QualificationJobTitle;
            AsvTeamnumber = tiErpPractitioner.AsvTeamnumber;
        }
    }
}
