/*
 * Writes strings wrapped in double quotes and null as the bare word null; QuotedString keeps the
 * value and quotes it only when ToString runs, through the same Quote extension.
 */
namespace GalsavanFramework.Text
{
    /// <summary>
    /// Eine Zeichenfolge, die in Anführungszeichen ausgegeben wird (null als null).
    /// </summary>
    public sealed class QuotedString
    {
        private readonly string _Value;

        public QuotedString(string value)
        {
            _Value = value;
        }

        public override string ToString() => _Value.Quote();
    }

    public static class QuoteExtensions
    {
        /// <summary>
        /// Inner quotes are not escaped, and an empty string gives just two quote marks.
        /// </summary>
        public static string Quote(this string value) => value == null ? "null" : "\"" + value + "\"";

        public static string ToQuoted(this string value) => value.Quote();

        public static QuotedString QuotedString(this string value) => new QuotedString(value);
    }
}
