#region Using Directives

using System;
using Newtonsoft.Json;

#endregion

namespace ValbeRia.Entities
{
    /// <summary>
    /// Base class for an entity property serializer.
    /// </summary>
    /// <typeparam name="TJson">Serialization type.</typeparam>
    /// <typeparam name="TEntity">Entity type.</typeparam>
    public abstract class EntityPropertySerializer<TJson, TEntity> : JsonConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityPropertySerializer{TJson, TEntity}"/> class.
        /// </summary>
        protected EntityPropertySerializer()
        {
        }

        /// <summary>
        /// Serialisierung.
        /// </summary>
        /// <param name="value">zu serialisierender Werte.</param>
        public abstract TJson Serialize(TEntity value);

        /// <summary>
        /// Rückwandlung ins ursprüngliche Format.
        /// </summary>
        /// <param name="value">Gespeicherter Wert.</param>
        public abstract TEntity Deserialize(TJson value);

        /// <summary>
        /// Bestimmt, ob dieser Konverter das Lesen von JSON unterstützt.
        /// </summary>
        public sealed override bool CanRead => true;

        /// <summary>
        /// Bestimmt, ob dieser Konverter das Schreiben von JSON unterstützt.
        /// </summary>
        public sealed override bool CanWrite => true;

        /// <summary>
        /// Bestimmt, ob dieser Konverter den angegebenen Typ konvertieren kann..
        /// </summary>
        public sealed override bool CanConvert(Type objectType) => true;

        /// <summary>
        /// Liest und Konvertiert die Daten.
        /// </summary>
        public sealed override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                                               JsonSerializer serializer)
        {
            // The JSON token is first read as TJson, then mapped to TEntity. The sealed overrides
            // leave Serialize and Deserialize as the only points for subclasses to customize.
            var readValue = serializer.Deserialize<TJson>(reader);
            return this.Deserialize(readValue);
        }

        /// <summary>
        /// Liest und Konvertiert die Daten.
        /// </summary>
        public sealed override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // value must be a TEntity, or null where TEntity admits null. Any other type throws
            // InvalidCastException.
            var writeValue = this.Serialize((TEntity)value);
            serializer.Serialize(writer, writeValue);
        }
    }
}
