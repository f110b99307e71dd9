using System.Threading.Tasks;
using DalteRen.Update;
using ValbeRia.Logging;

namespace PelvaLor.Common;

/// <summary>
/// Übermittelt die Befehle des Dienstes an die Clients: sie lesen sie aus der Benutzerverwaltung (UpdateServiceCommandSet).
/// </summary>
public sealed class CommunicationServer
{
    /// <summary>
    /// The command is written to the user management before the log line, so a failed write throws
    /// and nothing is logged.
    /// </summary>
    public async Task SendCommand(UpdateServiceCommand command)
    {
        await Service.UserManagementClient.AddServiceCommand(command).ConfigureAwait(false);
        Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Command {command.Type} sent to the clients: {command.Content}");
    }
}
