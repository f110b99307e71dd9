/*
 * Manufacturer contact and address data as plain strings plus a nullable integer ID. Nothing here
 * checks the postcode, phone, email or website formats, so consumers get them as received.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaManufacturer
    {
        public int? ID { get; set; }
        public string COMPANY_NAME { get; set; }
        public string STREET { get; set; }
        public string POSTCODE { get; set; }
        public string CITY { get; set; }
        public string COUNTRY { get; set; }
        public string CONTACT_NAME { get; set; }
        public string PHONE { get; set; }
        public string FAX { get; set; }
        public string EMAIL { get; set; }
        public string WEBSITE { get; set; }
    }
}
