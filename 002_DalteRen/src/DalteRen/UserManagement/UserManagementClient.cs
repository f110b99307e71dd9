/*
 * Writes to and deletes from the user-management database: update-service commands and maintenance
 * windows. Each method opens its own UserManagementModel from the stored connection string, makes
 * one change, saves and disposes the context. Each method is wrapped in Log.Method, so the call,
 * its duration and any exception are logged under the Database source. Three of the four methods
 * run on a thread-pool task through Task.Run, while RemoveMaintenanceWindow blocks the caller's
 * thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DalteRen.Update;
using DalteRen.UserManagement.Entities;
using DalteRen.UserManagement.Sql;
using DalteRen.UserManagement.Sql.Entities;
using ValbeRia.Logging;
using ValbeRia.Sql;

namespace DalteRen.UserManagement
{
    /// <summary>
    /// Zugriff auf die Benutzerverwaltung (PostgreSQL, Schema d4d).
    /// </summary>
    public class UserManagementClient
    {
        private readonly SqlConnectionString _ConnectionString;

        public UserManagementClient(SqlConnectionString connectionString)
        {
            _ConnectionString = connectionString;
        }

        /// <summary>Legt einen Befehl des Update-Dienstes für die Clients ab.</summary>
        public Task AddServiceCommand(UpdateServiceCommand command)
        {
            return Task.Run(() => Log.Method(LogEntrySource.Database, () =>
            {
                using (var context = new UserManagementModel(_ConnectionString))
                {
                    // The command is converted to its database entity by an explicit conversion,
                    // and nothing is written until SaveChanges runs.
                    context.UpdateServiceCommandSet.Add((DbUpdateServiceCommand)command);
                    context.SaveChanges();
                }
            }));
        }

        /// <summary>Legt ein Wartungsfenster an und gibt es mit seiner ID zurück.</summary>
        public Task<GalsavanMaintenance> AddMaintenanceWindow(GalsavanMaintenance maintenance)
        {
            return Task.Run(() => Log.Method(LogEntrySource.Database, () =>
            {
                using (var context = new UserManagementModel(_ConnectionString))
                {
                    var dbMaintenance = context.MaintenanceWindowSet.Add((DbMaintenance)maintenance);
                    context.SaveChanges();
                    // The conversion back happens after SaveChanges, so the returned object
                    // reflects the saved entity, including any key the database generated.
                    return (GalsavanMaintenance)dbMaintenance;
                }
            }));
        }

        /// <summary>Entfernt das Wartungsfenster mit der angegebenen ID.</summary>
        public void RemoveMaintenanceWindow(int id)
        {
            Log.Method(LogEntrySource.Database, () =>
            {
                using (var context = new UserManagementModel(_ConnectionString))
                {
                    // Removes every window with this ID; if none matches, the range is empty and
                    // SaveChanges writes nothing, without an error.
                    context.MaintenanceWindowSet.RemoveRange(context.MaintenanceWindowSet.Where(maintenance => maintenance.Id == id));
                    context.SaveChanges();
                }
            });
        }

        /// <summary>Entfernt die Befehle des Update-Dienstes, die älter als die angegebene Anzahl Tage sind.</summary>
        public Task RemoveServiceCommandsOlderThan(int days)
        {
            return Task.Run(() => Log.Method(LogEntrySource.Database, () =>
            {
                // The cutoff is taken from local time. With days = 7 at noon on the 10th, commands
                // created before noon on the 3rd are deleted. A negative value moves the cutoff
                // into the future and deletes more.
                var limit = DateTime.Now.AddDays(-days);
                using (var context = new UserManagementModel(_ConnectionString))
                {
                    context.UpdateServiceCommandSet.RemoveRange(context.UpdateServiceCommandSet.Where(command => command.CreationDate < limit));
                    context.SaveChanges();
                }
            }));
        }
    }
}
