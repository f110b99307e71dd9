namespace DalteRen.UserManagement.Results
{
    /// <summary>Das Ergebnis von DataMigration.Migrate.</summary>
    public enum DataMigrationResult
    {
        /// <summary>Die Datenbank wurde bereits übernommen oder neu angelegt.</summary>
        AlreadyMigrated,
        /// <summary>Es gibt keine alte Datenbank (Microsoft SQL Server): neue Installation.</summary>
        NewInstallation,
        /// <summary>Die Daten wurden aus Microsoft SQL Server übernommen.</summary>
        MigrationComplete,
        /// <summary>Die Übernahme ist fehlgeschlagen; die Datenbank wurde neu angelegt.</summary>
        MigrationError
    }
}
