/*
 * Describes one inserted card as JSON and gathers the card's identity, holder names, status,
 * version, PIN state and any data read from it into one object. Status and type strings go through
 * StringToEnumSerializer, while the nested objects are read with Json.NET's default rules.
 */
using System;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Ti.Entities
{
    public class TiCardInfo
    {
        [JsonProperty("cardGeneration")]
        public string CardGeneration { get; set; }

        [JsonProperty("cardHandle")]
        public string CardHandle { get; set; }

        [JsonProperty("cardHolderName")]
        public string CardHolderName { get; set; }

        /// <summary>
        /// The converter attribute overrides Json.NET's default enum handling for this field only.
        /// </summary>
        [JsonProperty("cardStatus")]
        [JsonConverter(typeof(StringToEnumSerializer<TiCardStatus>))]
        public TiCardStatus CardStatus { get; set; }

        [JsonProperty("cardType")]
        [JsonConverter(typeof(StringToEnumSerializer<TiCardType>))]
        public TiCardType CardType { get; set; }

        /// <summary>
        /// Nested object; it stays null when the key is missing.
        /// </summary>
        [JsonProperty("cardVersion")]
        public TiCardVersion CardVersion { get; set; }

        /// <summary>
        /// Kept as raw text, not parsed to a date.
        /// </summary>
        [JsonProperty("certificateExpirationDate")]
        public string CertificateExpirationDate { get; set; }

        [JsonProperty("ctId")]
        public string CtId { get; set; }

        /// <summary>
        /// Both EgkData and KvkData are separate nested responses, and either stays null when its
        /// key is absent.
        /// </summary>
        [JsonProperty("egkData")]
        public TiReadVsdResponse EgkData { get; set; }

        [JsonProperty("givenName")]
        public string GivenName { get; set; }

        [JsonProperty("iccsn")]
        public string Iccsn { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so a missing key leaves DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("insertTime")]
        public DateTime InsertTime { get; set; }

        [JsonProperty("kvkData")]
        public TiReadKvkResponse KvkData { get; set; }

        [JsonProperty("kvnr")]
        public string Kvnr { get; set; }

        [JsonProperty("lastReadDate")]
        public DateTime LastReadDate { get; set; }

        /// <summary>
        /// Resolves to the entity TiPinStatus, because this file does not import DalteRen.Ti.Enums.
        /// </summary>
        [JsonProperty("pinStatus")]
        public TiPinStatus PinStatus { get; set; }

        [JsonProperty("pinStatusByType")]
        public TiPinStatusByType PinStatusByType { get; set; }

        /// <summary>
        /// Defaults to 0 when the key is absent.
        /// </summary>
        [JsonProperty("slotId")]
        public int SlotId { get; set; }

        [JsonProperty("surName")]
        public string SurName { get; set; }

        [JsonProperty("telematikId")]
        public string TelematikId { get; set; }
    }
}
