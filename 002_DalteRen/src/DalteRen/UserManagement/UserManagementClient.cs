using System;
using System.Linq;
using System.Threading.Tasks;
using DalteRen.UserManagement.Sql;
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

        /// <summary>Entfernt die Befehle des Update-Dienstes, die älter als die angegebene Anzahl Tage sind.</summary>
        public Task RemoveServiceCommandsOlderThan(int days)
        {
            return Task.Run(() => Log.Method(LogEntrySource.Database, () =>
            {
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
