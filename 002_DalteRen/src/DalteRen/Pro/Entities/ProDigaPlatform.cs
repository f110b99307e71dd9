/*
 * Platform entry with its required software, hardware, URL and version, all kept as unparsed
 * strings.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaPlatform
    {
        public int? ID { get; set; }
        public string NAME { get; set; }
        public string REQUIRED_SOFTWARE { get; set; }
        public string REQUIRED_HARDWARE { get; set; }
        public string URL { get; set; }
        public string VERSION { get; set; }
    }
}
