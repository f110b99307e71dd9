/*
 * Installs an update archive, either supplied by the caller or downloaded, into a versioned folder
 * under ApplicationBasePath. Install extracts the zip into a temp folder as app_{version}. Unless
 * a finished copy of that version already exists, it rebuilds app\app_{version} from the archive's
 * app\app_0 folder and adds a config.ini. It then points app\selection.txt at that folder,
 * refreshes the other top-level folders and files, and removes the temp folder. The local
 * functions share the paths that Install computes, so they run only after those paths are set, in
 * the order shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DalteRen.Configuration;
using DalteRen.Update;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.FileSystem;
using ValbeRia.Logging;

namespace DalteRen.Update
{
    /// <summary>
    /// The third base argument is passed as an empty string, and the optional ServerConfig decides
    /// where the new version's config.ini comes from.
    /// </summary>
    public class GalsavanInstaller : BaseInstaller
    {
        /// <summary>
        /// When set, its Save output becomes the new version's config.ini. When null, the
        /// config.ini of the currently installed version is copied instead.
        /// </summary>
        private ServerConfig _ServerConfig;
        /// <summary>
        /// It names the executable whose version is read for the config copy, and it forms the
        /// suffix for postponed root files. GalsavanCare selects one value and every other system
        /// the other.
        /// </summary>
        private readonly string _ProductName;

        public GalsavanInstaller(string applicationBasePath, GalsavanUpdateSystem system, ServerConfig serverConfig = null) : base(applicationBasePath, system, "")
        {
            _ServerConfig = serverConfig;
            _ProductName = system == GalsavanUpdateSystem.GalsavanCare ? "data4care" : "data4doc";
        }

        /// <summary>
        /// A given downloadFilePath must already hold the zip. It is never deleted, and a separate
        /// empty temp folder is made for extraction. Steps that change the installation log and
        /// rethrow on failure, so a failed install propagates to the caller.
        /// </summary>
        public override void Install(string version, UpdateBranch branch, string downloadFilePath = null)
        {
            Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Initializing {_ProductName} {version} update.");

            string downloadPath;

            string zipFileName;
            var tempDirectory = string.Empty;
            if (downloadFilePath != null)
            {
                zipFileName = downloadFilePath;
                tempDirectory = TempDirectory.CreateDirectory();
            }
            else
            {
                // An empty file is created so that its folder can serve as the extraction root.
                // For version 5.2 the zip is app_5.2.zip and extraction goes to app_5.2 beside it.
                zipFileName = TempDirectory.CreateFile($"app_{version}.zip", new byte[0]);
                tempDirectory = Path.GetDirectoryName(zipFileName);
                Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Downloading update to {zipFileName}.");
                // The version doubles as the cache key on the download URL.
                // DownloadCompleteCallback runs only if Download returns without throwing.
                GalsavanUpdate.Download(System, branch, zipFileName, DownloadProgressCallback, version);
                DownloadCompleteCallback();
            }

            // Nothing can be installed without a base path, so the temp folder is removed first.
            // In the download case this also removes the zip.
            if (ApplicationBasePath == null)
            {
                DeleteTempDirectory();
                throw new ApplicationException("Could not open root directory.");
            }

            downloadPath = Path.Combine(tempDirectory, $"app_{version}");
            Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Unpacking update to {downloadPath}");
            // Extracting into a fresh temp folder keeps the destination empty, so the extraction
            // does not clash with existing files.
            global::System.IO.Compression.ZipFile.ExtractToDirectory(zipFileName, downloadPath);

            // Only a zip this method downloaded is removed. A caller's file is left in place.
            if (downloadFilePath == null)
            {
                DeleteZipFile();
            }

            var appDirectory = Path.Combine(ApplicationBasePath, "app", $"app_{version}");
            // A folder without the marker counts as a finished earlier install and is reused as it
            // is. A folder that still has the marker was interrupted, so it is deleted recursively
            // and rebuilt.
            if (Directory.Exists(appDirectory) && !File.Exists(Path.Combine(appDirectory, ".updateinprogress")))
            {
                Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"App directory already exists: {appDirectory}");
            }
            else
            {
                if (Directory.Exists(appDirectory))
                {
                    Directory.Delete(appDirectory, true);
                }
                WriteApplicationFiles();
            }

            // Selection and root files are written even when the folder was reused, so running
            // Install again for the same version still switches to it.
            WriteSelection();

            WriteRootFiles();

            DeleteTempDirectory();

            // The marker is created right after the folder and deleted only as the last step. Any
            // throw in between leaves the marker, and the next Install rebuilds the folder.
            void WriteApplicationFiles()
            {
                // Erstelle Ordner app_VERSION

                try
                {
                    Directory.CreateDirectory(appDirectory);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory created: {appDirectory}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to create directory: {appDirectory}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }

                // Erstelle Datei namens .updateinprogress in app\app_*
                var blockingFile = Path.Combine(appDirectory, ".updateinprogress");

                try
                {
                    File.WriteAllBytes(blockingFile, []);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File created: {blockingFile}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to create file: {blockingFile}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }

                // Kopiere den Inhalt von temp\update_TEMP\ in app\app_*

                try
                {
                    // The archive keeps the application under app\app_0 whatever its version, and
                    // that content lands in app\app_{version}.
                    DirectoryEx.CopyTo(Path.Combine(downloadPath, "app", "app_0"), appDirectory);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory contents written: {appDirectory}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to write directory contents: {appDirectory}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }

                // Erstelle Ordner config in app\app_*

                var configDirectory = Path.Combine(appDirectory, "config");

                try
                {
                    Directory.CreateDirectory(configDirectory);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory created: {configDirectory}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to create directory: {configDirectory}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }

                // Schreibe config.ini in app\app_*

                var configDestinationFileName = Path.Combine(configDirectory, "config.ini");

                // Save is expected to create the file in the freshly made config folder.
                if (_ServerConfig != null)
                {
                    try
                    {
                        _ServerConfig.Save(configDestinationFileName);
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File created: {configDestinationFileName}");
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to create file: {configDestinationFileName}");
                        Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                        throw;
                    }
                }
                else
                {
                    try
                    {
                        // The installed version is the ProductVersion of _ProductName + ".exe" in
                        // the base path. For example, 5.1 copies app\app_5.1\config\config.ini,
                        // and app\app_0 is used when app\app_5.1 is missing.
                        var appExe = FileVersionInfo.GetVersionInfo(Path.Combine(ApplicationBasePath, _ProductName + ".exe")).ProductVersion;
                        var appConfigDirectoryPath = Path.Combine(ApplicationBasePath, "app", "app_" + appExe);
                        var appConfigFileName = Directory.Exists(appConfigDirectoryPath)
                            ? Path.Combine(ApplicationBasePath, "app", "app_" + appExe, "config", @"config.ini")
                            : Path.Combine(ApplicationBasePath, "app", "app_0", "config", @"config.ini");

                        // File.Copy without overwrite throws if the destination exists; the error
                        // is logged and rethrown.
                        File.Copy(appConfigFileName, configDestinationFileName);
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File copied: {appConfigFileName} => {configDestinationFileName}");
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to copy file to destination: {configDestinationFileName}");
                        Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                        throw;
                    }
                }

                // Lösche Datei namens .updateinprogress in app\app_*

                try
                {
                    File.Delete(blockingFile);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File deleted: {blockingFile}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to delete file: {blockingFile}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }
            }

            // Runs after the version folder is settled, so the selection never names a folder that
            // is still marked in progress.
            void WriteSelection()
            {
                // Schreibe Application selection in app\selection.txt
                var selectionFileName = Path.Combine(ApplicationBasePath, "app", "selection.txt");

                try
                {
                    // Only the folder name is stored, for example app_5.2, not a full path.
                    File.WriteAllText(selectionFileName, Path.GetFileName(appDirectory));
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File created: {selectionFileName}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to create file: {selectionFileName}");
                    Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                    throw;
                }
            }

            void WriteRootFiles()
            {
                // Leert alle Unterverzeichnisse außer app
                // und kopiert alle neuen Dateien.
                var subDirectoryNames = new DirectoryInfo(downloadPath).GetDirectories().Select(directory => directory.Name).Except("app");
                foreach (var subDirectoryName in subDirectoryNames)
                {
                    var directoryPath = Path.Combine(ApplicationBasePath, subDirectoryName);

                    try
                    {
                        // The folder is emptied rather than removed, and a failure aborts Install
                        // before the copy.
                        DirectoryEx.DeleteContents(directoryPath);
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory contents deleted: {directoryPath}");
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to delete directory contents: {directoryPath}");
                        Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                        throw;
                    }

                    try
                    {
                        DirectoryEx.CopyTo(Path.Combine(downloadPath, subDirectoryName), directoryPath);
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory contents written: {directoryPath}");
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Error, LogEntrySource.Configuration, LogEntryType.None, $"Failed to write directory contents: {directoryPath}");
                        Log.Exception(LogEntrySeverity.Error, LogEntrySource.Configuration, ex);
                        throw;
                    }
                }

                // Top-level files never abort the install. Each file is first written over the
                // live file. If that fails, it is written beside the live file with a suffix, for
                // example x.dll.{_ProductName}_update. If both writes fail, only warnings are
                // logged.
                var fileNames = new DirectoryInfo(downloadPath).GetFiles().Select(file => file.Name);
                foreach (var fileName in fileNames)
                {
                    // try latest
                    var filePath = Path.Combine(ApplicationBasePath, fileName);

                    try
                    {
                        File.WriteAllBytes(filePath, File.ReadAllBytes(Path.Combine(downloadPath, fileName)));
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File written: {filePath}");
                        // Skips the postponed write once the live file has been replaced.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Warning, LogEntrySource.Configuration, LogEntryType.None, $"Failed to write file: {filePath}");
                        Log.Exception(LogEntrySeverity.Warning, LogEntrySource.Configuration, ex);
                    }

                    // else try postponed

                    var filePathForPostponed = filePath + "." + _ProductName + "_update";

                    try
                    {
                        File.WriteAllBytes(filePathForPostponed, File.ReadAllBytes(Path.Combine(downloadPath, fileName)));
                        Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File written: {filePathForPostponed}");
                        continue;
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogEntrySeverity.Warning, LogEntrySource.Configuration, LogEntryType.None, $"Failed to write file: {filePathForPostponed}");
                        Log.Exception(LogEntrySeverity.Warning, LogEntrySource.Configuration, ex);
                    }
                }
            }

            // A failed delete only logs a warning, because the extracted files are already in
            // place.
            void DeleteZipFile()
            {
                // Lösche Update ZIP

                try
                {
                    File.Delete(zipFileName);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"File deleted: {zipFileName}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Warning, LogEntrySource.Configuration, LogEntryType.None, $"Failed to delete file: {zipFileName}");
                    Log.Exception(LogEntrySeverity.Warning, LogEntrySource.Configuration, ex);
                }
            }

            // Also called before the base-path exception is thrown. Its failures only warn, so
            // they never mask the install result.
            void DeleteTempDirectory()
            {
                // Lösche Temp-Ordner mit Unterordnern

                try
                {
                    Directory.Delete(tempDirectory, true);
                    Log.Write(LogEntrySeverity.Debug, LogEntrySource.Configuration, LogEntryType.None, $"Directory deleted: {tempDirectory}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Warning, LogEntrySource.Configuration, LogEntryType.None, $"Failed to delete directory: {tempDirectory}");
                    Log.Exception(LogEntrySeverity.Warning, LogEntrySource.Configuration, ex);
                }
            }
        }
    }
}
