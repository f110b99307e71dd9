/*
 * Extension helpers for sequences, invariant formatting and value comparisons, mostly thin
 * wrappers over LINQ and the base library. Chunk is a lazy iterator, so its work and any failure
 * happen only when the result is enumerated. ObjectExtensions.DebuggerDisplay forwards to
 * CSharp.DebuggerDisplay, which prints "TypeName: " followed by the formatted arguments, with null
 * arguments shown as "null".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GalsavanFramework.Extensions
{
    public static class EnumerableExtensions
    {
        public static string AsString(this IEnumerable<string> values) => values.AsString(", ");

        public static string AsString(this IEnumerable<string> values, string separator) => string.Join(separator, values);

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// Buffers items and yields a copy each time the buffer reaches size, then a shorter tail:
        /// 5 items with size 2 give [a,b], [c,d], [e]. A negative size throws on first enumeration;
        /// size 0 never equals the count, so everything comes out as one array.
        /// </summary>
        public static IEnumerable<T[]> Chunk<T>(this IEnumerable<T> items, int size)
        {
            var chunk = new List<T>(size);
            foreach (var item in items)
            {
                chunk.Add(item);
                if (chunk.Count == size)
                {
                    // ToArray copies the buffer, so clearing it afterwards leaves the yielded
                    // chunk intact.
                    yield return chunk.ToArray();
                    chunk.Clear();
                }
            }
            if (chunk.Count > 0)
                yield return chunk.ToArray();
        }

        public static IEnumerable<T> Concat<T>(this IEnumerable<T> items, T item) => items.Concat(new[] { item });

        /// <summary>
        /// Drops every element equal to item by object.Equals, which handles nulls; unlike LINQ
        /// Except, the remaining elements keep their duplicates.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> items, T item) => items.Where(i => !Equals(i, item));

        public static IEnumerable<T> ExceptNull<T>(this IEnumerable<T> items) => items.Where(i => i != null);

        public static int IndexOf<T>(this T[] array, T item) => Array.IndexOf(array, item);

        public static bool None<T>(this IEnumerable<T> items) => !items.Any();

        public static bool Any(this IEnumerable items) => items != null && items.GetEnumerator().MoveNext();

        /// <summary>
        /// Maps the type's default to null, e.g. 0 gives null and 5 gives 5.
        /// </summary>
        public static T? ToNullIfDefault<T>(this T value) where T : struct => value.Equals(default(T)) ? (T?)null : value;

        /// <summary>
        /// true, wenn alle Werte true sind, false, wenn alle false sind, sonst null.
        /// </summary>
        public static bool? ToIndeterminate(this IEnumerable<bool> values)
        {
            // Empty input has no distinct values and gives null, as does a mix of true and false.
            var distinct = values.Distinct().ToArray();
            return distinct.Length == 1 ? distinct[0] : (bool?)null;
        }
    }

    public static class FormattingExtensions
    {
        /// <summary>
        /// The invariant culture keeps output stable regardless of the current culture's
        /// separators.
        /// </summary>
        public static string ToStringInvariant(this DateTime value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

        public static string ToStringInvariant(this TimeSpan value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

        public static string ToStringInvariant(this decimal value) => value.ToString(CultureInfo.InvariantCulture);

        public static string ToStringInvariant(this double value) => value.ToString(CultureInfo.InvariantCulture);

        public static DateTime SubtractMinutes(this DateTime value, int minutes) => value.AddMinutes(-minutes);
    }

    public static class ObjectExtensions
    {
        public static bool EqualsAny<T>(this T value, params T[] values) => values.Contains(value);

        public static bool EqualsNone<T>(this T value, params T[] values) => !values.Contains(value);

        public static string DebuggerDisplay(this object obj, string format, params object[] args) => CSharp.DebuggerDisplay(obj, format, args);
    }
}
