using System.IO;

namespace GalsavanFramework.IO.FileSystem
{
    public static class DirectoryEx
    {
        /// <summary>
        /// Kopiert den Inhalt eines Verzeichnisses rekursiv, bestehende Dateien werden überschrieben.
        /// </summary>
        public static void CopyTo(string sourcePath, string targetPath)
        {
            Directory.CreateDirectory(targetPath);
            foreach (var file in Directory.GetFiles(sourcePath))
                File.Copy(file, Path.Combine(targetPath, Path.GetFileName(file)), true);
            foreach (var directory in Directory.GetDirectories(sourcePath))
                CopyTo(directory, Path.Combine(targetPath, Path.GetFileName(directory)));
        }

        /// <summary>
        /// Löscht alle Dateien und Unterverzeichnisse, das Verzeichnis selbst bleibt.
        /// </summary>
        public static void DeleteContents(string path)
        {
            if (!Directory.Exists(path))
                return;
            foreach (var file in Directory.GetFiles(path))
                File.Delete(file);
            foreach (var directory in Directory.GetDirectories(path))
                Directory.Delete(directory, true);
        }
    }

    public static class TempDirectory
    {
        /// <summary>
        /// Legt ein neues, leeres Verzeichnis im temporären Ordner an.
        /// </summary>
        public static string CreateDirectory()
        {
            var path = Path.Combine(Path.GetTempPath(), Create.Guid(GuidFormat.Digits));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Legt eine Datei in einem neuen temporären Verzeichnis an und gibt ihren Pfad zurück.
        /// </summary>
        public static string CreateFile(string fileName, byte[] content)
        {
            var path = Path.Combine(CreateDirectory(), fileName);
            File.WriteAllBytes(path, content);
            return path;
        }
    }
}
