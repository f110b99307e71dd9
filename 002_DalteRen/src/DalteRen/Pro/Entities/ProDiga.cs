/*
 * Carries one ProDiga record as plain settable properties: text fields, three nested
 * ProDigaDocument sections, a manufacturer and an array of modules. No attributes map the
 * upper-case names to other names.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDiga
    {
        public int? ID { get; set; }
        public string NAME { get; set; }
        public string SUMMARY { get; set; }
        public string STATUS { get; set; }
        public ProDigaModule[] MODULES { get; set; }
        public string COMPANY_INFORMATION_WEBSITE { get; set; }
        public string HELP_AND_SUPPORT { get; set; }
        public ProDigaDocument PROTECTION_AND_DATA_SECURITY_INFORMATION { get; set; }
        public ProDigaDocument HEALTHCARE_PROFESSIONAL_INFORMATION { get; set; }
        public string INSTRUCTION_MANUAL { get; set; }
        public ProDigaDocument POSITIVE_SUPPLY_EFFECT_INFORMATION { get; set; }
        public ProDigaManufacturer MANUFACTURER { get; set; }
    }
}
