/*
 * Moves user-management data from a SQL Server database into PostgreSQL once, and records the
 * outcome under a dictionary key so that later calls stop early. Migrate first checks that key,
 * then decides between a fresh install and a copy. For a copy it truncates the PostgreSQL tables,
 * turns Id columns into identity columns and copies every table row by row. Each source row is
 * read into a column-to-value dictionary, mapped to an entity type found by reflection and filled
 * by property name. It is then inserted through either a parameterised generic insert or a
 * hand-built link-table insert. Any failure falls back to an empty database seeded with
 * privileges, an administrator role and a root business unit.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Text;
using DalteRen.UserManagement.Results;
using DalteRen.UserManagement.Sql;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Logging;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Migration
{
    /// <summary>
    /// Row shape for the user_role link table. GetEntityTypeByName finds it by name, because no
    /// type is named after the table, and CreateEntityFromRowData fills both IDs from the columns
    /// of the same names.
    /// </summary>
    internal class DbUserToRole : SqlEntity
    {
        public int? UserID { get; set; }
        public int? RoleID { get; set; }
    }
    internal class DbRoleToPrivilege : SqlEntity
    {
        public int? RoleID { get; set; }
        public int? PrivilegeID { get; set; }
    }
    internal class DbUserToBusinessUnit : SqlEntity
    {
        public int? UserID { get; set; }
        public int? BusinessUnitID { get; set; }
    }
    internal class DbUserToAssignedUser : SqlEntity
    {
        public int? UserID { get; set; }
        public int? AssignedUserID { get; set; }
    }
    public class DataMigration
    {
        /// <summary>
        /// Tables truncated and copied, in this order. During the copy, session_replication_role is
        /// set to replica, so PostgreSQL skips foreign-key triggers and link tables need not follow
        /// the rows they reference. Names are quoted in the SQL, which lets the reserved word user
        /// serve as a table name.
        /// </summary>
        public static List<string> AllTableNames = new List<string>
        { 
            "businessunit", "user", "dictionaryvalue", "maintenance", "privilege", "role", "role_privilege", "user_assigneduser", "user_businessunit", "user_role"
        };

        /// <summary>
        /// Tables whose Id column CheckAndChangeDataType turns into an identity column; the four
        /// link tables are left out.
        /// </summary>
        public static List<string> OnlyBaseTableNames = new List<string>
        {
            "businessunit", "dictionaryvalue", "maintenance", "privilege", "role", "user"
        };

        /// <summary>
        /// Empties every table in AllTableNames. RESTART IDENTITY resets the tables' sequences.
        /// CASCADE also truncates tables that reference a truncated table by foreign key, which
        /// PostgreSQL would otherwise refuse.
        /// </summary>
        private static void ResetDbData(UserManagementModel context)
        {
            var sql = "TRUNCATE TABLE \"d4d\".\"{0}\" RESTART IDENTITY CASCADE";

            foreach (var tableName in AllTableNames)
            {
                // For user this gives TRUNCATE TABLE "d4d"."user" RESTART IDENTITY CASCADE.
                var truncateTableQuery = string.Format(sql, tableName);
                context.Database.ExecuteSqlCommand(truncateTableQuery);
            }
        }

        /// <summary>
        /// Returns AlreadyMigrated, NewInstallation, MigrationComplete or MigrationError. Each
        /// returning path except AlreadyMigrated first stores the migration-state key, so the next
        /// call returns AlreadyMigrated whatever value was stored.
        /// </summary>
        public static DataMigrationResult Migrate(SqlConnectionString mssqlConnectionString, SqlConnectionString pgsqlConnectionString)
        {
            // Dictionary key whose presence, with any value, marks the migration as already
            // decided.
            string migrationState = "DatabaseMigrationState";
            try
            {
                //check database state
                using (var context = new UserManagementModel(pgsqlConnectionString, true))
                {
                    var dbState = context.DictionaryValueSet?.FirstOrDefault(e => e.Key == migrationState);
                    if (dbState != null)
                    {
                        return DataMigrationResult.AlreadyMigrated;
                    }
                }

                //check if msqql database exists
                try
                {
                    // An invalid SQL Server connection string and a SqlException on opening both
                    // count as having no source database. The install is then recorded as new and
                    // the PostgreSQL data is left as it is.
                    if (!mssqlConnectionString.IsMsSqlValid)
                    {
                        MarkAsNewInstallation(migrationState, pgsqlConnectionString);
                        return DataMigrationResult.NewInstallation;
                    }
                   
                    // The connection is opened and closed at once, only to test whether the source
                    // can be reached.
                    using (var msSqlConnection = new SqlConnection(mssqlConnectionString.AsMsSqlString(5)))
                    {
                        msSqlConnection?.Open();
                    }
                }
                catch (SqlException)
                {
                    MarkAsNewInstallation(migrationState, pgsqlConnectionString);
                    return DataMigrationResult.NewInstallation;
                }

                //empty database
                using (var context = new UserManagementModel(pgsqlConnectionString, true))
                {
                    // Clears all target tables before copying, so the copy starts from empty
                    // tables with reset sequences.
                    ResetDbData(context);
                }
                //fix identity problem in database
                CheckAndChangeDataType(pgsqlConnectionString);

                //migration data
                Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, $"Data migration from MSSQL Express to PostgreSQL started.");
                // Both connections stay open for the whole copy. session_replication_role is a
                // per-session setting, so it must be in force on the same PostgreSQL connection
                // that performs the inserts.
                using (var msSqlConnection = new SqlConnection(mssqlConnectionString.AsMsSqlString(15)))
                {
                    using (var pgSqlConnection = new NpgsqlConnection(pgsqlConnectionString.AsString()))
                    {
                        msSqlConnection.Open();
                        pgSqlConnection.Open();

                        //disable identity check
                        using (var disableIdentityCmd = new NpgsqlCommand("SET session_replication_role = 'replica';", pgSqlConnection))
                        {
                            // In replica mode PostgreSQL fires no ordinary triggers, including
                            // those that enforce foreign keys, so it accepts rows that reference
                            // tables not yet copied.
                            disableIdentityCmd.ExecuteNonQuery();
                        }

                        foreach (var tableName in AllTableNames)
                        {
                            Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, $"Start migrating table '[dbo].[{tableName}]' to 'd4d.{tableName}'.");
                            var query = $"SELECT * FROM [dbo].[{tableName}]";
                            // Loads the whole source table into memory before inserting. Because
                            // of SELECT *, every source column name must match an entity property
                            // name exactly.
                            var rows = GetDataFromTable(msSqlConnection, query);

                            foreach (var row in rows)
                            {
                                // Type lookup and entity building run for each row. For example, a
                                // row from role maps to DbRole and goes through the generic insert
                                // below.
                                var entityType = GetEntityTypeByName(tableName);
                                var entity = CreateEntityFromRowData(entityType, row);

                                // Used only by the four link-table cases, which write their two
                                // IDs as literal numbers rather than as parameters.
                                var insertQuery = new StringBuilder();
                                
                                switch (entityType.Name)
                                {
                                    // The cast fixes T for the generic InsertEntity, so its
                                    // reflection sees the properties of the concrete entity.
                                    case nameof(DbBusinessUnit):
                                        InsertEntity(pgSqlConnection, (DbBusinessUnit)entity, tableName);
                                        break;
                                    case nameof(DbDictionaryValue):
                                        InsertEntity(pgSqlConnection, (DbDictionaryValue)entity, tableName);
                                        break;
                                    case nameof(DbMaintenance):
                                        InsertEntity(pgSqlConnection, (DbMaintenance)entity, tableName);
                                        break;
                                    case nameof(DbPrivilege):
                                        InsertEntity(pgSqlConnection, (DbPrivilege)entity, tableName);
                                        break;
                                    case nameof(DbRole):
                                        InsertEntity(pgSqlConnection, (DbRole)entity, tableName);
                                        break;
                                    case nameof(DbUser):
                                        InsertEntity(pgSqlConnection, (DbUser)entity, tableName);
                                        break;
                                    case nameof(DbRoleToPrivilege):
                                        // For RoleID 3 and PrivilegeID 7 the text becomes INSERT
                                        // INTO d4d.role_privilege ("RoleID", "PrivilegeID") VALUES
                                        // (3, 7).
                                        insertQuery.Append($"INSERT INTO d4d.role_privilege (\"RoleID\", \"PrivilegeID\") VALUES (");
                                        insertQuery.Append(((DbRoleToPrivilege)entity).RoleID);
                                        insertQuery.Append(", ");
                                        insertQuery.Append(((DbRoleToPrivilege)entity).PrivilegeID);
                                        insertQuery.Append(")");
                                        InsertEntity(pgSqlConnection, insertQuery.ToString());
                                        break;
                                    case nameof(DbUserToAssignedUser):
                                        insertQuery.Append($"INSERT INTO d4d.user_assigneduser (\"UserID\", \"AssignedUserID\") VALUES (");
                                        insertQuery.Append(((DbUserToAssignedUser)entity).UserID);
                                        insertQuery.Append(", ");
                                        insertQuery.Append(((DbUserToAssignedUser)entity).AssignedUserID);
                                        insertQuery.Append(")");
                                        InsertEntity(pgSqlConnection, insertQuery.ToString());
                                        break;
                                    case nameof(DbUserToBusinessUnit):
                                        insertQuery.Append($"INSERT INTO d4d.user_businessunit (\"UserID\", \"BusinessUnitID\") VALUES (");
                                        insertQuery.Append(((DbUserToBusinessUnit)entity).UserID);
                                        insertQuery.Append(", ");
                                        insertQuery.Append(((DbUserToBusinessUnit)entity).BusinessUnitID);
                                        insertQuery.Append(")");
                                        InsertEntity(pgSqlConnection, insertQuery.ToString());
                                        break;
                                    case nameof(DbUserToRole):
                                        insertQuery.Append($"INSERT INTO d4d.user_role (\"UserID\", \"RoleID\") VALUES (");
                                        insertQuery.Append(((DbUserToRole)entity).UserID);
                                        insertQuery.Append(", ");
                                        insertQuery.Append(((DbUserToRole)entity).RoleID);
                                        insertQuery.Append(")");
                                        InsertEntity(pgSqlConnection, insertQuery.ToString());
                                        break;
                                }
                            }
                            Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, $"Data from table '[dbo].[{tableName}]' to 'd4d.{tableName}' successfully transfered.");
                        }

                        //enable identity check
                        using (var enableIdentityCmd = new NpgsqlCommand("SET session_replication_role = 'origin';", pgSqlConnection))
                        {
                            // Returns the session to normal trigger behaviour before the
                            // connection is closed.
                            enableIdentityCmd.ExecuteNonQuery();
                        }
                    }
                }

                using (var context = new UserManagementModel(pgsqlConnectionString, true))
                {
                    // Written only after all tables are copied, so MigrationComplete is stored
                    // only when every insert succeeded.
                    DbDictionaryValue dbState = new DbDictionaryValue { Key = migrationState, Value = MigrationState.MigrationComplete.GetDescription() };
                    context.DictionaryValueSet.Add(dbState);
                    context.SaveChanges();
                }

                Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, $"Data migration from MSSQL Express to PostgreSQL successfully completed.");
                return DataMigrationResult.MigrationComplete;
            }
            catch (Exception ex)
            {
                // Any exception lands here, whether it comes from the state check, the reset, the
                // identity change or the copy.
                Log.Exception(LogEntrySeverity.Error, LogEntrySource.Database, ex);
                
                using (var context = new UserManagementModel(pgsqlConnectionString, true))
                {
                    // Clears any partly copied rows and seeds defaults on the same context.
                    // NewInstallation is then recorded, so the failed copy is not retried on the
                    // next call.
                    ResetDbData(context);
                    SeedData(context);
                }
                MarkAsNewInstallation(migrationState, pgsqlConnectionString);
                return DataMigrationResult.MigrationError;
            }
        }

        /// <summary>
        /// Order matters. Privileges must exist before SeedRoles gives a newly created role all of
        /// them. On an empty database SeedPrivileges sees no role yet, so that grant happens in
        /// SeedRoles instead.
        /// </summary>
        internal static void SeedData(UserManagementModel context)
        {
            SeedPrivileges(context);
            SeedRoles(context);
            SeedBusinessUnits(context);
        }

        #region seed privileges

        /// <summary>
        /// Adds or removes privileges if there are missing privileges in database or too many privileges in database.
        /// </summary>
        private static void SeedPrivileges(UserManagementModel context)
        {
            // Expected names come from the public fields of GalsavanPrivilegeNames, read as static
            // string values; a field of another type would fail the cast.
            string[] privilegeNames = typeof(GalsavanPrivilegeNames).GetFields().Select(field => (string)field.GetValue(null)).ToArray();
            string[] privilegeNamesInDatabase = context.PrivilegeSet.Select(privilege => privilege.Name).ToArray();

            // Except gives a set difference without duplicates. For database names {A, B} and
            // expected names {B, C}, A is removed and C is added.
            string[] privilegesToRemove = privilegeNamesInDatabase.Except(privilegeNames).ToArray();
            string[] privilegesToAdd = privilegeNames.Except(privilegeNamesInDatabase).ToArray();

            foreach (string privilege in privilegesToRemove)
            {
                context.PrivilegeSet.RemoveRange(context.PrivilegeSet.Where(priv => priv.Name == privilege));
            }

            foreach (string privilegeToAdd in privilegesToAdd)
            {
                context.PrivilegeSet.Add(new DbPrivilege { Name = privilegeToAdd });
            }

            List<string> changedPrivilegesStrings = new List<string>();
            if (privilegesToRemove.Any()) changedPrivilegesStrings.Add("Removed: " + String.Join(", ", privilegesToRemove));
            if (privilegesToAdd.Any()) changedPrivilegesStrings.Add("Added: " + String.Join(", ", privilegesToAdd));

            // With the example above, the log reads "Seeding privileges. Removed: A; Added: C".
            Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, "Seeding privileges. " +
                (changedPrivilegesStrings.Any() ? String.Join("; ", changedPrivilegesStrings) : "No changes.")
                );

            // Saved before granting, because the lookup below queries the database and would not
            // find privileges that were only added to the context.
            context.SaveChanges();

            // Runs only when exactly one role exists. With zero roles, SeedRoles later creates the
            // administrator role holding every privilege. With several roles, new privileges are
            // granted to none of them.
            if (privilegesToAdd.Any() && context.RoleSet.Count() == 1)
            {
                // give all privileges when there is only the administrator role, so that everyone gets administrator role as only role on first database creation.
                DbRole defaultRole = context.RoleSet.First();

                foreach (string privilege in privilegesToAdd)
                {
                    defaultRole.Privileges.Add(context.PrivilegeSet.First(p => p.Name == privilege));
                }

                Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, "Added privileges to role: " + String.Join(", ", privilegesToAdd));
                
                //save the changes
                context.SaveChanges();
            }
        }

        #endregion seed privileges

        /// <summary>
        /// Creates the default Administratoren role only when no role exists, and grants it every
        /// privilege currently stored; an existing set of roles is left unchanged.
        /// </summary>
        private static void SeedRoles(UserManagementModel context)
        {
            bool createdRole = false;
            if (!context.RoleSet.Any())
            {
                context.RoleSet.Add(
                    new DbRole
                    {
                        Name = "Administratoren",
                        IsDefault = true,
                        Privileges = new HashSet<DbPrivilege>(context.PrivilegeSet)
                    }
                );
                createdRole = true;
            }

            Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, "Seeding roles. " +
                 (createdRole ? "Created: Administratoren" : "No changes.")
                );

            context.SaveChanges();
        }

        private static void SeedBusinessUnits(UserManagementModel context)
        {
            bool createdBusinessUnit = false;
            // A business unit without a parent counts as the root; if one exists, nothing is
            // created.
            if (!context.BusinessUnitSet.Any(businessUnit => businessUnit.ParentBusinessUnitID == null))
            {
                DbBusinessUnit businessUnit = new DbBusinessUnit
                {
                    Name = "Praxis",
                    Bsnr = "039999999",
                };
                context.BusinessUnitSet.Add(businessUnit);
                // This first save inserts the unit. The self-reference set afterwards is written
                // by the final SaveChanges as an update of an existing row.
                context.SaveChanges();

                businessUnit.HouseListBusinessUnit = businessUnit; //must have itself as houselistbusinessunit for client logins to work
                createdBusinessUnit = true;
            }

            Log.Write(LogEntrySeverity.Information, LogEntrySource.Database, LogEntryType.Information, "Seeding business units. " +
                 (createdBusinessUnit ? "Created: Praxis" : "No changes.")
                );

            //save all changes
            context.SaveChanges();
        }

        /// <summary>
        /// For each base table, asks information_schema whether Id is an identity column. If it is
        /// not, the old column default is dropped and an identity is added. BY DEFAULT still
        /// accepts explicit Id values in inserts, and generated values start at 1000.
        /// </summary>
        private static void CheckAndChangeDataType(SqlConnectionString pgsqlConnectionString)
        {
            using (var context = new UserManagementModel(pgsqlConnectionString, true))
            {
                foreach (var tableName in OnlyBaseTableNames)
                {
                    string query = $"SELECT COUNT(IS_IDENTITY) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'd4d' AND TABLE_NAME = '{tableName}' AND COLUMN_NAME = 'Id' AND IS_IDENTITY = 'YES'";
                    // COUNT returns a PostgreSQL bigint, hence long; 0 means Id is not yet an
                    // identity column.
                    var result = context.Database.SqlQuery<long>(query).FirstOrDefault();

                    if (result <= 0)
                    {
                        context.Database.ExecuteSqlCommand($"ALTER TABLE \"d4d\".\"{tableName}\" ALTER COLUMN \"Id\" DROP DEFAULT");
                        context.Database.ExecuteSqlCommand($"ALTER TABLE \"d4d\".\"{tableName}\" ALTER COLUMN \"Id\" ADD GENERATED BY DEFAULT AS IDENTITY (START WITH 1000 INCREMENT BY 1)");
                    }
                }
            }
        }

        /// <summary>
        /// Stores the given key with the NewInstallation description, using its own context and
        /// save. From then on Migrate treats the database as already decided.
        /// </summary>
        private static void MarkAsNewInstallation(string key, SqlConnectionString pgsqlConnectionString)
        {
            using (var context = new UserManagementModel(pgsqlConnectionString, true))
            {
                DbDictionaryValue dbState = new DbDictionaryValue { Key = key, Value = MigrationState.NewInstallation.GetDescription() };
                context.DictionaryValueSet.Add(dbState);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Runs a complete SQL text with no parameters; used for the link-table inserts.
        /// </summary>
        private static void InsertEntity(NpgsqlConnection connection, string query)
        {
            using (var cmd = new NpgsqlCommand(query, connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private static void InsertEntity<T>(NpgsqlConnection connection, T entity, string tableName)
        {
            // Get the list of properties that are not virtual
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                      .Where(p => !p.GetGetMethod().IsVirtual);

            // Initialize lists to hold column names and parameter names
            var columnNames = new List<string>();
            var parameterNames = new List<string>();
            var paramValues = new List<object>();

            // Populate lists with column names and parameter names
            foreach (var property in properties)
            {
                var columnName = property.Name;
                var parameterName = $"@{columnName}";
                var paramValue = property.GetValue(entity);

                // Quoting keeps the mixed-case property name, since PostgreSQL folds unquoted
                // identifiers to lower case.
                columnNames.Add($"\"{columnName}\"");
                parameterNames.Add(parameterName);
                paramValues.Add(paramValue);
            }

            // Generate SQL INSERT query dynamically
            var query = $"INSERT INTO d4d.\"{tableName}\" ({string.Join(", ", columnNames)}) VALUES ({string.Join(", ", parameterNames)});";

            using (var command = new NpgsqlCommand(query, connection))
            {
                // Add parameters to the command
                for (int i = 0; i < parameterNames.Count; i++)
                {
                    // Names and values were collected in the same order, so index i pairs each
                    // placeholder with its value.
                    AddSqlParameter(command, parameterNames[i], paramValues[i]);
                }

                // Execute the INSERT query
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A null value is sent as DBNull.Value, the ADO.NET marker for SQL NULL, so a null
        /// property becomes a NULL column.
        /// </summary>
        private static void AddSqlParameter(NpgsqlCommand command, string parameterName, object value)
        {
            if (value != null)
                command.Parameters.AddWithValue(parameterName, value);
            else
                command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }

        /// <summary>
        /// Reads every row of the query into a list of column-name-to-value dictionaries. SQL NULLs
        /// arrive as DBNull.Value, which CreateEntityFromRowData checks for. An empty table gives
        /// an empty list.
        /// </summary>
        private static List<Dictionary<string, object>> GetDataFromTable(SqlConnection connection, string query)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();

            using (var cmd = new SqlCommand(query, connection))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var columnName = reader.GetName(i);
                        var value = reader.GetValue(i);
                        row[columnName] = value;
                    }
                    rows.Add(row);
                }
            }

            return rows;
        }

        /// <summary>
        /// Finds the one type in this assembly named Db plus the table name, compared with
        /// InvariantCultureIgnoreCase, so dictionaryvalue maps to DbDictionaryValue. Link tables
        /// such as user_role match no such name and map instead to the class whose name contains
        /// DbUserToRole. Zero or several matches throw, which sends Migrate into its error path.
        /// </summary>
        private static Type GetEntityTypeByName(string tableName)
        {
            Type[] types = typeof(DataMigration).Assembly.GetTypes();
            List<Type> result = types.Where(t => t.Name.Equals("db" + tableName, SpecialStringComparisons.InvariantCultureIgnoreCase)).ToList();
            List<Type> resultForAssociation = new List<Type>();

            if (tableName == "user_assigneduser")
            {
                resultForAssociation = types.Where(t => t.Name.Contains("DbUserToAssignedUser", SpecialStringComparisons.InvariantCultureIgnoreCase)).ToList();
            }
            else if (tableName == "user_businessunit")
            {
                resultForAssociation = types.Where(t => t.Name.Contains("DbUserToBusinessUnit", SpecialStringComparisons.InvariantCultureIgnoreCase)).ToList();
            }
            else if (tableName == "role_privilege")
            {
                resultForAssociation = types.Where(t => t.Name.Contains("DbRoleToPrivilege", SpecialStringComparisons.InvariantCultureIgnoreCase)).ToList();
            }
            else if (tableName == "user_role")
            {
                resultForAssociation = types.Where(t => t.Name.Contains("DbUserToRole", SpecialStringComparisons.InvariantCultureIgnoreCase)).ToList();
            }

            if (result.Count == 0)
            {
                if (resultForAssociation.Count == 1)
                {
                    return resultForAssociation[0];
                }
            }
            else if (result.Count == 1)
            {
                return result[0];
            }
            throw new Exception($"Could not find unique entity type for table '[dbo].[{tableName}]'.");
        }

        /// <summary>
        /// Builds an entity through its parameterless constructor and sets each property whose name
        /// exactly matches a column. Values are converted to the property type, unwrapping
        /// Nullable: a SQL Server int for an int? property is converted to Int32. A column with no
        /// matching property leaves property null and throws.
        /// </summary>
        private static object CreateEntityFromRowData(Type entityType, Dictionary<string, object> rowData)
        {
            var entity = Activator.CreateInstance(entityType);

            foreach (var kvp in rowData)
            {
                var columnName = kvp.Key;
                var value = kvp.Value;
                var property = entityType.GetProperty(columnName);

                if (value != DBNull.Value)
                {
                    var propertyType = property.PropertyType;
                    var underlyingType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                    var convertedValue = Convert.ChangeType(value, underlyingType);
                    property.SetValue(entity, convertedValue);
                }
                else
                {
                    // Handle NULL values
                    var propertyType = property.PropertyType;
                    // For a Nullable such as int?, Activator.CreateInstance gives null. A plain
                    // value type gets its zero value, and a reference type gets null.
                    var defaultValue = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
                    property.SetValue(entity, defaultValue);
                }
            }
            return entity;
        }
    }
}
