using System.ComponentModel;

namespace DalteRen.UserManagement.Migration
{
    /// <summary>Der Zustand der Datenbank, abgelegt als Wert "DatabaseMigrationState" (dictionaryvalue).</summary>
    public enum MigrationState
    {
        /// <summary>
        /// Description and member name are spelled the same; renaming only one makes them differ.
        /// </summary>
        [Description("NewInstallation")]
        NewInstallation,
        [Description("MigrationComplete")]
        MigrationComplete
    }
}
