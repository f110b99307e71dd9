using System.IO;
using GalsavanFramework.IO.FileFormats.Ini;

namespace ValbeRia.IO
{
    /// <summary>
    /// Basis für Einstellungen, die in einer INI-Datei stehen.
    /// </summary>
    public abstract class IniDataFile
    {
        /// <summary>
        /// Pfad der INI-Datei.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// Initialisiert eine neue Instanz und liest auf Wunsch die Datei (eine fehlende Datei gilt als leer).
        /// </summary>
        protected IniDataFile(string path, bool loadFile)
        {
            FilePath = path;
            if (loadFile)
                OnLoad(File.Exists(path) ? IniFile.Load(path) : new IniFile());
        }

        /// <summary>
        /// Schreibt die Einstellungen in die Datei.
        /// </summary>
        public void Save(string path)
        {
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            OnSave().Save(path);
        }

        protected abstract void OnLoad(IniFile ini);

        protected abstract IniFile OnSave();
    }
}
