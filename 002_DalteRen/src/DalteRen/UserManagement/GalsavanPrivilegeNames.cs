namespace DalteRen.UserManagement
{
    /// <summary>
    /// Die Namen der Berechtigungen, die eine Rolle erteilen kann (GalsavanUser.HasPrivilege).
    /// DataMigration legt für jedes Feld eine Berechtigung an und entfernt die übrigen.
    /// </summary>
    public static class GalsavanPrivilegeNames
    {
        /// <summary>Benutzer anlegen, bearbeiten und löschen.</summary>
        public const string ManageUsers = "ManageUsers";

        /// <summary>Rollen und ihre Berechtigungen bearbeiten.</summary>
        public const string ManageRoles = "ManageRoles";

        /// <summary>Betriebseinheiten bearbeiten.</summary>
        public const string ManageBusinessUnits = "ManageBusinessUnits";

        /// <summary>Arbeitsplätze bearbeiten.</summary>
        public const string ManageWorkstations = "ManageWorkstations";

        /// <summary>Wartungsfenster planen.</summary>
        public const string ManageMaintenance = "ManageMaintenance";
    }
}
