/*
 * Holds one contact point: its system, use and rank as nullable values where null means not set,
 * and its validity period kept as raw start and end strings.
 */
using Hl7.Fhir.Model;
using ValbeRia.Fhir.Entities.R4.Base;


namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosContactPoint : VosEntity
    {
        public ContactPoint.ContactPointSystem? System { get; set; }
        public string Value { get; set; }
        public ContactPoint.ContactPointUse? Use { get; set; }
        public int? Rank { get; set; }
        public string PeriodStart { get; set; }
        public string PeriodEnd { get; set; }
    }
}
