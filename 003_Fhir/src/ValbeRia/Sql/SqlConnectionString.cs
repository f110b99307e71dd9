using System.Data.SqlClient;
using Npgsql;

namespace ValbeRia.Sql
{
    /// <summary>
    /// Verbindungsdaten einer Datenbank (PostgreSQL, für die Übernahme alter Daten auch Microsoft SQL Server).
    /// </summary>
    public class SqlConnectionString
    {
        public string Host { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Database { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Gibt an, ob die Angaben für eine Verbindung zum Microsoft SQL Server reichen.
        /// </summary>
        public bool IsMsSqlValid => !string.IsNullOrEmpty(Host) && !string.IsNullOrEmpty(Database) && !string.IsNullOrEmpty(Username);

        public SqlConnectionString()
        {
        }

        public SqlConnectionString(string host, string username, string password, string database, int port)
        {
            Host = host;
            Username = username;
            Password = password;
            Database = database;
            Port = port;
        }

        /// <summary>
        /// Die Verbindungszeichenfolge für PostgreSQL (Npgsql).
        /// </summary>
        public string AsString() => new NpgsqlConnectionStringBuilder
        {
            Host = Host,
            Port = Port > 0 ? Port : NpgsqlConnection.DefaultPort,
            Username = Username,
            Password = Password,
            Database = Database
        }.ConnectionString;

        /// <summary>
        /// Die Verbindungszeichenfolge für Microsoft SQL Server.
        /// </summary>
        public string AsMsSqlString(int timeoutSeconds) => new SqlConnectionStringBuilder
        {
            DataSource = Port > 0 ? $"{Host},{Port}" : Host,
            InitialCatalog = Database,
            UserID = Username,
            Password = Password,
            ConnectTimeout = timeoutSeconds
        }.ConnectionString;
    }
}
