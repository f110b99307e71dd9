/*
 * Locates a product package and its newest database build on network shares, and reads or writes
 * the port settings of the product's Windows service. The path and version properties list the
 * shares on every access and take the first match. The port helpers go through the service's
 * registry key, and GetProPort reads the AppDirectory parameter there to find service.conf.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;

using GalsavanFramework.Extensions;

namespace DalteRen
{
    public static class ProDataSource
    {
        // directory where the versions are stored
        public static string ProVersionPath = @"\\192.168.150.103\userdata\IT\products\GALRAVIO_Services_GALRAVIO_PHARMINDEX_PRO\7.x\Application";

        // file that starts with this, contains pro
        private const string ProFileNameStartWith = "galravio-pharmindex-pro-win-";

        // path to pro file that is read
        public static string ProPath => Directory.GetFiles(ProVersionPath)
             .Where(file => Path.GetFileName(file).StartsWith(ProFileNameStartWith))
             .First();

        // version number extracted from src file
        public static string ProVersion => ProPath
             .SubstringFrom(ProFileNameStartWith)
             .SubstringUntil(".zip")
             .Replace('_', '.');

        public static string ProSingleDatabasePath => Directory.GetDirectories(@"\\192.168.150.201\delivery\PharmindexPro\DB\7x\h2")
            .Where(directory => Path.GetFileName(directory).StartsWith("v20"))
            .OrderByDescending(directory => Path.GetFileName(directory))
            .First();

        public static DateTime ProSingleDatabaseDate => Path.GetFileName(ProSingleDatabasePath)
            .Substring(1)
            .ToDateTime("yyyyMMdd").Value;



        public static string ProServiceName => "GALRAVIO-Pharmindex-Pro-data4doc";

        public static void AddPortParameterToProServiceRegistry(int port)
        {
            try
            {
                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ProServiceName, true);

                if (serviceKey != null)
                {
                    var parametersKey = serviceKey.CreateSubKey("Parameters");
                    if (parametersKey != null)
                    {
                        parametersKey.SetValue("D4DPort", port.ToString(), RegistryValueKind.String);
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

        private static string GetInstallationPathFromPro(string serviceName)
        {
            var installationPath = string.Empty;
            try
            {
                RegistryKey parametersKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName + "\\Parameters");
                if (parametersKey != null)
                {
                    // A missing AppDirectory value leaves null here, while a missing key or any
                    // exception leaves the empty string.
                    installationPath = (string)parametersKey.GetValue("AppDirectory");
                    parametersKey.Close();
                }
            }
            catch (Exception)
            {
                // ignore
            }
            return installationPath;
        }

        public static int GetProPort()
        {
            // With an empty installation path Path.Combine yields just "service.conf", read
            // relative to the working directory; a null path makes Path.Combine throw.
            var result = File.ReadAllLines(Path.Combine(GetInstallationPathFromPro(ProServiceName), "service.conf")).ToList();

            // Example: the line "Port = 5433" matches case-insensitively; the text after the first
            // "=" is " 5433", which int.TryParse accepts with surrounding spaces, giving 5433.
            var index = result.FindIndex(p => p.ToLower().StartsWith("port") && p.Contains("="));
            if (index >= 0)
            {
                var i = result[index];
                // A value that does not parse leaves portPro at 0, the same result as when no port
                // line exists.
                int.TryParse(i.Substring(i.IndexOf("=") + 1), out var portPro);

                return portPro;
            }

            return 0;
        }
    }
}
