/*
 * Json.NET converter that writes an enum value as its Description attribute text and reads that
 * text back, relying on GetDescription and FromEnumDescription from EnumExtensions. Reading
 * matches case-insensitively, and for a member without a Description it matches the member name.
 */
using System;
using Newtonsoft.Json;

namespace PelvaLor.Converter
{
    public class EnumDescriptionConverter<T> : JsonConverter where T : struct, IConvertible
    {
        private readonly Type _enumType = typeof(T);

        /// <summary>
        /// The generic constraint cannot require an enum, so the check happens when the converter
        /// is constructed.
        /// </summary>
        public EnumDescriptionConverter()
        {
            if (!_enumType.IsEnum)
                throw new ArgumentException("T must be an enumerated type.");
        }

        public override bool CanConvert(Type objectType) => objectType == _enumType;

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            var str = reader.Value?.ToString();

            // A JSON null and an empty string both end here.
            if (string.IsNullOrEmpty(str))
                throw new JsonSerializationException ("Invalid or null value for Enum type '" + _enumType.FullName + "'");

            var retVal = str.FromEnumDescription<T>();

            // FromEnumDescription returns null when no member's description or name matches the
            // text.
            if (retVal == null)
                throw new JsonSerializationException ("Cannot deserialize JSON '" + str + "' for Enum type '" + _enumType.FullName + "'");

            return retVal.Value;
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            // Enum.IsDefined rejects numbers with no named member, e.g. (T)99, so only named
            // members can be written.
            if (value == null || !Enum.IsDefined(_enumType, value))
                throw new JsonSerializationException ("Invalid Enum value for type '" + _enumType.FullName + "'");

            var enumValue    = (T)value;
            var description = enumValue.GetDescription();
            writer.WriteValue (description);
        }
    }
}
