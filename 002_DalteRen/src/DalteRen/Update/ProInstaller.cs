/*
 * Updates an installed service in place from a zip package, which is either downloaded or passed
 * in as a file path. Install runs a fixed sequence. It resolves the install folder, gets and
 * extracts the package into a temporary folder, and stops the service. It backs up the custom
 * database and service.conf, then deletes the main database as a check that the service has really
 * released its files. It removes the service registration with MSW.exe, replaces the whole install
 * folder with the extracted files, puts the backups back, and registers and starts the service
 * again with MSW.exe. The local functions inside Install share its locals, so the order of the
 * calls matters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using DalteRen.Configuration;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO;
using GalsavanFramework.Messaging;
using GalsavanFramework.Threading;
using ValbeRia.Logging;

namespace DalteRen.Update;

/// <summary>
/// Installer for the Pro7 update system; the service name handed to the base class is used for
/// stopping, removing, re-registering and starting the service.
/// </summary>
public class ProInstaller : BaseInstaller
{
    /// <summary>
    /// Installer for GALSAVAN(PRO)7
    /// </summary>
    /// <param name="applicationBasePath">path to update folder</param>
    /// <param name="proServiceName">internal name of pro service</param>
    public ProInstaller(string applicationBasePath,string proServiceName) : base(applicationBasePath, GalsavanUpdateSystem.Pro7, proServiceName)
    {
    }

    /// <summary>
    /// Install galsavan7 update. Before updating galsavan7 PRO will be stopped.
    /// </summary>
    /// <param name="downloadFilePath">Optional (for update existing pro, after it was downloaded)</param>
    public override void Install(string version,UpdateBranch branch, string downloadFilePath = null)
    {
        // Overwritten on both branches below; when a package is downloaded, DownloadPro supplies
        // the real zip path.
        string zipFileName = downloadFilePath;
        string proTempDirectory = string.Empty;

        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, "Initializing PRO update.");
        // Throws ApplicationException if no install folder is known or ServiceUninstall.bat is
        // missing there, so Install stops before anything is stopped or deleted.
        GetPaths(out string proInstallPath, out string servicePlatformUninstallPath, out string proUninstallPath, ServiceName);

        //Downloads or Copies PRO to speific location
        if (downloadFilePath == null)
            DownloadPro(out zipFileName, out proTempDirectory, DownloadProgressCallback, DownloadCompleteCallback, version, branch);
        else
        {
            zipFileName = downloadFilePath;
            // A caller-supplied zip gets its own extraction folder: a GUID-named folder under
            // TempWorkingPath, or a framework temp folder when no working path is set.
            if (TempWorkingPath.IsNullOrEmpty())
                proTempDirectory = FileSystem.TempDirectory.CreateDirectory();
            else
            {
                string workingDirectory = Path.Combine(TempWorkingPath, Create.Guid(GuidFormat.Digits));
                Directory.CreateDirectory(workingDirectory);
                proTempDirectory = workingDirectory;
            }
        }
        //Extracts ZipFile
        ExtractPro();
        //Stopps PRO
        StopServiceByName(ServiceName);

        // These paths are computed after extraction but before the local functions that capture
        // them run. CreateSubDirectory also creates the backup\pro folder under
        // ApplicationBasePath as a side effect.
        string customDbSourceFile = Path.Combine(proInstallPath, @"db\mpi_custom.h2.db");
        string sourceBackupManagerPath = CreateSubDirectory(ApplicationBasePath, @"backup\pro", "mpi_custom.h2.db");
        string serviceConfPath = Path.Combine(proInstallPath, "service.conf");
        // The random 8-character suffix, for example service_k3P9xQ2a.conf, gives the backup a
        // name that cannot collide with the service.conf inside the new package. That matters when
        // it is later moved into the install folder.
        string newServiceConfName = $"service_{Create.AlphaNumericString(8)}.conf";
        string serviceConfBackupPath = CreateSubDirectory(ApplicationBasePath, @"backup\pro", newServiceConfName);
        string serviceConfRestorePath = Path.Combine(proInstallPath, newServiceConfName);

        //Copy Custom DB to specific location
        MoveCustomDbToBackupFolder();
        //Copy Service File to specific location
        MoveServiceConfToBackupFolder();
        //Wait to stop PRO
        Thread.Sleep(TimeSpan.FromSeconds(30));
        // Deleting the main database file only succeeds once the service has released it. If the
        // delete fails, the old service is started again and the update is aborted before anything
        // is uninstalled.
        if (!IsProDeleted())
        {
            string path = Path.Combine(proInstallPath, @"db\mpi_main.h2.db");
            //Start PRO if not has been deleted
            StartProWithMSW(proInstallPath, ServiceName); 
            //Terminate because PRO cannot be updated
            throw new Exception($"Failed to delete {path}. Terminating process.");
        }
        //Uninstall PRO with MSW
        UninstallProWithMsw(ServiceName);
        //To end processes wait
        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, "Waiting for Pro uninstall scripts to complete.");
        // A fixed pause, because UninstallProWithMsw only waits for MSW.exe itself to exit.
        Thread.Sleep(TimeSpan.FromSeconds(10));
        //Move temp Folder content in target folder
        MoveProToTargetFolder();
        //Restore service conf file
        RestoreServiceConf();
        //Restore custom db file
        RestroreCustomDbBackup();
        //Install PRO with MSW and start it
        InstallProAndStartWithMsw(proInstallPath, ServiceName);

        // Extraction happens before the service is stopped, so a corrupt package throws here while
        // the old service is still running. Only a zip this method downloaded is deleted
        // afterwards; a caller-supplied file is left in place.
        void ExtractPro()
        {
            try
            {
                //Extract PRO Package
                ZipFile.ExtractToDirectory(zipFileName, proTempDirectory);
                //Delete file if downloadFilePath was not set
                if (downloadFilePath == null)
                    File.Delete(zipFileName);
            }
            catch (System.Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to extract PRO.");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne, ex);
                throw;
            }
        }

        // The custom database is optional: if it is absent, nothing is copied and the update
        // continues. A copy failure aborts the install before the service is uninstalled.
        void MoveCustomDbToBackupFolder()
        {
            if (File.Exists(customDbSourceFile))
            {
                try
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Copying file {customDbSourceFile} to {sourceBackupManagerPath}.");
                    //Copy to backup Manager
                    File.Copy(customDbSourceFile, sourceBackupManagerPath, true);
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"File {customDbSourceFile} was copied to {sourceBackupManagerPath}.");

                }
                catch (System.Exception ex)
                {
                    Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Failed to backup file {customDbSourceFile}.");
                    Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne, ex);
                    throw;
                }
            }
            else
                Log.Write(LogEntrySeverity.Debug2, LogEntrySource.eOne, LogEntryType.None, $"File {customDbSourceFile} not found. Skipping backup.");
        }

        // Unlike the custom database, service.conf is required. A missing or unreadable file
        // throws and aborts the update before anything is deleted.
        void MoveServiceConfToBackupFolder()
        {
            string serviceConfSourceFile = Path.Combine(proInstallPath, "service.conf");

            try
            {
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Copying file {serviceConfSourceFile} to {serviceConfBackupPath}.");
                //Copy to backup Manager
                File.Copy(serviceConfSourceFile, serviceConfBackupPath, true);
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"File {serviceConfSourceFile} was copied to {serviceConfBackupPath}.");

            }
            catch (System.Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Failed to backup file {serviceConfSourceFile}.");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne, ex);
                throw;
            }
        }

        // Returns true both when the file was deleted and when it never existed. A failed delete
        // is logged and reported as false rather than thrown, so Install can restart the service
        // first.
        bool IsProDeleted()
        {
            string path = Path.Combine(proInstallPath, @"db\mpi_main.h2.db");

            //Check if first file was deleted and return false if not
            if (File.Exists(path))
            {
                try
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Deleting {path}");
                    File.Delete(path);
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Deleted {path}");
                }
                catch (Exception ex)
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Failed to delete {path}. Terminating process.");
                    Log.Write(LogEntrySeverity.Error, LogEntrySource.eOne, LogEntryType.Exception, "Exception caught by process: " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        // Deletes the entire existing install folder, including the database files, before copying
        // the extracted tree over. That is why the custom database and service.conf must already
        // be backed up.
        void MoveProToTargetFolder()
        {
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Start to move PRO into target folder.");

            try
            {
                if (Directory.Exists(proInstallPath))
                    Directory.Delete(proInstallPath, recursive: true);
                new DirectoryInfo(proTempDirectory).CopyTo(proInstallPath);
                if (Directory.Exists(proTempDirectory))
                    Directory.Delete(proTempDirectory, recursive: true);
            }
            catch (System.Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Failed to move PRO into target folder.");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
                throw;
            }
        }

        // The backup is first moved into the install folder under its random name, then the
        // package's service.conf is deleted, then the backup is renamed to service.conf. Errors
        // are logged but not rethrown, so the install continues with whatever file is in place.
        void RestoreServiceConf()
        {
            try
            {
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Moving file {serviceConfBackupPath} to {serviceConfRestorePath}.");

                //Move from backup folder to temp file in PRO folder
                File.Move(serviceConfBackupPath, serviceConfRestorePath);
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"File {serviceConfBackupPath} was moved to {serviceConfRestorePath}.");

                //Delete service.conf
                if (File.Exists(serviceConfPath))
                    File.Delete(serviceConfPath);

                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Moving file {serviceConfRestorePath} to {serviceConfPath}.");

                //Move Temp service.conf back to pro folder
                File.Move(serviceConfRestorePath, serviceConfPath);
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"File {serviceConfRestorePath} was moved to {serviceConfPath}.");
            }
            catch (System.Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to restore service.conf");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
            }
        }
        // Any custom database that came with the new package is always removed first. The backup
        // file is then copied back if it exists in the backup folder. Because it is copied and not
        // moved, it stays there after the restore. Errors are logged and not rethrown.
        void RestroreCustomDbBackup()
        {
            //Restore custom DB, if exist
            //Delete file every time first
            try
            {
                string customDbBackupFile = $"{sourceBackupManagerPath}";

                if (File.Exists(customDbSourceFile))
                    File.Delete(customDbSourceFile);

                if (File.Exists(customDbBackupFile))
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, "Restoring mpi_custom.h2.db");
                    // The db subfolder may not exist in the freshly copied package, so it is
                    // created before the copy.
                    Directory.CreateDirectory(Path.GetDirectoryName(customDbSourceFile));
                    File.Copy(customDbBackupFile, customDbSourceFile, true);
                }
            }
            catch(System.Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to restore mpi_custom.h2.db");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne, ex);
            }
        }
    }

    /// <summary>
    /// Get installation path and uninstall paths
    /// </summary>
    /// <param name="installationPath">Current PRO path</param>
    /// <param name="servicePlatformUninstallPath"></param>
    /// <param name="proUninstallPath">Path to ServiceUninstall.bat</param>
    /// <param name="proServiceName"></param>
    private void GetPaths(out string installationPath, out string servicePlatformUninstallPath, out string proUninstallPath, string proServiceName)
    {

        // The out parameters are assigned before the checks below. On a throw, the caller gets the
        // exception instead of these values.
        installationPath = GalsavanUpdate.GetInstallationPath(GalsavanUpdateSystem.Pro7, proServiceName);
        servicePlatformUninstallPath = @"";
        // The install is refused unless this batch file exists in the resolved folder. That
        // doubles as a check that the folder really contains an installation.
        proUninstallPath = Path.Combine(installationPath, @"ServiceUninstall.bat");
        //Check if PRO path was found
        if (installationPath.IsNullOrWhiteSpace())
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Could not determine {proServiceName} install directory.");
            throw new ApplicationException("Could not determine Pro install directory.");
        }
        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Pro directory: {installationPath}");

        if (File.Exists(proUninstallPath) == false)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"File '{Path.GetFileName(proUninstallPath)}' not found.");
            throw new ApplicationException("Could not find PRO uninstaller.");
        }
    }

    /// <summary>
    /// Download galsavan(PRO) Version from production archive
    /// </summary>
    /// <param name="zipFileName">temporary full file path where update was downloaded</param>
    /// <param name="proTempDirectory">extracted original directory of galsavan(PRO) program directory</param>
    /// <param name="downloadProgressCallbackPro">action for callback progress bar</param>
    /// <param name="downloadCompleteCallbackPro">action for callback when download is completed</param>
    /// <param name="versionPro">version</param>
    private void DownloadPro(out string zipFileName, out string proTempDirectory, TransferCallback downloadProgressCallbackPro, Action downloadCompleteCallbackPro, string versionPro, UpdateBranch branch)
    {
        // An empty file is created so the download has a target path, and the extraction folder is
        // that file's temp folder. The zip and its extracted contents therefore share one
        // directory until ExtractPro deletes the zip.
        zipFileName = FileSystem.TempDirectory.CreateFile("mmi-pharmindex-pro.zip", new byte[0]);
        proTempDirectory = Path.GetDirectoryName(zipFileName);

        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Downloading PRO update to {proTempDirectory}");

        try
        {
            // The cache text is the version followed by the branch's release date as dd.MM.yyyy.
            // If no date is known, the ?. yields null and the text is just the version, for
            // example "7.2". The SHA-256 of this text is passed to Download as the cache key.
            string proDownloadCacheText = versionPro + GalsavanUpdate.GetReleaseDate(GalsavanUpdateSystem.Pro7, branch)?.ToStringInvariant("dd.MM.yyyy");
            string proDownloadCacheKey = Cryptography.Hashes.Compute(proDownloadCacheText, Cryptography.HashType.SHA256);

            Log.Write(LogEntrySeverity.Information, LogEntrySource.eOne, LogEntryType.None, $"Pro download cache text: {proDownloadCacheText}");
            Log.Write(LogEntrySeverity.Information, LogEntrySource.eOne, LogEntryType.None, $"Pro download cache key: {proDownloadCacheKey}");

            GalsavanUpdate.Download(GalsavanUpdateSystem.Pro7, branch, zipFileName, downloadProgressCallbackPro, proDownloadCacheKey);
            // Invoked only after Download returns without throwing; on any failure the exception
            // is logged and rethrown.
            downloadCompleteCallbackPro.Invoke();
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, "PRO download completed.");

        }
        catch (System.Exception ex)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to download PRO.");
            Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
            throw;

        }
    }

    /// <summary>
    /// Stop service by name
    /// </summary>
    /// <param name="processName"></param>
    private void StopServiceByName(string processName)
    {
        try
        {
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Stopping {processName}.");

            // Looks the service up by exact service name among all installed services. If none
            // matches, only an error is logged and the method returns normally.
            var controller = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == processName);

            if(controller != null)
            {
                if (controller.CanStop)
                {
                    controller.Stop();
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Service '{processName}' stopped.");
                }
                else
                    Log.Write(LogEntrySeverity.Debug2, LogEntrySource.eOne, LogEntryType.None, $"Service '{processName}' cannot be stopped or is not running.");

                // After the stop request, it waits up to 30 s, checking every 100 ms, for no
                // process with the service's name to remain. The process name is assumed to equal
                // the service name.
                if (!CSharp.Timeout(() => Process.GetProcessesByName(processName).None(), TimeSpan.FromSeconds(30), TimeSpan.FromMilliseconds(100)))
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"'{processName}' is still running. Terminating process.");
                    // Only the first matching process is killed.
                    var process = Process.GetProcessesByName(processName).FirstOrDefault();

                    if (process != null)
                        process.Kill();

                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"'{processName}' was terminated.");
                }
            }

            else
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Service '{processName}' not found.");

            }
        catch (Exception ex)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Failed to stop '{processName}'");
            Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne, ex);
            throw;
        }
    }

    /// <summary>
    /// Install PRO and start it with MSW in same location, when PRO was uninstalled before
    /// </summary>
    /// <param name="currentServiceDir">Install location PRO PATH</param>
    private void InstallProAndStartWithMsw(string currentServiceDir, string proServiceName)
    {
        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Start install PRO with MSW.");
        try
        {
            // Registers the service with MSW.exe in five ordered steps: install with the
            // executable path, then set the working folder, description, a 30000 ms console-stop
            // wait and high priority. The set steps need the service created by step 1.
            string service_name = proServiceName;
            // Quoted so that install paths with spaces reach MSW.exe as one argument.
            string Application_Directory = @"""" + currentServiceDir + @"""";
            string Description = @"""MMI-Pharmindex-Pro-data4doc Windows Dienst""";
            // Takes the first file in the folder whose name begins with this prefix; First throws
            // if there is none, which is logged and rethrown. GetFiles returns full paths, so the
            // Path.Combine below yields exe_name unchanged.
            string exe_name = Directory.GetFiles(currentServiceDir).Where(file => Path.GetFileName(file).StartsWith("MMI-Pharmindex-Pro")).First();
            string Process_To_Run = @"""" + Path.Combine(currentServiceDir, exe_name) + @"""";
            string resultstep1 = $@"install {service_name} {Process_To_Run}";
            string resultstep2 = $@"set {service_name} AppDirectory {Application_Directory}";
            string resultstep3 = $@"set {service_name} Description {Description}";
            string resultstep4 = $@"set {service_name} AppStopMethodConsole 30000";
            string resultstep5 = $@"set {service_name} AppPriority HIGH_PRIORITY_CLASS";
            ExecuteProcessWithParameter(currentServiceDir, resultstep1, 1);
            ExecuteProcessWithParameter(currentServiceDir, resultstep2, 2);
            ExecuteProcessWithParameter(currentServiceDir, resultstep3, 3);
            ExecuteProcessWithParameter(currentServiceDir, resultstep4, 4);
            ExecuteProcessWithParameter(currentServiceDir, resultstep5, 5);
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Installing PRO with MSW finished.");

            //Start MSW
            StartProWithMSW(currentServiceDir, service_name);

        }
        catch (Exception ex)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to install PRO with MSW.");
            Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
            throw;
        }
    }
    /// <summary>
    /// Asks MSW.exe to start the service. If the service is not Running within 30 s, with checks
    /// every 100 ms, it falls back to starting it directly through ServiceController. This is used
    /// both for the normal restart and for the rollback path in Install.
    /// </summary>
    private void StartProWithMSW(string currentServiceDir, string serviceName)
    {
        ExecuteProcessWithParameter(currentServiceDir, @$"start {serviceName}", 6);

        // A new ServiceController is created on each check, so each check reads the current
        // status.
        if (CSharp.Timeout(() => new ServiceController(serviceName).Status == ServiceControllerStatus.Running, TimeSpan.FromSeconds(30), TimeSpan.FromMilliseconds(100)) == false)
        {
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"'{serviceName}' isn't running. Try to start PRO with code.");
            try
            {
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Starting {serviceName}.");

                var controller = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

                if (controller != null)
                {
                    controller.Start();
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Service '{serviceName}' started.");
                }

                else
                    Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Service '{serviceName}' not found.");
            }
            catch (Exception ex)
            {
                Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, $"Failed to start {serviceName}.");
                Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
                throw;
            }
        }

    }

    /// <summary>
    /// Prepare for starting command with parameter
    /// </summary>
    /// <param name="currentServiceDir">Path where Pro is install</param>
    /// <param name="parameter">Parameter from msw to install or start</param>
    /// <param name="step">Number step for logging</param>
    private void ExecuteProcessWithParameter(string currentServiceDir, string parameter, int step)
    {
        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Start executing step {step}");
        using (var process = new Process())
        {
            string secondPartOfPath = @"MSW.exe";
            string pathMsw = Path.Combine(currentServiceDir, secondPartOfPath);
            string pathWithQuotesMSW = @"""" + pathMsw + @"""";
            process.StartInfo.FileName = $@"{pathWithQuotesMSW}";
            process.StartInfo.Arguments = $@"{parameter}";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // If Start returns false, the wait is skipped and the step is still logged as
            // finished.
            if (process.Start())
            {
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.all, LogEntryType.None, $"Executing step {step} with parameter '{parameter}'");
                process.WaitForExit();
            }
            Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Step {step} finished");
        }
    }
    /// <summary>
    /// The MSW.exe path comes from GalsavanUpdate for the installed service, not from a folder
    /// argument. This runs before MoveProToTargetFolder deletes the old install. Exceptions are
    /// logged and not rethrown, so Install continues even if removal failed.
    /// </summary>
    private void UninstallProWithMsw(string proServiceName)
    {
        Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, $"Start uninstalling PRO with MSW.");
        try
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = GalsavanUpdate.GetMSWPathWithQuotes(proServiceName);
                process.StartInfo.Arguments = $"remove {proServiceName} confirm";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                if (process.Start())
                {
                    Log.Write(LogEntrySeverity.Debug3, LogEntrySource.all, LogEntryType.None, $"Executing uninstall PRO with MSW");
                    process.WaitForExit();
                }
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.eOne, LogEntryType.None, "PRO was uninstalled with MSW.");
            }
        }
        catch (Exception ex)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.eOne, LogEntryType.None, "Failed to uninstall PRO with MSW.");
            Log.Exception(LogEntrySeverity.Exception, LogEntrySource.eOne,  ex);
        }
    }

    /// <summary>
    /// Create a subdirectory, e. g. to save backups
    /// </summary>
    /// <param name="navBaseDirectory">Main Update directory</param>
    /// <param name="path">Path to backup</param>
    /// <param name="fileName">File name with backup content to be saved</param>
    /// <returns></returns>
    private string CreateSubDirectory(string navBaseDirectory, string path, string fileName)
    {
        // A null subpath means the base directory itself. Example: base "Upd", path "backup\pro",
        // file "x.conf" returns "Upd\backup\pro\x.conf"; a null fileName returns just the
        // directory.
        string directoryPath = path == null ? navBaseDirectory : Path.Combine(navBaseDirectory, path);

        try
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
                Log.Write(LogEntrySeverity.Debug3, LogEntrySource.all, LogEntryType.None, $"Directory created: {directoryPath}");
            }
        }
        catch (Exception ex)
        {
            Log.Write(LogEntrySeverity.Exception, LogEntrySource.all, LogEntryType.None, $"Failed to create directory: {directoryPath}");
            Log.Exception(LogEntrySeverity.Exception, LogEntrySource.all, ex);
        }
        return fileName != null ? Path.Combine(directoryPath, fileName) : directoryPath;
    }
}
