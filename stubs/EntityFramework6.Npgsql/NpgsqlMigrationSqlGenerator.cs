// Stands in for EntityFramework6.Npgsql (not served by NuGet): own code over Npgsql.
// PostgreSQL DDL for EF6 code-first migrations.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace Npgsql
{
    /// <summary>
    /// Tables are named "schema"."table" as EF gives them ("dbo" included: every schema a table is
    /// created in is created first). Index names are prefixed with their table's name, because
    /// PostgreSQL wants index names unique per schema while EF names them per table (IX_UserID).
    /// </summary>
    public class NpgsqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        private List<MigrationStatement> statements;
        private HashSet<string> schemas;

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            statements = new List<MigrationStatement>();
            schemas = new HashSet<string>();
            foreach (var operation in migrationOperations)
                Generate(operation);
            return statements;
        }

        protected virtual void Generate(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation create:
                {
                    EnsureSchema(create.Name);
                    var parts = create.Columns.Select(c => Column(c, false)).ToList();
                    if (create.PrimaryKey != null)
                        parts.Add("CONSTRAINT " + Quote(create.PrimaryKey.Name) + " PRIMARY KEY (" + Columns(create.PrimaryKey.Columns) + ")");
                    Add("CREATE TABLE " + Name(create.Name) + " (" + string.Join(", ", parts) + ")");
                    break;
                }
                case DropTableOperation drop:
                    Add("DROP TABLE " + Name(drop.Name));
                    break;
                case RenameTableOperation rename:
                    Add("ALTER TABLE " + Name(rename.Name) + " RENAME TO " + Quote(Split(rename.NewName).Table));
                    break;
                case MoveTableOperation move:
                    var schema = move.NewSchema ?? "dbo";
                    if (schemas.Add(schema))
                        Add("CREATE SCHEMA IF NOT EXISTS " + Quote(schema));
                    Add("ALTER TABLE " + Name(move.Name) + " SET SCHEMA " + Quote(schema));
                    break;
                case AddPrimaryKeyOperation key:
                    Add("ALTER TABLE " + Name(key.Table) + " ADD CONSTRAINT " + Quote(key.Name) + " PRIMARY KEY (" + Columns(key.Columns) + ")");
                    break;
                case DropPrimaryKeyOperation key:
                    Add("ALTER TABLE " + Name(key.Table) + " DROP CONSTRAINT " + Quote(key.Name));
                    break;
                case AddForeignKeyOperation key:
                    Add("ALTER TABLE " + Name(key.DependentTable) + " ADD CONSTRAINT " + Quote(key.Name)
                        + " FOREIGN KEY (" + Columns(key.DependentColumns) + ") REFERENCES " + Name(key.PrincipalTable)
                        + " (" + Columns(key.PrincipalColumns) + ")" + (key.CascadeDelete ? " ON DELETE CASCADE" : ""));
                    break;
                case DropForeignKeyOperation key:
                    Add("ALTER TABLE " + Name(key.DependentTable) + " DROP CONSTRAINT " + Quote(key.Name));
                    break;
                case CreateIndexOperation index:
                    Add("CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(IndexName(index.Table, index.Name))
                        + " ON " + Name(index.Table) + " (" + Columns(index.Columns) + ")");
                    break;
                case DropIndexOperation index:
                    Add("DROP INDEX " + SchemaPrefix(index.Table) + Quote(IndexName(index.Table, index.Name)));
                    break;
                case RenameIndexOperation index:
                    Add("ALTER INDEX " + SchemaPrefix(index.Table) + Quote(IndexName(index.Table, index.Name))
                        + " RENAME TO " + Quote(IndexName(index.Table, index.NewName)));
                    break;
                case AddColumnOperation add:
                    Add("ALTER TABLE " + Name(add.Table) + " ADD " + Column(add.Column, true));
                    break;
                case DropColumnOperation drop:
                    Add("ALTER TABLE " + Name(drop.Table) + " DROP COLUMN " + Quote(drop.Name));
                    break;
                case RenameColumnOperation rename:
                    Add("ALTER TABLE " + Name(rename.Table) + " RENAME COLUMN " + Quote(rename.Name) + " TO " + Quote(rename.NewName));
                    break;
                case AlterColumnOperation alter:
                {
                    var column = alter.Column;
                    var prefix = "ALTER TABLE " + Name(alter.Table) + " ALTER COLUMN " + Quote(column.Name);
                    var type = StoreType(column, false);
                    Add(prefix + " TYPE " + type + " USING " + Quote(column.Name) + "::" + type);
                    Add(prefix + (column.IsNullable == false ? " SET NOT NULL" : " DROP NOT NULL"));
                    var defaultValue = DefaultValue(column, false);
                    if (defaultValue != null)
                        Add(prefix + " SET DEFAULT " + defaultValue);
                    else if (!column.IsIdentity)
                        Add(prefix + " DROP DEFAULT");
                    break;
                }
                case SqlOperation sql:
                    statements.Add(new MigrationStatement { Sql = sql.Sql, SuppressTransaction = sql.SuppressTransaction });
                    break;
                case HistoryOperation history:
                    foreach (var tree in history.CommandTrees)
                        Add(new SqlGenerator(null).Generate(tree));
                    break;
                default:
                    throw new NotSupportedException("Migration operation " + operation.GetType().Name);
            }
        }

        private void Add(string sql) => statements.Add(new MigrationStatement { Sql = sql });

        private void EnsureSchema(string name)
        {
            var schema = Split(name).Schema;
            if (schema != null && schemas.Add(schema))
                Add("CREATE SCHEMA IF NOT EXISTS " + Quote(schema));
        }

        private static string Column(ColumnModel column, bool addedToExistingTable)
        {
            var sql = Quote(column.Name) + " " + StoreType(column, true);
            if (column.IsNullable == false)
                sql += " NOT NULL";
            var defaultValue = DefaultValue(column, addedToExistingTable);
            return defaultValue == null ? sql : sql + " DEFAULT " + defaultValue;
        }

        private static string DefaultValue(ColumnModel column, bool addedToExistingTable)
        {
            if (column.DefaultValueSql != null)
                return column.DefaultValueSql;
            if (column.DefaultValue != null)
                return SqlGenerator.Literal(column.DefaultValue);
            if (column.IsIdentity && column.Type == PrimitiveTypeKind.Guid)
                return "gen_random_uuid()";
            // A NOT NULL column added to a table that may hold rows needs a value for them.
            if (addedToExistingTable && column.IsNullable == false && !column.IsIdentity && column.ClrDefaultValue != null)
                return SqlGenerator.Literal(column.ClrDefaultValue);
            return null;
        }

        private static string StoreType(ColumnModel column, bool serial)
        {
            if (serial && column.IsIdentity)
            {
                switch (column.Type)
                {
                    case PrimitiveTypeKind.Int16: return "smallserial";
                    case PrimitiveTypeKind.Int32: return "serial";
                    case PrimitiveTypeKind.Int64: return "bigserial";
                }
            }
            var type = column.StoreType;
            if (type == null)
                type = column.Type == PrimitiveTypeKind.String && column.MaxLength.HasValue
                    ? (column.IsFixedLength == true ? "bpchar" : "varchar")
                    : NpgsqlProviderManifest.StoreTypeName(column.Type);
            if ((type == "varchar" || type == "bpchar") && column.MaxLength.HasValue)
                return type + "(" + column.MaxLength + ")";
            if (type == "numeric" && column.Precision.HasValue)
                return type + "(" + column.Precision + "," + (column.Scale ?? 0) + ")";
            return type;
        }

        private static (string Schema, string Table) Split(string name)
        {
            var dot = name.IndexOf('.');
            return dot < 0 ? (null, name) : (name.Substring(0, dot), name.Substring(dot + 1));
        }

        private static string Name(string name) => SchemaPrefix(name) + Quote(Split(name).Table);

        private static string SchemaPrefix(string name)
        {
            var schema = Split(name).Schema;
            return schema == null ? "" : Quote(schema) + ".";
        }

        private static string IndexName(string table, string index) => Split(table).Table + "_" + index;

        private static string Columns(IEnumerable<string> columns) => string.Join(", ", columns.Select(Quote));

        private static string Quote(string identifier) => SqlGenerator.Quote(identifier);
    }
}
