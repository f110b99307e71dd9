/*
 * Reads and writes INI files as ordered sections, each holding ordered name/value properties. Load
 * trims every line and drops blank lines, comments and lines it cannot place; Save writes sections
 * back in order, so comments and original spacing do not survive a round trip. Lookups by name
 * return the first match; IniProperty stores values as invariant strings, booleans as "yes"/"no",
 * which BooleanValue reads back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GalsavanFramework.Extensions;

namespace GalsavanFramework.IO.FileFormats.Ini
{
    /// <summary>
    /// Eine INI-Datei: Abschnitte "[name]" mit Zeilen "schlüssel=wert"; Zeilen mit ";" oder "#" am Anfang sind Kommentare.
    /// </summary>
    public class IniFile
    {
        public IniSectionCollection Sections { get; } = new IniSectionCollection();

        public IniFile()
        {
        }

        public IniFile(IEnumerable<IniSection> sections)
        {
            foreach (var section in sections)
                Sections.Add(section);
        }

        public static IniFile Load(string path)
        {
            var ini = new IniFile();
            IniSection section = null;
            foreach (var rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                var line = rawLine.Trim();
                // Comments are recognized only at the start of a trimmed line, so "key=v ;note"
                // keeps ";note" in the value.
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Duplicate section names are both kept; the name indexer returns the first.
                    section = new IniSection(line.Substring(1, line.Length - 2).Trim());
                    ini.Sections.Add(section);
                    continue;
                }
                var separator = line.IndexOf('=');
                // Property lines before the first section header and lines without '=' are
                // dropped.
                if (section == null || separator < 0)
                    continue;
                // Splits at the first '=', so "url=a=b" gives name "url" and value "a=b"; both
                // halves are trimmed, so surrounding spaces in values are lost.
                section.Properties.Add(new IniProperty(line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim()));
            }
            return ini;
        }

        public void Save(string path)
        {
            var text = new StringBuilder();
            foreach (var section in Sections)
            {
                text.AppendLine($"[{section.Name}]");
                foreach (var property in section.Properties)
                    text.AppendLine($"{property.Name}={property.Value}");
                text.AppendLine();
            }
            // UTF8Encoding(false) writes the file without a byte order mark.
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }
    }

    public class IniSectionCollection : Collection<IniSection>
    {
        public bool HasSection(string name, bool ignoreCase = false) => Find(name, ignoreCase) != null;

        /// <summary>
        /// Der Abschnitt mit dem Namen; fehlt er, wird eine <see cref="KeyNotFoundException"/> ausgelöst.
        /// </summary>
        public IniSection this[string name, bool ignoreCase = false] =>
            Find(name, ignoreCase) ?? throw new KeyNotFoundException($"INI section [{name}] not found.");

        /// <summary>
        /// Returns the first section with that name, or null, which HasSection turns into false and
        /// the indexer into KeyNotFoundException.
        /// </summary>
        private IniSection Find(string name, bool ignoreCase) =>
            this.FirstOrDefault(section => string.Equals(section.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }

    public class IniSection
    {
        public string Name { get; }

        public IniPropertyCollection Properties { get; } = new IniPropertyCollection();

        public IniSection(string name)
        {
            Name = name;
        }

        public IniSection(string name, IEnumerable<IniProperty> properties) : this(name)
        {
            foreach (var property in properties)
                Properties.Add(property);
        }
    }

    /// <summary>
    /// For a missing name the indexer returns a new IniProperty that is not added to the
    /// collection, so setting its Value changes nothing that Save writes.
    /// </summary>
    public class IniPropertyCollection : Collection<IniProperty>
    {
        /// <summary>
        /// Die Eigenschaft mit dem Namen; fehlt sie, eine Eigenschaft mit dem Standardwert.
        /// </summary>
        public IniProperty this[string name, bool ignoreCase = false, string defaultValue = null] =>
            this.FirstOrDefault(property => string.Equals(property.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
            ?? new IniProperty(name, defaultValue);
    }

    public class IniProperty
    {
        public string Name { get; }

        public string Value { get; set; }

        /// <summary>
        /// Der Wert als Wahrheitswert ("yes"/"no", "true"/"false", "1"/"0", "on"/"off"), sonst null.
        /// </summary>
        public bool? BooleanValue => Value.ToBooleanOrNull();

        public IniProperty(string name, object value)
        {
            Name = name;
            // Null stays null, bool becomes "yes"/"no" for BooleanValue, and other IFormattable
            // values use the invariant culture, e.g. 1.5 gives "1.5" even under a culture with a
            // decimal comma.
            Value = value switch
            {
                null => null,
                bool b => b ? "yes" : "no",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
        }
    }
}
