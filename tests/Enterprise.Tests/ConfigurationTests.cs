/*
 * Tests the server, user and UI configuration classes and the lookups of local PostgreSQL and PRO
 * installations, which read Windows registry keys through Microsoft.Win32. Each test first writes
 * the keys and files it needs, mostly under fresh temp folders, then builds the object under test
 * and compares what it read. Tests overwrite the same shared keys, so the Registry collection
 * keeps them from running in parallel with other tests in that collection.
 */
using System;
using System.IO;
using DalteRen;
using DalteRen.Care.Entities;
using DalteRen.Configuration;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using Microsoft.Win32;
using ValbeRia.Sql;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>Configs and the local data sources on Mono's registry (HKCU/HKLM keys are written first).</summary>
    [Collection("Registry")]
    public class ConfigurationTests
    {
        private static string TempDir()
        {
            // The "N" format gives a GUID without hyphens; the folder is created at once and not
            // removed by these tests.
            var dir = Path.Combine(Path.GetTempPath(), "cfgtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Sets HKCU\SOFTWARE\GALRAVIO\data4doc\AppPath, which ServerConfig reads through GalsavanUpdate.</summary>
        private static string AppPath(bool withPostgres)
        {
            var dir = TempDir();
            // Whether postgresql\data exists under the app path decides which connection string
            // the database section fills, as the theory below shows.
            if (withPostgres)
                Directory.CreateDirectory(Path.Combine(dir, "postgresql", "data"));
            // CreateSubKey opens the key if it already exists, so each call replaces the value
            // left by the previous test.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GALRAVIO\data4doc"))
                key.SetValue("AppPath", dir);
            return dir;
        }

        [Fact]
        public void ServerConfig_SavedAndLoadedBack_WithEverySection_PasswordEncrypted()
        {
            // None of these subfolders exist yet, so Save has to create them for the read that
            // follows to succeed.
            var path = Path.Combine(AppPath(false), "app", "app_1", "config", "config.ini");
            var cfg = new ServerConfig(path, true)
            {
                UpdateBranch = UpdateBranch.ReleaseCandidate, DalverexUrl = "http://127.0.0.1:1/dalverex/", DalverexToken = "tok",
                MedicUrl = "http://127.0.0.1:1/medic/", MedicPartnerId = "p1", ProUrl = "http://127.0.0.1:1/pro/", ProTimeout = 15,
                CareUrl = "http://127.0.0.1:1/care/", UserSessionModeEnabled = true, FhirDoNotDeleteBundle = true,
                ElectronicPrescriptionEnabled = true, EasyTiUrl = "https://127.0.0.1:8443/", DigaModeEnabled = true,
                ConnectionString = new SqlConnectionString("127.0.0.1", "Data4DocUser", "geheim-pg", "data4doc", 5433),
                ConnectionStringMsSql = new SqlConnectionString("sqlhost", "sa", "geheim-ms", "d4d", 0)
            };
            cfg.Save(path);

            var text = File.ReadAllText(path);
            // Neither password text appears in the file, so both connection passwords are written
            // encrypted.
            Assert.DoesNotContain("geheim", text);
            // A true flag is written as yes.
            Assert.Contains("do_not_delete_bundle=yes", text);

            // Loading the same file back gives the plain passwords, so reading decrypts them.
            var back = new ServerConfig(path, true);
            Assert.Equal(UpdateBranch.ReleaseCandidate, back.UpdateBranch);
            Assert.Equal(("http://127.0.0.1:1/dalverex/", "tok"), (back.DalverexUrl, back.DalverexToken));
            Assert.Equal(("http://127.0.0.1:1/medic/", "p1"), (back.MedicUrl, back.MedicPartnerId));
            Assert.Equal(("http://127.0.0.1:1/pro/", 15), (back.ProUrl, back.ProTimeout));
            Assert.Equal(("http://127.0.0.1:1/care/", true), (back.CareUrl, back.UserSessionModeEnabled));
            Assert.True(back.FhirDoNotDeleteBundle && back.ElectronicPrescriptionEnabled && back.DigaModeEnabled);
            Assert.Equal("https://127.0.0.1:8443/", back.EasyTiUrl);
            Assert.Equal(("127.0.0.1", "Data4DocUser", "geheim-pg", "data4doc", 5433),
                (back.ConnectionString.Host, back.ConnectionString.Username, back.ConnectionString.Password, back.ConnectionString.Database, back.ConnectionString.Port));
            Assert.Equal(("sqlhost", "sa", "geheim-ms", "d4d"),
                (back.ConnectionStringMsSql.Host, back.ConnectionStringMsSql.Username, back.ConnectionStringMsSql.Password, back.ConnectionStringMsSql.Database));
        }

        /// <summary>
        /// Runs once with and once without the Postgres data folder.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ServerConfig_MissingSections_GiveDefaults_DatabaseByPostgresFolder(bool postgres)
        {
            var path = Path.Combine(AppPath(postgres), "config.ini");
            // Only the PRO and database sections are present, so every other value must come from
            // defaults; the password is written encrypted, the form the loader decrypts.
            File.WriteAllText(path, "[mpi_pro]\nurl=http://127.0.0.1:1/pro/\n[database]\nserver=dbhost\nusername=u\n" +
                                    $"password={StaticEncryption.EncryptString("pw")}\ndatabase=data4doc\nport=5433\n");

            var cfg = new ServerConfig(path, true);
            // Defaults for absent sections: the Release branch, a PRO timeout of 60 and all
            // feature flags off.
            Assert.Equal(UpdateBranch.Release, cfg.UpdateBranch);
            Assert.Equal("https://vidalid.gelbe-liste.de/api/v2/", cfg.DalverexUrl);
            Assert.Equal("https://mpi.med-i-cloud.ws/medic/1/", cfg.MedicUrl);
            Assert.Equal(60, cfg.ProTimeout);
            Assert.Equal("https://api.data4care.de/", cfg.CareUrl);
            Assert.Equal("https://localhost:8443/", cfg.EasyTiUrl);
            Assert.False(cfg.ElectronicPrescriptionEnabled || cfg.DigaModeEnabled || cfg.FhirDoNotDeleteBundle);

            // The single database section fills ConnectionString when the Postgres folder exists
            // and ConnectionStringMsSql otherwise, leaving the other with a null Host; port 5433
            // survives only in the Postgres case and becomes 0 otherwise.
            var (used, unused) = postgres ? (cfg.ConnectionString, cfg.ConnectionStringMsSql) : (cfg.ConnectionStringMsSql, cfg.ConnectionString);
            Assert.Equal(("dbhost", "pw", postgres ? 5433 : 0), (used.Host, used.Password, used.Port));
            Assert.Null(unused.Host);
        }

        [Fact]
        public void UserConfig_LoadsItsFile()
        {
            var path = Path.Combine(TempDir(), "user.ini");
            // Section and key names differ in case from the properties and the values use yes, no
            // and on; these are expected to read as booleans, and an empty url as null.
            File.WriteAllText(path, "[NET]\nSkip_Online_Check=yes\nskip_system_check=no\n[logging]\nverbose=on\n[fhir]\nurl=\n");

            var cfg = new UserConfig(path, true);
            Assert.True(cfg.SkipOnlineCheck);
            Assert.False(cfg.SkipSystemCheck);
            Assert.True(cfg.LoggingVerbose);
            Assert.Null(cfg.FhirUrl);
        }

        [Fact]
        public void UiConfig_ToJsonAndBack()
        {
            // Wie VosUser.UiConfig: aus der gespeicherten (hier leeren) Zeichenfolge.
            var ui = new UiConfig(string.Empty)
            {
                MinimizeToTray = 2, CollapsedProductSearchFilters = new[] { "atc" }, ProductSearchInCompanyName = false,
                InteractionMinimumSeverity = GalsavanInteractionSeverity.Moderate, ProductInformationGridSplitterPosition = 0.4,
                License = new UserLicense { ModuleBase = true, ModuleDentist = true, ModuleDentistExpiry = DateTime.Now.AddDays(-1) },
                Facility = new CareFacility { Name = "Pflegeheim Am See" }
            };

            // AsString gives the serialised text, the string constructor parses it and the copy
            // constructor copies the result, so one line covers all three paths.
            var back = new UiConfig(new UiConfig(ui.AsString()));
            Assert.Equal(2, back.MinimizeToTray);
            Assert.Equal(new[] { "atc" }, back.CollapsedProductSearchFilters);
            Assert.False(back.ProductSearchInCompanyName);
            // Never set above, so its default of true is expected to survive the round trip.
            Assert.True(back.ProductSearchInProductName);
            Assert.Equal(GalsavanInteractionSeverity.Moderate, back.InteractionMinimumSeverity);
            Assert.Equal(0.4, back.ProductInformationGridSplitterPosition);
            Assert.Equal("Pflegeheim Am See", back.Facility.Name);
            Assert.True(back.License.IsModuleBaseActive);
            // The dentist module is switched on but expired a day ago, so it counts as inactive.
            Assert.False(back.License.IsModuleDentistActive);

            // Alte Schweregrad-Nummern (ohne Version) werden umgestellt.
            Assert.Equal(GalsavanInteractionSeverity.Severe, new UiConfig("{\"InteractionMinimumSeverity\":1}").InteractionMinimumSeverity);
        }

        [Fact]
        public void PostgreSql15_FoundFromRegistry_StaleKeyRemoved()
        {
            const string installations = @"SOFTWARE\PostgreSQL\Installations";
            var baseDir = TempDir();
            Directory.CreateDirectory(Path.Combine(baseDir, "bin"));
            // An empty pg_ctl.exe under bin is enough for this installation to be found.
            File.WriteAllText(Path.Combine(baseDir, "bin", "pg_ctl.exe"), "");
            using (var root = Registry.LocalMachine.CreateSubKey(installations))
            {
                // Removing every existing subkey leaves only the two entries created below.
                foreach (var name in root.GetSubKeyNames())
                    root.DeleteSubKeyTree(name);
                using (var stale = root.CreateSubKey("postgresql-x64-15-old"))
                {
                    stale.SetValue("Version", "15-15.2-1");
                    stale.SetValue("Base Directory", Path.Combine(baseDir, "missing"));
                }
                using (var good = root.CreateSubKey("postgresql-x64-15"))
                {
                    good.SetValue("Version", "15-15.8-1");
                    good.SetValue("Base Directory", baseDir);
                }
            }

            // Expected to delete only the entry whose base directory is missing and keep the valid
            // one.
            PostgreSqlDataSource.CleanupRegistry();

            using (var root = Registry.LocalMachine.OpenSubKey(installations))
                Assert.Equal(new[] { "postgresql-x64-15" }, root.GetSubKeyNames());
            Assert.True(PostgreSqlDataSource.IsPostgres15Installed(out var dir, out var version));
            // The registry version text 15-15.8-1 comes back with its hyphens turned into dots.
            Assert.Equal((baseDir, "15.15.8.1"), (dir, version));
        }

        [Fact]
        public void ProPort_FromServiceConf_ThroughParameters_WrittenAsD4DPort()
        {
            var appDir = TempDir();
            // The conf text has a comment line, a host line and a capitalised key with spaces
            // around "="; GetProPort is expected to pick out 8091.
            File.WriteAllText(Path.Combine(appDir, "service.conf"), "# PRO\nhost=0.0.0.0\nPort = 8091\n");
            var service = @"SYSTEM\CurrentControlSet\Services\" + ProDataSource.ProServiceName;
            // AppDirectory in the service's Parameters key tells GetProPort where service.conf
            // lies.
            using (var parameters = Registry.LocalMachine.CreateSubKey(service + @"\Parameters"))
                parameters.SetValue("AppDirectory", appDir);

            var port = ProDataSource.GetProPort();
            ProDataSource.AddPortParameterToProServiceRegistry(port);

            Assert.Equal(8091, port);
            using (var parameters = Registry.LocalMachine.OpenSubKey(service + @"\Parameters"))
                Assert.Equal("8091", parameters.GetValue("D4DPort"));
        }
    }
}
