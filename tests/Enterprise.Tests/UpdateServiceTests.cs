/*
 * Runs the update service end to end against a local update server and PostgreSQL. Each Try builds
 * a temp folder holding the served update tree (Update.json and package zips), an app folder,
 * installed Pro metadata and a freshly dropped database, and writes UpdateService.ini pointing at
 * all of them. Service.Start reads that ini and runs its jobs on the Quartz scheduler in
 * Service.Scheduler, so tests poll with Until for a fired trigger or a command row. They then
 * inspect files, UpdateServiceCommandSet and MaintenanceWindowSet rows, Service.ErrorCount and
 * UpdateStore. Service and UpdateStore are static, so each Try must be disposed, which stops the
 * service, before the next one starts it again.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DalteRen.Update;
using DalteRen.UserManagement.Sql;
using DalteRen.UserManagement.Sql.Entities;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;
using PelvaLor.Common;
using PelvaLor.Jobs;
using PelvaLor.Update;
using Quartz;
using ValbeRia.Sql;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The update service as it starts (Service.Start with a configuration), against the stand-in update server and PostgreSQL.</summary>
    [Collection("Registry")]
    public class UpdateServiceTests
    {
        /// <summary>
        /// Written as ReleaseDate into both Update.json entries in day.month.year form; the
        /// known-update case builds the matching DateTime(2026, 12, 1) itself for its UpdateStore
        /// key.
        /// </summary>
        private const string Date = "01.12.2026";

        /// <summary>
        /// A try: the stand-in's update folder (Update.json for the app and the Pro data, their zips), the app folder with
        /// data4doc.exe of version 0.0.0.0, installed Pro data 6.7.3 of the same date, a fresh database and the configuration.
        /// </summary>
        private sealed class Try : IDisposable
        {
            /// <summary>
            /// A new Guid per try gives each try its own folder under the temp path.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), "ustest_" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Shared by all tries in the process; Interlocked keeps the database suffix unique
            /// even if tries are built concurrently.
            /// </summary>
            private static int _Count;
            // one database per try: EF migrates a connection once per process
            public readonly SqlConnectionString Db = TestDatabase.Fresh("updateservice" + Interlocked.Increment(ref _Count));
            private readonly Servers.StubServer _Server;

            public string App => Path.Combine(Root, "app");

            /// <summary>
            /// app and pro are the versions the server offers; appZip false leaves the app package
            /// out so its download fails; installInSeconds places install_time that many seconds
            /// after now.
            /// </summary>
            public Try(string app, string pro, bool appZip = true, int installInSeconds = 3600)
            {
                // Seeds the current app_0 install with a config.ini on branch release, which the
                // first test expects to find copied into the new version folder.
                Directory.CreateDirectory(Path.Combine(App, "app", "app_0", "config"));
                File.WriteAllText(Path.Combine(App, "app", "app_0", "config", "config.ini"), "[update]\nbranch=release\n");
                File.Copy(typeof(GalsavanFramework.CSharp).Assembly.Location, Path.Combine(App, "data4doc.exe"));
                // The server serves Root/update, and url below ends in update/, so this folder is
                // reached through the release branch named in config.ini.
                var release = Path.Combine(Root, "update", "release");
                Directory.CreateDirectory(Path.Combine(release, "Pro7"));
                // In the interpolated strings {{ and }} produce single braces, giving a JSON array
                // of two package entries.
                File.WriteAllText(Path.Combine(release, "Update.json"),
                    $"[{{\"Name\":\"Galsavan\",\"Version\":\"{app}\",\"ReleaseDate\":\"{Date}\",\"Files\":[\"Galsavan.zip\"]}}," +
                    $"{{\"Name\":\"Pro7\",\"Version\":\"{pro}\",\"ReleaseDate\":\"{Date}\",\"Files\":[\"galravio-pharmindex-pro.zip\"]}}]");
                if (appZip)
                {
                    Directory.CreateDirectory(Path.Combine(release, "Galsavan"));
                    using (var zip = ZipFile.Open(Path.Combine(release, "Galsavan", "Galsavan.zip"), ZipArchiveMode.Create))
                    {
                        zip.CreateEntryFromFile(typeof(System.Data.Entity.DbContext).Assembly.Location, "data4doc.exe"); // product version 6.4.4
                        // readme.txt lets the first test tell that this package's files landed in
                        // app_6.4.4.
                        using (var writer = new StreamWriter(zip.CreateEntry("app/app_0/readme.txt").Open()))
                            writer.Write("app " + app);
                    }
                }
                // The Pro zip is always written and holds only an empty installer entry named
                // after the offered version.
                using (var zip = ZipFile.Open(Path.Combine(release, "Pro7", "galravio-pharmindex-pro.zip"), ZipArchiveMode.Create))
                    zip.CreateEntry($"MMI-Pharmindex-Pro-{pro}.exe");
                Directory.CreateDirectory(Path.Combine(Root, "data"));
                // Installed Pro data is 6.7.3, so an offered pro of 6.7.3 means no Pro update and
                // 6.8.0 means one.
                File.WriteAllText(Path.Combine(Root, "data", "proMetaData.json"), "{\"Version\":\"6.7.3\",\"DatabaseDrugDate\":\"2026-12-01T00:00:00\"}");
                _Server = new Servers.StubServer(Servers.StubServer.FreePort(), Path.Combine(Root, "update"));
                // install_time is local time now plus installInSeconds as HH:mm:ss, so 20 puts the
                // install 20 seconds after the try is built and the default 3600 keeps it an hour
                // away for the whole test.
                File.WriteAllText(Path.Combine(Root, "UpdateService.ini"),
                    $"[database]\nserver={Db.Host}\nport={Db.Port}\nusername={Db.Username}\npassword={Db.Password}\ndatabase={Db.Database}\n\n" +
                    $"[update]\nurl={_Server.BaseUrl}update/\npro_service=GalravioProTest\ninstall_time={DateTime.Now.AddSeconds(installInSeconds):HH:mm:ss}\n" +
                    $"main_app_directory={App}\ndata_directory={Path.Combine(Root, "data")}\n");
            }

            /// <summary>
            /// Tests await this and then poll, because the jobs run later on the scheduler.
            /// </summary>
            public Task Start() => Service.Start(Path.Combine(Root, "UpdateService.ini"));

            /// <summary>
            /// Returns all command rows in Id order so whole sequences can be compared; ToArray
            /// runs the query first so the tuple projection happens in memory.
            /// </summary>
            public (UpdateServiceCommandType Type, bool HasErros)[] Commands()
            {
                using (var context = new UserManagementModel(Db))
                    return context.UpdateServiceCommandSet.OrderBy(c => c.Id).ToArray().Select(c => (c.Type, c.HasErros)).ToArray();
            }

            public int MaintenanceWindows()
            {
                using (var context = new UserManagementModel(Db))
                    return context.MaintenanceWindowSet.Count();
            }

            public void Dispose()
            {
                // Waits for the static Service to stop so the next try can start it again.
                Service.Stop().Wait();
                _Server.Dispose();
            }
        }

        /// <summary>
        /// Polls every 250 ms for up to the given seconds (120 by default); the final Assert checks
        /// the condition once more, so a timeout fails the test.
        /// </summary>
        private static void Until(Func<bool> condition, int seconds = 120)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(250);
            Assert.True(condition());
        }

        /// <summary>The trigger has fired and no job is running (they run one after the other).</summary>
        private static bool Fired(string trigger) =>
            Service.Scheduler.GetTrigger(new TriggerKey(trigger)).Result?.GetPreviousFireTimeUtc() != null && !Service.Scheduler.GetCurrentlyExecutingJobs().Result.Any();

        [Fact]
        public async Task Service_FindsDownloadsAndInstallsTheAppUpdate_CleansOldCommandsAndChecksItsHealth()
        {
            // Captures log4net events on the root logger so the health-check message can be found;
            // the appender is removed after the try.
            var log = new MemoryAppender();
            ((Hierarchy)log4net.LogManager.GetRepository()).Root.AddAppender(log);
            using (var t = new Try("6.4.4", "6.7.3", installInSeconds: 20))
            {
                using (var context = new UserManagementModel(t.Db))
                {
                    // Seeds a command dated 8 days back before the service starts; the final
                    // command list holds one VosAppInfo row ahead of ContinueComputerRoutine.
                    context.UpdateServiceCommandSet.Add(new DbUpdateServiceCommand { Type = UpdateServiceCommandType.VosAppInfo, CreationDate = DateTime.Now.AddDays(-8) });
                    context.SaveChanges();
                }
                // an earlier install of 6.4.4 stopped half-way, leaving its folder with the in-progress marker
                Directory.CreateDirectory(Path.Combine(t.App, "app", "app_6.4.4"));
                File.WriteAllText(Path.Combine(t.App, "app", "app_6.4.4", ".updateinprogress"), "");

                await t.Start();
                Until(() => t.Commands().Any(c => c.Type == UpdateServiceCommandType.ContinueComputerRoutine));

                // selection.txt now names app_6.4.4, and the readme from the zip is in that folder
                // despite the half-finished earlier install.
                Assert.Equal("app_6.4.4", File.ReadAllText(Path.Combine(t.App, "app", "selection.txt")));
                Assert.Equal("app 6.4.4", File.ReadAllText(Path.Combine(t.App, "app", "app_6.4.4", "readme.txt")));
                // The zip holds no config.ini, so this one was carried over from app_0.
                Assert.True(File.Exists(Path.Combine(t.App, "app", "app_6.4.4", "config", "config.ini")));
                Assert.Equal(new[] { (UpdateServiceCommandType.VosAppInfo, false), (UpdateServiceCommandType.ContinueComputerRoutine, false) }, t.Commands());
                Assert.Equal(0, t.MaintenanceWindows());
                Assert.Equal(0, Service.ErrorCount);
                // updateStore.json in the data directory keys the update by version, an underscore
                // and the release date.
                Assert.Contains("\"6.4.4_", File.ReadAllText(Path.Combine(t.Root, "data", "updateStore.json")));
                Assert.Contains(log.GetEvents(), e => e.RenderedMessage.Contains("Health-Check: Service is running!"));
            }
            ((Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(log);
        }

        [Fact]
        public async Task Service_FindsAndDownloadsTheProUpdate_ItsInstallFailsAtTheWindowsService()
        {
            using (var t = new Try("0.0.0.0", "6.8.0", installInSeconds: 20))
            {
                var pro = Path.Combine(t.Root, "pro");
                Directory.CreateDirectory(pro);
                // Creates a service key under the pro_service name from the ini, with an ImagePath
                // inside the pro folder next to an empty ServiceUninstall.bat, giving the
                // installer a service and folder to work on.
                File.WriteAllText(Path.Combine(pro, "ServiceUninstall.bat"), "");
                using (var key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\GalravioProTest"))
                    key.SetValue("ImagePath", "\"" + Path.Combine(pro, "MSW.exe") + "\"");
                try
                {
                    await t.Start();
                    Until(() => t.Commands().Any(c => c.Type == UpdateServiceCommandType.ContinueComputerRoutine));

                    // ProInstaller stops the service with ServiceController, which Mono does not implement.
                    Assert.Equal(new[] { (UpdateServiceCommandType.MaintenanceNotification, false), (UpdateServiceCommandType.ContinueComputerRoutine, true) }, t.Commands());
                    Assert.Equal(1, Service.ErrorCount);
                    var update = UpdateStore.Updates.Values.Single(u => u.Version == "6.8.0");
                    // The Pro package stays downloaded and on disk, but its status is Failed.
                    Assert.Equal((true, UpdateStatus.Failed), (update.IsDownloaded, update.Status));
                    Assert.True(File.Exists(update.DownloadPath));
                    Assert.Equal(0, t.MaintenanceWindows());
                }
                finally
                {
                    // Runs even when an assertion fails, because the key under HKLM outlives the
                    // test.
                    Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\GalravioProTest");
                }
            }
        }

        [Fact]
        public async Task Checks_NoNewUpdate_FailedDownload_AndKnownUpdate()
        {
            // Both offers equal the installed versions, so after both check triggers fire nothing
            // is recorded and no update is current.
            using (var t = new Try("0.0.0.0", "6.7.3"))
            {
                await t.Start();
                Until(() => Fired("UpdateVosTrigger") && Fired("UpdateTrigger"));
                Assert.Empty(t.Commands());
                Assert.Equal(0, t.MaintenanceWindows());
                Assert.Null(Service.CurrentVosUpdate);
                Assert.Null(Service.CurrentProUpdate);
            }

            // Update.json offers 6.4.5 but its zip is missing, so the download fails and the
            // update is kept as not downloaded with status Failed.
            using (var t = new Try("6.4.5", "6.7.3", appZip: false))
            {
                await t.Start();
                Until(() => Fired("UpdateVosTrigger"));
                var update = UpdateStore.Updates.Values.Single(u => u.Version == "6.4.5");
                Assert.Equal((false, UpdateStatus.Failed), (update.IsDownloaded, update.Status));
                Assert.Empty(t.Commands());
                Assert.Null(Service.CurrentVosUpdate);
            }

            using (var t = new Try("6.4.6", "6.7.3"))
            {
                // Registers 6.4.6 as already downloaded under the version_releasedate key, so the
                // service takes it as current; with install_time an hour away it schedules the
                // install job and one maintenance window.
                var known = new UpdateInformation { Version = "6.4.6", ReleaseDate = new DateTime(2026, 12, 1), IsDownloaded = true };
                UpdateStore.Updates.Add($"{known.Version}_{known.ReleaseDate}", known);
                await t.Start();
                // Also waiting until no job runs keeps the checks from reading tables while a job
                // is still writing.
                Until(() => Service.CurrentVosUpdate == known && Service.CurrentMaintenance != null && !Service.Scheduler.GetCurrentlyExecutingJobs().Result.Any());
                Assert.True(await Service.Scheduler.CheckExists(new JobKey(InstallUpdatesJob.JobName)));
                Assert.Equal(1, t.MaintenanceWindows());
                Assert.Empty(t.Commands());
            }
        }
    }
}
