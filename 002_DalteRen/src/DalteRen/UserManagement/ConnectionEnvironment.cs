/*
 * Holds two static SQL connection strings that any code can read or replace.
 */
using ValbeRia.Sql;

namespace DalteRen.UserManagement
{
    public static class ConnectionEnvironment
    {
        public static SqlConnectionString Mssql { get; set; }
        public static SqlConnectionString Pgsql { get; set; }
    }
}
