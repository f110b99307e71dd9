/*
 * One module of a ProDiga record: descriptive strings such as category and languages, plus arrays
 * of platforms and prescription units that stay null unless set.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaModule
    {
        public int? ID { get; set; }
        public string NAME { get; set; }
        public string CATEGORY { get; set; }
        public string LANGUAGES { get; set; }
        public string ADDITIONAL_HARDWARE { get; set; }
        public string HARDWARE_DESCRIPTION { get; set; }
        public string MEDICAL_INTENDED_PURPOSE { get; set; }
        public ProDigaPlatform[] PLATFORMS { get; set; }
        public ProDigaPrescriptionUnit[] PRESCRIPTION_UNITS { get; set; }
    }
}
