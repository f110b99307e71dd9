using System.IO;

namespace GalsavanFramework.IO
{
    /// <summary>
    /// Meldet den Fortschritt einer Übertragung (übertragene Bytes, Gesamtzahl der Bytes).
    /// </summary>
    public delegate void TransferCallback(long transferred, long total);

    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Kopiert das Verzeichnis mit seinem ganzen Inhalt in das Zielverzeichnis.
        /// </summary>
        public static void CopyTo(this DirectoryInfo directory, string targetPath) => FileSystem.DirectoryEx.CopyTo(directory.FullName, targetPath);
    }
}
