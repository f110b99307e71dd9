/*
 * Covers the user-management layer against PostgreSQL and in memory. TestDatabase gives each
 * caller its own database, named from PGDATABASE plus a suffix and dropped first, which the
 * model's migrations then rebuild. The tests check DataMigration on an empty database and the
 * age-based cleanup of update service commands. They also check the explicit conversions between
 * Db* rows and Galsavan* entities, and the LANR and privilege logic on GalsavanUser.
 */
using System;
using System.Linq;
using DalteRen;
using DalteRen.Update;
using DalteRen.UserManagement;
using DalteRen.UserManagement.Entities;
using DalteRen.UserManagement.Migration;
using DalteRen.UserManagement.Results;
using DalteRen.UserManagement.Sql;
using DalteRen.UserManagement.Sql.Entities;
using Npgsql;
using ValbeRia.Sql;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>A fresh database on the PostgreSQL that .ci/run starts (PGHOST, PGPORT, PGUSER, PGPASSWORD, PGDATABASE).</summary>
    internal static class TestDatabase
    {
        /// <summary>
        /// Unset variables fall back to local defaults, so the tests run without the CI environment
        /// too.
        /// </summary>
        private static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

        /// <summary>
        /// int.Parse throws if PGPORT is set but not a number.
        /// </summary>
        private static SqlConnectionString On(string database) =>
            new SqlConnectionString(Env("PGHOST", "127.0.0.1"), Env("PGUSER", "d4d"), Env("PGPASSWORD", "d4d"), database, int.Parse(Env("PGPORT", "5432")));

        /// <summary>Drops the database {PGDATABASE}_{name}; the model's migrations create it again.</summary>
        public static SqlConnectionString Fresh(string name)
        {
            // With PGDATABASE unset and name migrate this is d4d_migrate.
            var target = On(Env("PGDATABASE", "d4d") + "_" + name);
            // ClearAllPools closes this process's idle pooled connections and WITH (FORCE) ends
            // any other sessions, so neither blocks the drop.
            NpgsqlConnection.ClearAllPools();
            // Connects to the postgres database, since PostgreSQL cannot drop the database a
            // session is connected to.
            using (var connection = new NpgsqlConnection(On("postgres").AsString()))
            {
                connection.Open();
                // Double quotes keep the name's case as written instead of folding it to lower
                // case.
                new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{target.Database}\" WITH (FORCE)", connection).ExecuteNonQuery();
            }
            return target;
        }
    }

    public class UserManagementTests
    {
        [Fact]
        public void Migrate_FreshDatabase_IsNewInstallationWithSeed_ThenAlreadyMigrated()
        {
            var pgsql = TestDatabase.Fresh("migrate");

            // On the dropped database Migrate reports NewInstallation and seeds the data checked
            // below.
            Assert.Equal(DataMigrationResult.NewInstallation, DataMigration.Migrate(new SqlConnectionString(), pgsql));

            using (var context = new UserManagementModel(pgsql))
            {
                // Reads every public field of GalsavanPrivilegeNames by reflection, so the seed
                // must hold one privilege per constant and a constant added without seeding fails
                // here.
                var names = typeof(GalsavanPrivilegeNames).GetFields().Select(f => (string)f.GetValue(null)).OrderBy(n => n).ToArray();
                Assert.Equal(names, context.PrivilegeSet.Select(p => p.Name).OrderBy(n => n).ToArray());
                // Include loads the role's Privileges with it, and Single requires exactly one
                // seeded role.
                var role = context.RoleSet.Include("Privileges").Single();
                Assert.Equal("Administratoren", role.Name);
                Assert.True(role.IsDefault);
                Assert.Equal(names.Length, role.Privileges.Count);
                var unit = context.BusinessUnitSet.Single();
                // The seeded business unit's HouseListBusinessUnitID points at its own Id.
                Assert.Equal(("Praxis", "039999999", (int?)unit.Id), (unit.Name, unit.Bsnr, unit.HouseListBusinessUnitID));
                Assert.Equal("NewInstallation", context.DictionaryValueSet.Single(v => v.Key == "DatabaseMigrationState").Value);
            }

            // A second run on the same database reports AlreadyMigrated and adds no second role.
            Assert.Equal(DataMigrationResult.AlreadyMigrated, DataMigration.Migrate(new SqlConnectionString(), pgsql));
            using (var context = new UserManagementModel(pgsql))
                Assert.Equal(1, context.RoleSet.Count());
        }

        [Fact]
        public async System.Threading.Tasks.Task RemoveServiceCommandsOlderThan_RemovesOnlyOlderCommands()
        {
            var pgsql = TestDatabase.Fresh("commands");
            using (var context = new UserManagementModel(pgsql))
            {
                context.UpdateServiceCommandSet.Add(new DbUpdateServiceCommand { Type = UpdateServiceCommandType.VosAppInfo, Content = "old", CreationDate = DateTime.Now.AddDays(-8) });
                context.UpdateServiceCommandSet.Add(new DbUpdateServiceCommand { Type = UpdateServiceCommandType.ContinueComputerRoutine, Content = "new", CreationDate = DateTime.Now });
                context.SaveChanges();
            }

            // With a cutoff of 7 days the row dated 8 days back is removed and the one dated now
            // stays.
            await new UserManagementClient(pgsql).RemoveServiceCommandsOlderThan(7);

            using (var context = new UserManagementModel(pgsql))
                Assert.Equal(new[] { "new" }, context.UpdateServiceCommandSet.Select(c => c.Content).ToArray());
        }

        [Fact]
        public void DbEntities_ConvertToAndFromEntities()
        {
            // A null EnableReleaseManagement becomes false on the entity; after setting true,
            // converting back gives true as bool?.
            var unit = (GalsavanBusinessUnit)new DbBusinessUnit { Id = 3, Name = "Praxis", Bsnr = "039999999", City = "Köln", EnableReleaseManagement = null };
            Assert.Equal((3, "Praxis", "039999999", "Köln", false), (unit.Id, unit.Name, unit.Bsnr, unit.City, unit.EnableReleaseManagement));
            unit.EnableReleaseManagement = true;
            var dbUnit = (DbBusinessUnit)unit;
            Assert.Equal((3, "Köln", (bool?)true), (dbUnit.Id, dbUnit.City, dbUnit.EnableReleaseManagement));

            var key = (GalsavanCryptoKey)new DbCryptoKey { Id = 4, MachineName = "PC1", KeyType = "RSA", KeyData = new byte[] { 1, 2 } };
            Assert.Equal((4, "PC1", "RSA", (byte)2), (key.Id, key.MachineName, key.KeyType, key.KeyData[1]));
            Assert.Equal("RSA", ((DbCryptoKey)key).KeyType);
            // Both conversion directions map null to null instead of throwing.
            Assert.Null((GalsavanCryptoKey)(DbCryptoKey)null);

            var hardwareId = (GalsavanHardwareId)new DbHardwareId { Id = 5, MachineName = "PC1", HardwareIdValue = "HW", Signature = "SIG" };
            Assert.Equal((5, "HW", "SIG"), (hardwareId.Id, hardwareId.HardwareIdValue, hardwareId.Signature));
            Assert.Equal("PC1", ((DbHardwareId)hardwareId).MachineName);
            Assert.Null((DbHardwareId)(GalsavanHardwareId)null);
        }

        [Fact]
        public void User_Lanrs_JoinSplitRemoveAndChooseTheEffectiveOne()
        {
            // DbLanr joins the LANRs with ';'; Lanr1 to Lanr3 read positions and the missing
            // fourth reads as null.
            var user = new GalsavanUser { DbLanr = "111111100;222222200;333333300" };
            Assert.Equal(("111111100", "333333300", (string)null, 3), (user.Lanr1, user.Lanr3, user.Lanr4, user.LanrCount));
            Assert.Equal("111111100, 222222200, 333333300", user.LanrDisplayName);

            // RemoveLanr(1) drops the first entry, so the index is 1-based, and the rest is
            // rejoined with ';'.
            user.RemoveLanr(1);
            Assert.Equal("222222200;333333300", user.DbLanr);
            // GetLanr beyond the stored entries throws, unlike the null from Lanr4.
            Assert.Throws<IndexOutOfRangeException>(() => user.GetLanr(6));

            // SelectedLanr counts only while it is one of the user's LANRs; 999999900 is not, so
            // EffectiveLanr falls back to 222222200, now the first entry.
            user.SelectedLanr = "333333300";
            Assert.Equal("333333300", user.EffectiveLanr);
            user.SelectedLanr = "999999900";
            Assert.Equal("222222200", user.EffectiveLanr);

            // An assistant with IsDalverex false takes SelectedAssignedLanr; when that is null it
            // gets 222222200, which is both the assigned user's first and effective LANR here.
            var assistant = new GalsavanUser { IsDalverex = false, SelectedAssignedUser = user, SelectedAssignedLanr = "333333300" };
            Assert.Equal("333333300", assistant.EffectiveLanr);
            assistant.SelectedAssignedLanr = null;
            Assert.Equal("222222200", assistant.EffectiveLanr);
        }

        [Fact]
        public void User_HasPrivilege_ThroughAnyOfItsRoles()
        {
            var user = new GalsavanUser();
            user.Roles.Add(new GalsavanRole { Privileges = new GalsavanPrivilegeCollection(new[] { new GalsavanPrivilege { Name = GalsavanPrivilegeNames.ManageUsers } }) });
            // Both roles grant ManageUsers.
            user.Roles.Add(new GalsavanRole { Privileges = new GalsavanPrivilegeCollection(new[] { new GalsavanPrivilege { Name = GalsavanPrivilegeNames.ManageUsers }, new GalsavanPrivilege { Name = GalsavanPrivilegeNames.ManageRoles } }) });

            // PrivilegeNames lists each name once, in the order first seen across the roles.
            Assert.Equal(new[] { GalsavanPrivilegeNames.ManageUsers, GalsavanPrivilegeNames.ManageRoles }, user.PrivilegeNames);
            // HasPrivilege is true when any one of the given names is held.
            Assert.True(user.HasPrivilege(GalsavanPrivilegeNames.ManageMaintenance, GalsavanPrivilegeNames.ManageRoles));
            Assert.False(user.HasPrivilege(GalsavanPrivilegeNames.ManageMaintenance));
        }
    }
}
