using System.Data.Entity;
using Npgsql;

namespace DalteRen.UserManagement.Sql;

/// <summary>
/// Der PostgreSQL-Provider für Entity Framework (Npgsql), den das UserManagementModel braucht.
/// Entity Framework findet die Konfiguration im Assembly des Kontexts.
/// </summary>
public sealed class UserManagementDbConfiguration : DbConfiguration
{
	public UserManagementDbConfiguration()
	{
		// Every registration uses Npgsql's invariant name, so Entity Framework resolves
		// connections, query SQL and migration SQL for PostgreSQL.
		SetProviderFactory(NpgsqlServices.ProviderInvariantName, NpgsqlFactory.Instance);
		SetProviderServices(NpgsqlServices.ProviderInvariantName, NpgsqlServices.Instance);
		SetDefaultConnectionFactory(new NpgsqlConnectionFactory());
		SetMigrationSqlGenerator(NpgsqlServices.ProviderInvariantName, () => new NpgsqlMigrationSqlGenerator());
	}
}
