/*
 * Parses UTF-8 CSV bytes into rows of string cells in one pass over the characters. The quoted
 * flag decides whether separators and line breaks end a cell or stay in the value; each finished
 * cell list is copied into a CsvRow. A header row is only dropped after parsing, never used for
 * names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GalsavanFramework.IO.Csv
{
    /// <summary>
    /// Eine CSV-Datei (Felder in Anführungszeichen dürfen Trennzeichen, Zeilenumbrüche und verdoppelte Anführungszeichen enthalten).
    /// </summary>
    public class CsvFile
    {
        public IList<CsvRow> Rows { get; } = new List<CsvRow>();

        public static CsvFile FromBinary(byte[] data, string separator, bool hasHeader)
        {
            var file = new CsvFile();
            // GetString keeps a leading byte order mark as U+FEFF, which would otherwise become
            // part of the first cell.
            var text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
            var cells = new List<CsvCell>();
            var value = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quoted)
                {
                    // Inside quotes a doubled quote becomes one literal quote: "a""b" gives a"b. A
                    // quote opens quoting anywhere in a field, so ab"c,d" reads as one cell abc,d.
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                        value.Append(text[++i]);
                    else if (c == '"')
                        quoted = false;
                    else
                        value.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (string.CompareOrdinal(text, i, separator, 0, separator.Length) == 0)
                {
                    cells.Add(new CsvCell(value.ToString()));
                    value.Clear();
                    // Moves past the rest of a multi-character separator; the loop increment
                    // covers its first character.
                    i += separator.Length - 1;
                }
                else if (c == '\r' || c == '\n')
                {
                    // CRLF counts as one break; a lone CR or LF also ends the row, and a blank
                    // line gives a row with one empty cell.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    cells.Add(new CsvCell(value.ToString()));
                    value.Clear();
                    file.Rows.Add(new CsvRow(cells));
                    cells = new List<CsvCell>();
                }
                else
                    value.Append(c);
            }
            // Keeps a last row with no trailing line break; text ending in a break adds nothing
            // here.
            if (value.Length > 0 || cells.Count > 0)
            {
                cells.Add(new CsvCell(value.ToString()));
                file.Rows.Add(new CsvRow(cells));
            }
            if (hasHeader && file.Rows.Count > 0)
                file.Rows.RemoveAt(0);
            return file;
        }
    }

    public class CsvRow
    {
        private readonly IList<CsvCell> _Cells;

        public CsvRow(IEnumerable<CsvCell> cells)
        {
            _Cells = cells.ToList();
        }

        public CsvCell this[int index] => _Cells[index];
    }

    public class CsvCell
    {
        public string Value { get; }

        public CsvCell(string value)
        {
            Value = value;
        }
    }
}
