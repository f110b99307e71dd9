// Stands in for EntityFramework6.Npgsql (not served by NuGet): own code over Npgsql.
// The EF6 provider services: commands from command trees, manifest, database existence/creation.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using NpgsqlTypes;

namespace Npgsql
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        public const string ProviderInvariantName = "Npgsql";

        public static NpgsqlServices Instance { get; } = new NpgsqlServices();

        public NpgsqlServices()
        {
            // Lets EF find the migration SQL generator even without SetMigrationSqlGenerator.
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new NpgsqlMigrationSqlGenerator(), ProviderInvariantName));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => CreateCommandDefinition(CreateCommand(commandTree));

        private static NpgsqlCommand CreateCommand(DbCommandTree tree)
        {
            var command = new NpgsqlCommand();
            command.CommandText = new SqlGenerator(command.Parameters).Generate(tree);
            foreach (var parameter in tree.Parameters)
                command.Parameters.Add(new NpgsqlParameter(parameter.Key, DbTypeOf(parameter.Value)));
            return command;
        }

        internal static NpgsqlDbType DbTypeOf(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                default: throw new NotSupportedException("Parameter type " + type.EdmType.Name);
            }
        }

        // The manifest is the same for every server version, so the token names it without asking the server:
        // a model (and the target model of a migration) is built without opening a connection.
        protected override string GetDbProviderManifestToken(DbConnection connection) => "PostgreSQL";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => new NpgsqlProviderManifest(manifestToken);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Exists(connection);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, Lazy<StoreItemCollection> storeItemCollection)
            => Exists(connection);

        /// <summary>
        /// This stub judges existence by whether a closed copy of the connection opens, with any
        /// exception giving false and an already open connection counting as existing; the EF6
        /// Npgsql provider instead looks the database name up in pg_database.
        /// </summary>
        private static bool Exists(DbConnection connection)
        {
            if (connection.State == System.Data.ConnectionState.Open)
                return true;
            try
            {
                using (var open = Clone(connection, null))
                    open.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Creates the empty database; code-first then creates its tables through migrations.
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => OnMaintenanceDatabase(connection, commandTimeout, "CREATE DATABASE ");

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            NpgsqlConnection.ClearAllPools();
            OnMaintenanceDatabase(connection, commandTimeout, "DROP DATABASE IF EXISTS ");
        }

        private static void OnMaintenanceDatabase(DbConnection connection, int? commandTimeout, string statement)
        {
            var name = new NpgsqlConnectionStringBuilder(connection.ConnectionString).Database;
            using (var maintenance = Clone(connection, "postgres"))
            {
                maintenance.Open();
                using (var command = new NpgsqlCommand(statement + SqlGenerator.Quote(name), maintenance))
                {
                    if (commandTimeout.HasValue)
                        command.CommandTimeout = commandTimeout.Value;
                    command.ExecuteNonQuery();
                }
            }
        }

        // A closed copy of the connection (keeping its password), optionally on another database.
        private static NpgsqlConnection Clone(DbConnection connection, string database)
        {
            var npgsql = connection as NpgsqlConnection ?? throw new ArgumentException("Not an NpgsqlConnection", nameof(connection));
            var builder = new NpgsqlConnectionStringBuilder(npgsql.ConnectionString);
            if (database != null)
                builder.Database = database;
            return npgsql.CloneWith(builder.ConnectionString);
        }
    }

    /// <summary>Default connection factory: a name is taken as a database name on BaseConnectionString.</summary>
    public sealed class NpgsqlConnectionFactory : IDbConnectionFactory
    {
        public string BaseConnectionString { get; set; } = "Host=localhost";

        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            if (nameOrConnectionString.Contains("="))
                return new NpgsqlConnection(nameOrConnectionString);
            var builder = new NpgsqlConnectionStringBuilder(BaseConnectionString) { Database = nameOrConnectionString };
            return new NpgsqlConnection(builder.ConnectionString);
        }
    }
}
