/*
 * Prescribable unit with its PZN, name and clinical criteria. PRICE and MAXIMUM_PRICE are strings,
 * so any arithmetic or comparison must parse them first; age and gender groups also arrive as
 * plain text.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaPrescriptionUnit
    {
        public int? ID { get; set; }
        public string PZN { get; set; }
        public string NAME { get; set; }
        public string PRICE { get; set; }
        public string MAXIMUM_PRICE { get; set; }
        public string DURATION_OF_APPLICATION { get; set; }
        public string INDICATIONS { get; set; }
        public string CONTRA_INDICATIONS { get; set; }
        public string AGE_GROUPS { get; set; }
        public string GENDER_GROUPS { get; set; }
        public string CONTRA_INDICATION_EXCLUSION_CRITERIA { get; set; }
        public string CONTRACTUAL_MEDICAL_SERVICES { get; set; }
    }
}
