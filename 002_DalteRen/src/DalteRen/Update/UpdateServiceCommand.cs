using System;

namespace DalteRen.Update
{
    public enum UpdateServiceCommandType
    {
        /// <summary>Kündigt den Clients eine Wartung (Datenupdate) an.</summary>
        MaintenanceNotification,
        /// <summary>Die Installation ist beendet: die Clients setzen ihre Arbeit fort.</summary>
        ContinueComputerRoutine,
        /// <summary>Kündigt den Clients ein Update der Anwendung an.</summary>
        VosAppInfo
    }

    /// <summary>
    /// Ein Befehl des Update-Dienstes an die Clients. Er wird in der Benutzerverwaltung abgelegt
    /// (UpdateServiceCommandSet), aus der die Clients ihn lesen.
    /// </summary>
    public class UpdateServiceCommand
    {
        public UpdateServiceCommandType Type { get; set; }

        public string Content { get; set; }

        public TimeSpan? Time { get; set; }

        public bool HasErros { get; set; }

        public UpdateServiceCommand(UpdateServiceCommandType type)
        {
            Type = type;
        }
    }
}
