/*
 * Static helpers for creating identifiers, converting Unix timestamps, hashing text, finding enum
 * values by description and reading assembly metadata. Some classes only forward:
 * FileSystem.TempDirectory calls IO.FileSystem.TempDirectory, which creates a directory named by a
 * hyphen-free GUID under the system temp path.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace GalsavanFramework
{
    /// <summary>
    /// Vergleiche von Zeichenfolgen.
    /// </summary>
    public static class SpecialStringComparisons
    {
        public const StringComparison InvariantCultureIgnoreCase = StringComparison.InvariantCultureIgnoreCase;
    }

    /// <summary>
    /// Prüfungen von Werten.
    /// </summary>
    public static class Validate
    {
        /// <summary>
        /// Null and empty are rejected; char.IsDigit also accepts non-ASCII Unicode decimal digits.
        /// </summary>
        public static bool OnlyDigits(string value) => !string.IsNullOrEmpty(value) && value.All(char.IsDigit);
    }

    /// <summary>
    /// Hilfsmethoden für Aufzählungen.
    /// </summary>
    public static class EnumEx
    {
        /// <summary>
        /// Sucht den Wert, dessen <see cref="DescriptionAttribute"/> (oder Name) der Beschreibung entspricht.
        /// </summary>
        public static T? FindValueByDescription<T>(string description) where T : struct, Enum
        {
            // Compares the DescriptionAttribute text when present, otherwise the field name,
            // ignoring case; a member with a description therefore no longer matches its own name.
            // Null input gives null without scanning.
            if (description == null)
                return null;
            // Public static fields are the enum members; this excludes the instance field holding
            // the underlying value.
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (string.Equals(attribute?.Description ?? field.Name, description, StringComparison.OrdinalIgnoreCase))
                    return (T)field.GetValue(null);
            }
            return null;
        }
    }

    public enum GuidFormat
    {
        /// <summary>32 Ziffern ohne Bindestriche.</summary>
        Digits,
        /// <summary>32 Ziffern mit Bindestrichen.</summary>
        Hyphens,
        /// <summary>
        /// Alias with the same underlying value as Hyphens, so both select format "D".
        /// </summary>
        DigitsWithDashesNoBrackets = Hyphens
    }

    /// <summary>
    /// Erzeugt Werte.
    /// </summary>
    public static class Create
    {
        private const string AlphaNumericChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string Guid() => Guid(GuidFormat.Hyphens);

        /// <summary>
        /// "N" gives 32 hex digits, "D" gives 36 characters with four hyphens; every format other
        /// than Digits maps to "D".
        /// </summary>
        public static string Guid(GuidFormat format) => System.Guid.NewGuid().ToString(format == GuidFormat.Digits ? "N" : "D");

        public static string AlphaNumericString(int length)
        {
            var chars = new char[length];
            for (var i = 0; i < length; i++)
                chars[i] = AlphaNumericChars[Mathematics.MathEx.RandomNumberGenerator.GetByte() % AlphaNumericChars.Length];
            return new string(chars);
        }
    }

    /// <summary>
    /// Umrechnung von Unix-Zeitstempeln.
    /// </summary>
    public static class DateTimeEx
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ConvertUnixTimeStamp(uint seconds) => UnixEpoch.AddSeconds(seconds);

        /// <summary>
        /// ToUniversalTime treats an unspecified Kind as local time; the cast truncates toward
        /// zero, so 90.9 seconds after the epoch gives 90.
        /// </summary>
        public static long ConvertUnixTimeStamp(DateTime value) => (long)(value.ToUniversalTime() - UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// Symmetrische Verschlüsselung von Zeichenfolgen mit einem festen Schlüssel (z. B. Kennwörter in Konfigurationsdateien).
    /// </summary>
    public static class StaticEncryption
    {
        private static readonly byte[] Key = new Rfc2898DeriveBytes("GalsavanFramework.StaticEncryption", Encoding.UTF8.GetBytes("Galsavan"), 1000).GetBytes(32);

        public static string EncryptString(string value)
        {
            if (value == null)
                return null;
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.GenerateIV();
            using var encryptor = aes.CreateEncryptor();
            var plain = Encoding.UTF8.GetBytes(value);
            var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        public static string DecryptString(string value)
        {
            if (value == null)
                return null;
            var data = Convert.FromBase64String(value);
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = data.Take(16).ToArray();
            using var decryptor = aes.CreateDecryptor();
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
        }
    }

    /// <summary>
    /// Informationen über die laufende Anwendung.
    /// </summary>
    public static class ApplicationBase
    {
        /// <summary>
        /// AssemblyConfiguration falls back to the assembly containing this code when there is no
        /// entry assembly, and returns null when the attribute is absent.
        /// </summary>
        public static class Process
        {
            /// <summary>
            /// Die Konfiguration (<see cref="AssemblyConfigurationAttribute"/>) der Anwendung.
            /// </summary>
            public static string AssemblyConfiguration =>
                (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration;
        }
    }

    public static class Cryptography
    {
        public enum HashType
        {
            MD5,
            SHA1,
            SHA256
        }

        public static class Hashes
        {
            /// <summary>
            /// Berechnet den Hash-Wert einer Zeichenfolge als Hexadezimalzeichenfolge.
            /// </summary>
            public static string Compute(string value, HashType type)
            {
                using HashAlgorithm algorithm = type switch
                {
                    HashType.MD5 => MD5.Create(),
                    HashType.SHA1 => SHA1.Create(),
                    _ => SHA256.Create()
                };
                // Null hashes as the empty string. Each byte becomes two lowercase hex digits, so
                // MD5 gives 32 characters, SHA1 40 and SHA256 64; an unlisted HashType value falls
                // to SHA256.
                return string.Concat(algorithm.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }
    }

    public static class FileSystem
    {
        /// <summary>
        /// Temporäre Verzeichnisse und Dateien.
        /// </summary>
        public static class TempDirectory
        {
            public static string CreateDirectory() => IO.FileSystem.TempDirectory.CreateDirectory();

            public static string CreateFile(string fileName, byte[] content) => IO.FileSystem.TempDirectory.CreateFile(fileName, content);
        }
    }
}
