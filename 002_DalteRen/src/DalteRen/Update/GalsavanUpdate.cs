/*
 * Reads update metadata, builds download URLs and finds installed versions and paths for the
 * update systems. Remote info comes from an Update.json per branch on UpdateCdnUrl. It is fetched
 * anew on every call with a query that changes each minute and is matched by system name.
 * Installed data comes from the registry: the service key named by proServiceName for Pro7, and a
 * per-user key holding AppPath for UpdateService, which is written from the entry assembly's
 * location when it is missing. Galsavan and GalsavanCare reject the installed-version and path
 * queries.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using DalteRen.Configuration;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO;
using GalsavanFramework.IO.Http;
using ValbeRia.Json;
using ValbeRia.Logging;

namespace DalteRen.Update
{
    public static class GalsavanUpdate
    {
        private const string ProductName = "data4doc";
        /// <summary>
        /// Both URLs are settable. GetDownloadSize builds its URLs from UpdateUrl, and every other
        /// request uses UpdateCdnUrl.
        /// </summary>
        public static string UpdateUrl { get; set; } = "http://download.updates.example/";
        public static string UpdateCdnUrl { get; set; } = "https://cdn.updates.example/";
        /// <summary>
        /// The Pro7 version is the part of the service's Application value after this prefix and
        /// before .exe.
        /// </summary>
        private const string ProFileNameStartWith = "GALRAVIO-Pharmindex-Pro-";

        /// <summary>
        /// Makes one network request and throws when no entry matches the system.
        /// </summary>
        public static string GetCurrentVersion(GalsavanUpdateSystem system, UpdateBranch branch)
        {
            return GetUpdateInfo(system, branch).Version;
        }

        /// <summary>
        /// EasyTi and unknown values throw before any request is made.
        /// </summary>
        public static DateTime? GetReleaseDate(GalsavanUpdateSystem system, UpdateBranch branch)
        {
            switch (system)
            {
                case GalsavanUpdateSystem.Galsavan:
                case GalsavanUpdateSystem.GalsavanCare:
                case GalsavanUpdateSystem.Pro7:
                case GalsavanUpdateSystem.UpdateService:
                    return GetUpdateInfo(system, branch).ReleaseDate;

                default:
                    throw new NotSupportedException();
            }
        }

        public static string GetInstalledVersion(GalsavanUpdateSystem system, string proServiceName)
        {
            switch (system)
            {
                case GalsavanUpdateSystem.Galsavan:
                    throw new NotSupportedException("Use ApplicationBase.Version instead.");
                case GalsavanUpdateSystem.GalsavanCare:
                    throw new NotSupportedException("Use ApplicationBase.Version instead.");
                case GalsavanUpdateSystem.Pro7:

                    // The result is null when the service key is missing or its
                    // Parameters\Application value is empty.
                    using (var key = GetProServicePath(proServiceName))
                    {
                        string version = null;

                        if (key != null)
                        {
                            var parameterskey = key.OpenSubKey("Parameters");
                            if (parameterskey?.GetValue("Application")?.ToString().IsNullOrEmpty() == false)
                            {
                                var parameterskey2 = key.OpenSubKey("Parameters");

                                if (parameterskey2 != null)
                                {
                                    version = parameterskey2.GetValue("Application").ToString().SubstringFrom(ProFileNameStartWith)
                                        .SubstringUntil(".exe");
                                }
                            }
                        }

                        return version;
                    }


                case GalsavanUpdateSystem.EasyTi:
                    throw new NotSupportedException();
                case GalsavanUpdateSystem.UpdateService:
                    // When UpdateService.exe is absent, "0.0.0" is returned instead of null.
                    var easyTiPath = Path.Combine(GetInstallationPathFromRegistry(), "UpdateService", "UpdateService.exe");
                    if (File.Exists(easyTiPath))
                    {
                        return FileVersionInfo.GetVersionInfo(easyTiPath).ProductVersion;
                    }
                    return "0.0.0";

                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        public static string GetInstallationPath(GalsavanUpdateSystem system, string proServiceName)
        {
            switch (system)
            {
                case GalsavanUpdateSystem.Galsavan:
                    throw new NotSupportedException("Use ApplicationBase.Path instead.");
                case GalsavanUpdateSystem.GalsavanCare:
                    throw new NotSupportedException("Use ApplicationBase.Path instead.");
                case GalsavanUpdateSystem.Pro7:
                    using (var key = GetProServicePath(proServiceName))
                    {
                        // ImagePath may be quoted. Quotes are stripped before the folder is taken,
                        // so "C:\X\svc.exe" gives C:\X.
                        return key == null ? null : Path.GetDirectoryName(key.GetValue("ImagePath").ToString().Replace("\"", string.Empty));
                    }
                case GalsavanUpdateSystem.EasyTi:
                    throw new NotSupportedException();
                case GalsavanUpdateSystem.UpdateService:
                    return Path.Combine(GetInstallationPathFromRegistry(), "UpdateService");
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        public static string GetInstallationPathFromRegistry()
        {
            using (var key = GetGalsavanInstallationPath())
            {
                // The test against false is true when the key, the value or its text is missing or
                // empty. Any of these writes a freshly derived path and returns it.
                if (key?.GetValue("AppPath")?.ToString().IsNullOrEmpty() != false)
                {
                    return WriteInstallationPathToRegistry();
                }

                return key?.GetValue("AppPath").ToString();
            }
        }

        private static string WriteInstallationPathToRegistry()
        {
            // The path is two levels above the entry assembly's folder: C:\A\app\app_5.2\x.exe
            // gives C:\A. It is null when those parent levels do not exist.
            var appPath = new DirectoryInfo(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location)).Parent?.Parent?.FullName;
            using (var parentKey = Registry.CurrentUser.OpenSubKey("Software", writable: true))
            using (var key = parentKey?.OpenSubKey(Path.Combine("Software", "GALRAVIO"), writable: true) ?? parentKey?.CreateSubKey("GALRAVIO"))
            using (var key2 = key?.OpenSubKey(ProductName, writable: true) ?? key?.CreateSubKey(ProductName))
            {
                // A null key anywhere along the way skips the write, but the derived path is still
                // returned.
                key2?.SetValue("AppPath", appPath);
            }

            return appPath;
        }

        /// <summary>
        /// Returns ImagePath unchanged, quotes included, or null when the service key does not
        /// exist.
        /// </summary>
        public static string GetMSWPathWithQuotes(string proServiceName)
        {
            using (var key = GetProServicePath(proServiceName))
            {
                return key?.GetValue("ImagePath").ToString();
            }
        }

        /// <summary>
        /// Adds up the HEAD Content-Length of every file listed for the system, taken from
        /// UpdateUrl/branch/system/. Any exception, including a failed metadata fetch, is logged
        /// and yields 0.
        /// </summary>
        public static long GetDownloadSize(GalsavanUpdateSystem system, UpdateBranch branch)
        {
            try
            {
                var files = GetUpdateInfo(system, branch).Files;
                var updateUrl = UpdateUrl + branch.GetDescription() + "/" + system + "/";

                var httpClient = new HttpClient();
                long contentLenght = 0;
                foreach (var file in files)
                {
                    contentLenght += httpClient.CreateHeadRequest(updateUrl + file).GetResponse().ContentLength;
                }

                return contentLenght;
            }
            catch (Exception ex)
            {
                Log.Write(LogEntrySeverity.Error, LogEntrySource.Application, LogEntryType.None, $"Exception caught while calculating download size of {system} ({branch.GetDescription()}).");
                Log.Exception(LogEntrySeverity.Error, LogEntrySource.Application, ex);
                return 0;
            }
        }

        public static string GetDownloadUrl(GalsavanUpdateSystem system, UpdateBranch branch, string cacheKey)
        {
            var fileName = system switch
            {
                GalsavanUpdateSystem.Galsavan => "Galsavan.zip",
                GalsavanUpdateSystem.GalsavanCare => "GalsavanCare.zip",
                GalsavanUpdateSystem.Pro7 => "galravio-pharmindex-pro.zip",
                GalsavanUpdateSystem.EasyTi => "easyti.exe",
                GalsavanUpdateSystem.UpdateService => "UpdateService.zip",
                _ => string.Empty
            };
            // A branch described as stable with key 5.2 and UpdateService gives UpdateCdnUrl +
            // "stable/UpdateService/UpdateService.zip?v=5.2". An unknown system leaves the file
            // name empty.
            return UpdateCdnUrl + branch.GetDescription() + "/" + system + "/" + fileName + "?v=" + cacheKey;
        }

        public static void Download(GalsavanUpdateSystem system, UpdateBranch branch, string path, TransferCallback callback, string cacheKey)
        {
            // Zero progress is reported before the request starts.
            callback(0, 0);

            if (system == GalsavanUpdateSystem.Galsavan)
            {
                new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + "/" + system + "/Galsavan.zip?v=" + cacheKey).ReadFile(path, callback);
                // After the body is written, the file is flagged Temporary and NotContentIndexed.
                // Each branch does the same with its own file name.
                new FileInfo(path).Attributes |= FileAttributes.Temporary | FileAttributes.NotContentIndexed;
            }
            else if (system == GalsavanUpdateSystem.GalsavanCare)
            {
                new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + "/" + system + "/GalsavanCare.zip?v=" + cacheKey).ReadFile(path, callback);
                new FileInfo(path).Attributes |= FileAttributes.Temporary | FileAttributes.NotContentIndexed;
            }
            else if (system == GalsavanUpdateSystem.Pro7)
            {
                new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + "/" + system + "/galravio-pharmindex-pro.zip?v=" + cacheKey).ReadFile(path, callback);
                new FileInfo(path).Attributes |= FileAttributes.Temporary | FileAttributes.NotContentIndexed;
            }
            else if (system == GalsavanUpdateSystem.EasyTi)
            {
                new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + "/" + system + "/easyti.exe?v=" + cacheKey).ReadFile(path, callback);
                new FileInfo(path).Attributes |= FileAttributes.Temporary | FileAttributes.NotContentIndexed;
            }
            else if (system == GalsavanUpdateSystem.UpdateService)
            {
                new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + "/" + system + "/UpdateService.zip?v=" + cacheKey).ReadFile(path, callback);
                new FileInfo(path).Attributes |= FileAttributes.Temporary | FileAttributes.NotContentIndexed;
            }
            else
            {
                // Unlike GetDownloadUrl, an unknown system throws here instead of producing a URL.
                throw new InvalidEnumArgumentException();
            }
        }

        private static UpdateInfo GetUpdateInfo(GalsavanUpdateSystem system, UpdateBranch branch)
        {
            // The query value changes each minute, so calls within the same minute share it.
            var cacheBuster = DateTime.Now.ToStringInvariant("yyyyMMddHHmm");
            var json = new HttpClient().CreateGetRequest(UpdateCdnUrl + branch.GetDescription() + $"/Update.json?v={cacheBuster}").ReadString();
            var infos = JSerialize.Deserialize<UpdateInfo[]>(json);
            // Entries are matched against the enum member's name, and First throws if none is
            // found.
            return infos.First(item => item.Name == system.ToString());
        }

        private static RegistryKey GetProServicePath(string proServiceName)
        {
            // Opened read-only. It is null when the service does not exist, and callers dispose
            // it.
            return Registry.LocalMachine.OpenSubKey(string.Concat(@"SYSTEM\CurrentControlSet\Services\", proServiceName));
        }

        private static RegistryKey GetGalsavanInstallationPath()
        {
            // Per-user key that holds AppPath under the ProductName subkey.
            return Registry.CurrentUser.OpenSubKey($@"SOFTWARE\GALRAVIO\{ProductName}");
        }

        private sealed class UpdateInfo
        {
            public string Name { get; set; }

            public string Version { get; set; }

            /// <summary>
            /// Marked so the JSON property fills this private string. ReleaseDate parses it on
            /// access with the dd.MM.yyyy pattern and is null when the string is absent.
            /// </summary>
            [JsonProperty("ReleaseDate")]
            private string _ReleaseDate { get; set; }

            [JsonIgnore]
            public DateTime? ReleaseDate => _ReleaseDate?.ToDateTime("dd.MM.yyyy");

            /// <summary>
            /// Names of the files GetDownloadSize queries one by one.
            /// </summary>
            public string[] Files { get; set; }
        }
    }
}
