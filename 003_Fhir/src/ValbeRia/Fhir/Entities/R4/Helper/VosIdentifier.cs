/*
 * Holds one identifier: its use, a type given as code and system, the identifier system and value,
 * and an optional extension URL.
 */
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.R4.Base;

namespace ValbeRia.Fhir.Entities.R4.Helper
{
    public class VosIdentifier : VosEntity
    {
        public Identifier.IdentifierUse? Use { get; set; }
        public string TypeCode { get; set; }
        public string TypeSystem { get; set; }
        public string System { get; set; }
        public string Value { get; set; }
        public string ExtensionUrl { get; set; }
        
        /// <summary>
        /// True only when Use is unset and all five string members are null, empty or whitespace.
        /// JsonIgnore keeps this derived flag out of the serialized JSON.
        /// </summary>
        [JsonIgnore]
        public override bool IsEmpty => !Use.HasValue && TypeCode.IsNullOrWhiteSpace() && TypeSystem.IsNullOrWhiteSpace() &&
                                        System.IsNullOrWhiteSpace() && Value.IsNullOrWhiteSpace() && ExtensionUrl.IsNullOrWhiteSpace();

    }
}
