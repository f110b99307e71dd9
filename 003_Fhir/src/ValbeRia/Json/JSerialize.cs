/*
 * Extension methods over Newtonsoft.Json. Serialize writes compact JSON unless formatted is true,
 * which indents it, and Deserialize uses the default settings.
 */
using Newtonsoft.Json;

namespace ValbeRia.Json
{
    /// <summary>
    /// JSON-Serialisierung (Newtonsoft.Json).
    /// </summary>
    public static class JSerialize
    {
        public static string Serialize(this object value, bool formatted = false) =>
            JsonConvert.SerializeObject(value, formatted ? Formatting.Indented : Formatting.None);

        public static T Deserialize<T>(this string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
