/*
 * Enumerates outcomes of a connection test; Success, listed first, is value zero, the default.
 */
using GalsavanFramework;
using Npgsql;
using System.Net.NetworkInformation;
using ValbeRia.Logging;

namespace ValbeRia.Sql
{
	public enum SqlConnectionTestResult { Success, LoginFailed, LoginFailedNoPassword, ConfigurationNotFound, EntityFrameworkIntegrity, Error, DatabaseNotFound, Timeout }
}
