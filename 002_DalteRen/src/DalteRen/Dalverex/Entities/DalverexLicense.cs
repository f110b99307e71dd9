/*
 * Holds the license product codes, their German display names, and the JSON form of a license.
 * GetLicenseName turns the module flags of a configured UserLicense into display names through
 * GetDisplayName. It can use mail-template wording and can leave out the HZV and ad-free modules.
 * The client reads and writes DalverexLicense through the Dalverex license endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Dalverex.Entities
{
    public static class DalverexLicenseNames
    {
        public const string Base = "data4doc_base";
        public const string AdditionalDoctor = "data4doc_additionaldoctor";
        public const string Dentist = "data4doc_dentist";
        public const string DentistGroup = "data4doc_dentistgroup";
        public const string Psychotherapist = "data4doc_psychotherapist";
        public const string PsychotherapistGroup = "data4doc_psychotherapistgroup";
        public const string AdFree = "data4doc_adfree";
        public const string Palliative = "data4doc_palliative";
        public const string Hzv = "data4doc_hzv";

        /// <summary>
        /// Maps a product code to its short name, or with mailTemplate to its longer mail wording;
        /// any code that matches no case, including null, throws ArgumentException.
        /// </summary>
        public static string GetDisplayName(string licenseName, bool mailTemplate = false)
        {
            switch (licenseName)
            {
                case Base:
                    return mailTemplate ? "data4doc - Arzt" : "Basis";

                case AdditionalDoctor:
                    return mailTemplate ? "data4doc - Weiterer Arzt" : "Weiterer Arzt";

                case Dentist:
                    return mailTemplate ? "data4doc - Zahnarzt" : "Zahnarzt";

                case DentistGroup:
                    return mailTemplate ? "data4doc - Zahnarzt Gemeinschaftspraxis" : "Zahnarzt Gemeinschaftspraxis";

                case Psychotherapist:
                    return mailTemplate ? "data4doc - Psychotherapeut" : "Psychotherapeut";

                case PsychotherapistGroup:
                    return mailTemplate ? "data4doc - Psychotherapeutische Gemeinschaftspraxis" : "Psychotherapeutische Gemeinschaftspraxis";

                case AdFree:
                    return mailTemplate ? "Modul-Werbefrei" : "Werbefrei";

                case Hzv:
                    return mailTemplate ? "Modul-HZV (inkl. Werbefrei)" : "HZV";
                    
                default:
                    throw new ArgumentException("Unknown license name '" + licenseName + "'.");
            }
        }

        /// <summary>
        /// Each enabled flag adds one name in a fixed order, and disabled flags add null entries
        /// that ExceptNull drops. With excludeLicenseInTemplate set, HZV and ad-free are never
        /// listed, whatever their flags.
        /// </summary>
        public static string[] GetLicenseName(DalteRen.Configuration.UserLicense license, bool mailTemplate = false, bool excludeLicenseInTemplate = false)
        {
            var names = new List<string>
            {
                license.ModuleBase ? GetDisplayName(Base, mailTemplate) : null,
                license.ModuleAdditionalDoctor ? GetDisplayName(AdditionalDoctor, mailTemplate) : null,
                license.ModuleDentist ? GetDisplayName(Dentist, mailTemplate) : null,
                license.ModuleDentistGroup ? GetDisplayName(DentistGroup, mailTemplate) : null,
                license.ModulePsychotherapist ? GetDisplayName(Psychotherapist, mailTemplate) : null,
                license.ModulePsychotherapistGroup ? GetDisplayName(PsychotherapistGroup, mailTemplate) : null
            };

            if (excludeLicenseInTemplate == false)
            {
                names.Add(license.ModuleHzv ? GetDisplayName(Hzv, mailTemplate) : null);
                names.Add(license.ModuleAdFree ? GetDisplayName(AdFree, mailTemplate) : null);
            }

            return names.ExceptNull().ToArray();
        }
    }

    /// <summary>
    /// JSON form of a license; both dates pass through StringToDateTimeSerializer, and Key
    /// identifies the license in the client's update URL.
    /// </summary>
    public class DalverexLicense
    {
        /// <summary>
        /// Read from code_product, while the client writes the product back under id_product.
        /// </summary>
        [JsonProperty("code_product")]
        public string Product { get; set; }
        [JsonProperty("creation_date_license")]
        [JsonConverter(typeof(StringToDateTimeSerializer))]
        public DateTime CreatedDate { get; set; }
        [JsonProperty("validity_date_license")]
        [JsonConverter(typeof(StringToDateTimeSerializer))]
        public DateTime ExpiryDate { get; set; }
        [JsonProperty("erp_code_license")]
        public string PromoCode { get; set; }
        [JsonProperty("key_license")]
        public string Key { get; set; }
    }
}
