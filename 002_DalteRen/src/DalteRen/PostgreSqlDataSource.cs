/*
 * Holds connection settings for a local PostgreSQL 15 server and wraps the Windows steps around
 * it. Detection and cleanup walk the same 64-bit registry list of installations, keep entries
 * whose Version value parses to major 15, and test the Base Directory for bin\pg_ctl.exe.
 * Detection stops at the first such entry, while cleanup deletes each entry that fails the test.
 * The service and firewall helpers write registry values or call netsh and swallow every
 * exception.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;

namespace DalteRen
{
    public static class PostgreSqlDataSource
    {
        public static string Database => "data4doc";
        public static string Password => "<postgres-password>";

        public static string Host => Dns.GetHostName();

        public static string User => "Data4DocUser";

        public static string ServiceName => "GALRAVIO-data4doc-PostgreSQL";

        public static string ServiceDescription => "PostgreSQL 15 Server - data4doc";

        public const string RootDirName = "postgresql";
        public const string DataDirName = "data";

        public const string PostgresVersion = "15.14.1";
        public const string PostgresInstallFileName = "postgresql-15.14-1-windows-x64.exe";
        public const long PostgresDownloadSize = 336432992L;



        /// <summary>
        /// Check if ANY PostgreSQL version 15 is installed (not WOW6432Node)
        /// </summary>
        public static bool IsPostgres15Installed(out string baseDirectory, out string pgVersion)
        {
            baseDirectory = null;
            pgVersion = null;

            string registryPath = @"SOFTWARE\PostgreSQL\Installations";

            // Opening the 64-bit view explicitly makes a 32-bit process read the native hive
            // instead of being redirected to WOW6432Node.
            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey installedPostgresVersionsKey = rk.OpenSubKey(registryPath))
                {
                    // A missing Installations key leaves subKeyNames null, so the method falls
                    // through to return false with both out values still null.
                    var subKeyNames = installedPostgresVersionsKey?.GetSubKeyNames();

                    if (subKeyNames != null && subKeyNames.Length > 0)
                    {
                        // loop through all installation paths eg.SOFTWARE\PostgreSQL\Installations\postgresql-x64-15
                        foreach (var versionKeyString in subKeyNames)
                        {
                            using (RegistryKey versionKey = installedPostgresVersionsKey.OpenSubKey(versionKeyString))
                            {
                                // convert postgres version format like 15-15.8-1 to version parseable as 15.15.8.1
                                var postgresVersionString = versionKey?.GetValue("Version")?.ToString().Replace("-", ".");

                                // try parse versionString to System.Version
                                // if parsing works and first major number of version is 15, it was successful
                                if (!string.IsNullOrEmpty(postgresVersionString) && System.Version.TryParse(postgresVersionString, out var postgresVersion) && postgresVersion.Major == 15)
                                {
                                    // Both out values are set before the checks below, so a false
                                    // result can still come back carrying the version and
                                    // directory of a broken installation.
                                    pgVersion = postgresVersion.ToString();
                                    // A missing Base Directory value leaves null here, and
                                    // Directory.Exists(null) returns false, so such an entry
                                    // yields false.
                                    baseDirectory = versionKey?.GetValue("Base Directory")?.ToString();

                                    // base directory exists
                                    if (!Directory.Exists(baseDirectory))
                                        return false;

                                    // pg_ctl.exe exists in bin subdirectory
                                    if (!File.Exists(Path.Combine(baseDirectory, "bin", "pg_ctl.exe")))
                                        return false;

                                    return true;
                                }
                            }

                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clean up registry from paths to not installed postgres 15 instances.
        /// Removes postgres 15 registry entries whose base directory or pg_ctl.exe is missing
        /// </summary>
        public static void CleanupRegistry()
        {
            string registryPath = @"SOFTWARE\PostgreSQL\Installations";

            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // Opened writable because entries under it may be deleted; GetSubKeyNames returns
                // an array, so deleting keys inside the loop does not disturb the iteration.
                using (RegistryKey installedPostgresVersionsKey = rk.OpenSubKey(registryPath, true))
                {
                    var subKeyNames = installedPostgresVersionsKey?.GetSubKeyNames();

                    if (subKeyNames != null && subKeyNames.Length > 0)
                    {
                        // loop through all installation paths eg.SOFTWARE\PostgreSQL\Installations\postgresql-x64-15
                        foreach (var versionKeyString in subKeyNames)
                        {
                            using (RegistryKey versionKey = installedPostgresVersionsKey.OpenSubKey(versionKeyString, true))
                            {
                                // convert postgres version format like 15-15.8-1 to version parseable as 15.15.8.1
                                var postgresVersionString = versionKey?.GetValue("Version")?.ToString().Replace("-", ".");

                                // try parse versionString to System.Version
                                // if parsing works and first major number of version is 15, it was successful
                                if (!string.IsNullOrEmpty(postgresVersionString) && System.Version.TryParse(postgresVersionString, out var postgresVersion) && postgresVersion.Major == 15)
                                {
                                    var baseDirectory = versionKey?.GetValue("Base Directory")?.ToString();

                                    // base directory exists
                                    if (!Directory.Exists(baseDirectory))
                                    {
                                        // continue prevents a second DeleteSubKey on the key just
                                        // removed and a Path.Combine on a null directory, which
                                        // would throw.
                                        DeleteRegistryKey(installedPostgresVersionsKey, versionKeyString);
                                        continue;
                                    }

                                    // pg_ctl.exe exists in bin subdirectory
                                    if (!File.Exists(Path.Combine(baseDirectory, "bin", "pg_ctl.exe")))
                                        DeleteRegistryKey(installedPostgresVersionsKey, versionKeyString);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void DeleteRegistryKey(RegistryKey postgresKey, string installationPath)
        {
            // DeleteSubKey removes only a key with no subkeys of its own and throws otherwise;
            // nothing here catches that, so such an exception leaves CleanupRegistry.
            postgresKey.DeleteSubKey(installationPath);
        }

        public static void ChangeServiceDescription()
        {
            try
            {
                // A denied open or write on HKLM lands in the empty catch like any other failure,
                // and a missing service key is skipped silently.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName, true);

                if (regKey != null)
                {
                    regKey.SetValue("Description", ServiceDescription, RegistryValueKind.String);
                    regKey.Close();
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Stores the port as a string value named Port in a Parameters subkey of the server's
        /// service key, creating that subkey when it does not exist yet.
        /// </summary>
        public static void AddPortParameterToServiceRegistry(int port)
        {
            try
            {
                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName, true);

                if (serviceKey != null)
                {
                    var parametersKey = serviceKey.CreateSubKey("Parameters");
                    if (parametersKey != null)
                    {
                        parametersKey.SetValue("Port", port.ToString(), RegistryValueKind.String);
                        parametersKey.Close();
                    }

                    serviceKey.Close();
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }
        public static void AddFirewallRule(int port, bool isInbound)
        {
            try
            {
                var direction = isInbound ? "in" : "out";
                // Example: port 5432 inbound gives a name ending in "Port5432TCPin", so inbound
                // and outbound rules for one port are kept apart.
                var ruleName = $"MMID4DPostgreSQLPort{port}TCP{direction}";

                // check if rule exists
                var checkProcess = new ProcessStartInfo("netsh.exe",
                    $"advfirewall firewall show rule name=\"{ruleName}\"")
                {
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };

                using (var process = Process.Start(checkProcess))
                {
                    process.WaitForExit();

                    // create new rule, if it doesn't exist
                    if (process.ExitCode != 0)
                    {
                        var createProcess = new ProcessStartInfo("netsh.exe",
                                $"advfirewall firewall add rule name={ruleName} dir={direction} protocol=TCP action=allow " +
                                (isInbound ? "localport" : "remoteport") + $"={port} profile=DOMAIN,Private,Public")
                        {
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            CreateNoWindow = true
                        };

                        // The add command is started without waiting for it, so the method can
                        // return before the rule exists.
                        Process.Start(createProcess);
                    }
                }
            }
            catch
            {
                // ignore
            }
        }
    }
}
