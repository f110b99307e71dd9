using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace GalsavanFramework
{
    /// <summary>
    /// Allgemeine Hilfsmethoden.
    /// </summary>
    public static class CSharp
    {
        /// <summary>
        /// Führt die Funktion aus und gibt bei einer Ausnahme den Standardwert zurück.
        /// </summary>
        public static T Try<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Wartet, bis die Bedingung erfüllt ist, höchstens bis zum Ablauf der Zeit.
        /// </summary>
        public static bool Timeout(Func<bool> condition, TimeSpan timeout, TimeSpan interval)
        {
            var end = DateTime.UtcNow + timeout;
            while (!condition())
            {
                if (DateTime.UtcNow >= end)
                    return false;
                Thread.Sleep(interval);
            }
            return true;
        }

        /// <summary>
        /// Bildet einen Hash-Wert aus mehreren Werten.
        /// </summary>
        public static int GetHashCode(params object[] values)
        {
            unchecked
            {
                return values.Aggregate(17, (hash, value) => hash * 31 + (value?.GetHashCode() ?? 0));
            }
        }

        /// <summary>
        /// Kopiert die Werte eines Objektes in ein neues Objekt des Typs.
        /// </summary>
        public static T ConvertObject<T>(object source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }

        /// <summary>
        /// Kopiert die Werte eines Objektes in ein bestehendes Objekt.
        /// </summary>
        public static void ConvertObject(object source, object target)
        {
            if (source == null)
                return;
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(source), target,
                new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }

        public static string DebuggerDisplay<T>() => typeof(T).Name;

        public static string DebuggerDisplay<T>(string format, params object[] args) => DebuggerDisplay(typeof(T), format, args);

        public static string DebuggerDisplay(object obj) => obj?.GetType().Name;

        public static string DebuggerDisplay(object obj, string format, params object[] args) => DebuggerDisplay(obj.GetType(), format, args);

        public static string DebuggerDisplay(Type type, string format, params object[] args)
        {
            return $"{type.Name}: {string.Format(format, args.Select(arg => arg ?? "null").ToArray())}";
        }
    }
}
