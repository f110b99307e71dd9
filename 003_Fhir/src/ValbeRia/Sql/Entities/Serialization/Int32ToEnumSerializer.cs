/*
 * Newtonsoft.Json converters built on EntityPropertySerializer, each mapping a property type to a
 * stored form: enums as integers or description strings, dates as strings in one fixed format,
 * booleans as "0"/"1" strings and partial dates as day-month-year strings. On read, the base class
 * first deserializes the JSON token as the storage type and then calls Deserialize. On write, it
 * serializes whatever Serialize returns. Each subclass fixes its conversion through a constant
 * format or an enum lookup.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;
using GalsavanFramework;
using GalsavanFramework.Extensions;

#endregion

namespace ValbeRia.Entities.Serialization
{
    /// <summary>
    /// Int32-to-Enum Serializer
    /// </summary>
    public sealed class Int32ToEnumSerializer<TEnum> : EntityPropertySerializer<int, TEnum?> where TEnum : struct, Enum
    {
        /// <summary>
        /// Integers that no member of TEnum defines become null instead of an undefined enum value.
        /// On write, null and a member whose value is 0 both produce 0, so reading that 0 back
        /// yields the member if one is defined.
        /// </summary>
        public override TEnum? Deserialize(int value) => Enum.IsDefined(typeof(TEnum), value) ? (TEnum?) Enum.ToObject(typeof(TEnum), value) : null;
        public override int Serialize(TEnum? value) => value == null ? 0 : Convert.ToInt32(value.Value);
    }

    public sealed class StringToDateYmdDashSerializer : EntityPropertySerializer<string, DateTime?>
    {
        /// <summary>
        /// The write side formats with the invariant culture, so the output does not depend on the
        /// machine's regional settings.
        /// </summary>
        private const string Format = "yyyy-MM-dd";

        public override DateTime? Deserialize(string value) => value.ToDateTime(Format);
        public override string Serialize(DateTime? value) => value == null ? null : value.Value.ToStringInvariant(Format);
    }

    /// <summary>
    /// String-to-Date yyyyMMdd serializer
    /// </summary>
    public sealed class StringToDateYmdSerializer : EntityPropertySerializer<string, DateTime?>
    {
        /// <summary>
        /// Same layout as the dashed variant but with no separators, so the stored text is always
        /// eight digits.
        /// </summary>
        private const string Format = "yyyyMMdd";

        public override DateTime? Deserialize(string value) => value.ToDateTime(Format);
        public override string Serialize(DateTime? value) => value == null ? null : value.Value.ToStringInvariant(Format);
    }

    /// <summary>
    /// String-to-Enum Serializer
    /// </summary>
    public sealed class StringToEnumSerializer<TEnum> : EntityPropertySerializer<string, TEnum?> where TEnum : struct, Enum
    {
        /// <summary>
        /// Values are matched by their description text, not by member name or number, and
        /// Serialize writes that same description back.
        /// </summary>
        public override TEnum? Deserialize(string value) => EnumEx.FindValueByDescription<TEnum>(value);
        public override string Serialize(TEnum? value) => value == null ? null : value.Value.GetDescription();
    }

    /// <summary>
    /// String-to-Date dd.MM.yyyy serializer
    /// </summary>
    public sealed class StringToDateDmyDotSerializer : EntityPropertySerializer<string, DateTime?>
    {
        private const string Format = "dd.MM.yyyy";

        public override DateTime? Deserialize(string value) => value.ToDateTime(Format);
        public override string Serialize(DateTime? value) => value == null ? null : value.Value.ToStringInvariant(Format);
    }

    /// <summary>
    /// String-to-DateTime yyyy-MM-dd HH:mm:ss serializer
    /// </summary>
    public sealed class StringToDateTimeSerializer : EntityPropertySerializer<string, DateTime?>
    {
        /// <summary>
        /// Uses a 24-hour clock and whole seconds, so fractions of a second are dropped on write.
        /// </summary>
        private const string Format = "yyyy-MM-dd HH:mm:ss";

        public override DateTime? Deserialize(string value) => value.ToDateTime(Format);
        public override string Serialize(DateTime? value) => value == null ? null : value.Value.ToStringInvariant(Format);
    }

    /// <summary>
    /// Int32-to-Boolean Serializer
    /// </summary>
    /// <exception cref="SerializationException">if
    ///   <paramref name="value" /> could not be serialised as a valid value.</exception>
    public sealed class Int32ToBooleanSerializer : EntityPropertySerializer<string, bool>
    {
        /// <summary>
        /// The stored form is a string despite the class name. Only "", "0" and "1" are accepted;
        /// null or any other text throws.
        /// </summary>
        public override bool Deserialize(string value)
        {
            if (value == "" || value == "0")
                return false;
            if (value == "1")
                return true;
            throw new SerializationException();
        }

        /// <summary>
        /// Writing never produces the empty string, only "1" or "0".
        /// </summary>
        public override string Serialize(bool value) => value ? "1" : "0";
    }

    /// <summary>
    /// String-to-PartialDate Serializer
    /// </summary>
    public sealed class StringToPartialDateSerializer : EntityPropertySerializer<string, Data.PartialDate>
    {
        /// <summary>
        /// Text that cannot be parsed becomes null instead of throwing, and a null value writes
        /// null.
        /// </summary>
        public override Data.PartialDate Deserialize(string value) => Data.PartialDate.TryParse(value, Data.PartialDateFormat.Dmy, out var partialDate) ? partialDate : null;
        public override string Serialize(Data.PartialDate value) => value?.AsString(Data.PartialDateFormat.Dmy);
    }
}
