/*
 * Two Newtonsoft.Json converters: one turns a Unix timestamp in milliseconds into a local DateTime
 * and back, and the other reads an HTML string as plain text while writing strings unchanged.
 */
using System;
using System.Web;
using GalsavanFramework;
using Newtonsoft.Json;

namespace ValbeRia.Json.Converters
{
    /// <summary>
    /// Liest einen Unix-Zeitstempel (Millisekunden seit 1970, UTC) als lokale Zeit und schreibt ihn zurück.
    /// </summary>
    public sealed class JsonUnixDateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(DateTime) || objectType == typeof(DateTime?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes DateTime's default value for a non-nullable target and null for
            // DateTime?.
            if (reader.TokenType == JsonToken.Null)
                return objectType == typeof(DateTime) ? default(DateTime) : (DateTime?)null;
            var milliseconds = Convert.ToInt64(reader.Value);
            // Integer division drops the millisecond remainder, so 1500 becomes 1 second.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(milliseconds / 1000).ToLocalTime();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue(DateTimeEx.ConvertUnixTimeStamp((DateTime)value) * 1000L);
        }
    }

    /// <summary>
    /// Liest einen HTML-Wert als Text (Tags entfernt, Entitäten aufgelöst).
    /// </summary>
    public sealed class JsonHtmlValueConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(string);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var html = reader.Value as string;
            // Tags are removed before entities are decoded, so an encoded "&lt;b&gt;" survives as
            // the text "<b>". For example, "<p>a &amp; b</p> " gives "a & b".
            return html == null ? null : HttpUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", string.Empty)).Trim();
        }

        /// <summary>
        /// A value that is not a string is written as null.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value as string);
    }
}
