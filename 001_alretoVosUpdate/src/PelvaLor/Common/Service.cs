/*
 * Holds the update service's shared state in static properties and drives its lifecycle. Start
 * must run first: it loads the settings, connects to user management, resets the current updates
 * and maintenance window, and schedules four Quartz jobs before starting the scheduler. Until then
 * Scheduler, UpdateConfig and UserManagementClient are null, and so are the members that use them,
 * such as AppDataDirectory and ProServiceName. The jobs and helpers read and write these
 * properties. SetPlannedMaintenance and RemovePlannedMaintenance keep at most one maintenance
 * window in CurrentMaintenance, and Stop waits for running jobs before the scheduler ends.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalteRen.Update;
using DalteRen.UserManagement;
using DalteRen.UserManagement.Entities;
using PelvaLor.Jobs;
using PelvaLor.Update;
using Quartz;
using Quartz.Impl;
using ValbeRia.Logging;

namespace PelvaLor.Common;

/// <summary>
/// Der Update-Dienst: Einstellungen, Scheduler mit den Jobs, Benutzerverwaltung und das geplante Wartungsfenster.
/// </summary>
public static class Service
{
    /// <summary>
    /// Reads through UpdateConfig, so it throws before Start has loaded the settings.
    /// </summary>
    public static string ProServiceName => UpdateConfig.ProServiceName;

    /// <summary>Anzahl der fehlgeschlagenen Installationen.</summary>
    public static int ErrorCount { get; set; }

    /// <summary>
    /// Set only by Start; Stop and the maintenance methods use it without a null check.
    /// </summary>
    public static IScheduler Scheduler { get; private set; }

    public static UpdateConfig UpdateConfig { get; private set; }

    public static CommunicationServer CommunicationServer { get; private set; }

    public static UserManagementClient UserManagementClient { get; private set; }

    /// <summary>
    /// Start clears both current updates to null; other code sets them.
    /// </summary>
    public static UpdateInformation CurrentProUpdate { get; set; }

    public static UpdateInformation CurrentVosUpdate { get; set; }

    /// <summary>Das Wartungsfenster der geplanten Installation.</summary>
    public static GalsavanMaintenance CurrentMaintenance { get; private set; }

    /// <summary>
    /// Creates the data folder on every call, so callers can write files into it at once; existing
    /// folders are left as they are.
    /// </summary>
    public static string AppDataDirectory()
    {
        Directory.CreateDirectory(UpdateConfig.DataDirectory);
        return UpdateConfig.DataDirectory;
    }

    /// <summary>Liest die Konfiguration und startet die Jobs.</summary>
    public static async Task Start(string configPath)
    {
        Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Starting update service with {configPath}.");
        var databaseConfig = new GalsavanConfigIniFile(configPath, true);
        // OnLoad fills in defaults for missing keys, for example an install time of 03:00 and the
        // Release branch.
        UpdateConfig = new UpdateConfig(configPath, true);
        // UpdateConfig turns an empty url into null, so the library's own server addresses stay in
        // place unless a url is set; one url serves as both the normal and the CDN address.
        if (UpdateConfig.UpdateUrl != null)
        {
            GalsavanUpdate.UpdateUrl = UpdateConfig.UpdateUrl;
            GalsavanUpdate.UpdateCdnUrl = UpdateConfig.UpdateUrl;
        }
        UserManagementClient = new UserManagementClient(databaseConfig.ConnectionString);
        CommunicationServer = new CommunicationServer();
        // Clears the in-memory state, so no error count, update or window from an earlier Start is
        // carried over.
        ErrorCount = 0;
        CurrentProUpdate = null;
        CurrentVosUpdate = null;
        CurrentMaintenance = null;

        // Die Jobs teilen updateStore.json, die Downloads und das Wartungsfenster: sie laufen nacheinander;
        // ein Job, der auf einen anderen wartet, läuft danach (bis zu einer Stunde später).
        Scheduler = await new StdSchedulerFactory(new NameValueCollection
        {
            ["quartz.threadPool.maxConcurrency"] = "1",
            ["quartz.jobStore.misfireThreshold"] = "3600000"
        }).GetScheduler().ConfigureAwait(false);
        // The last argument replaces an existing job of the same name. The third trigger runs a
        // data update check right after start, in addition to the two monthly checks.
        await Scheduler.ScheduleJob(JobBuilder.Create<UpdateJob>().WithIdentity(nameof(UpdateJob)).Build(),
            new[] { UpdateJob.GetTriggerBeginOfMonth(), UpdateJob.GetTriggerMidOfMonth(), UpdateJob.GetTriggerNow() }, true).ConfigureAwait(false);
        // Each of these jobs has its own name and one trigger.
        await Scheduler.ScheduleJob(JobBuilder.Create<HealthCheckJob>().WithIdentity(HealthCheckJob.JobName).Build(), HealthCheckJob.GetTrigger()).ConfigureAwait(false);
        await Scheduler.ScheduleJob(JobBuilder.Create<DbCleanUpJob>().WithIdentity(DbCleanUpJob.JobName).Build(), DbCleanUpJob.GetTrigger()).ConfigureAwait(false);
        await Scheduler.ScheduleJob(JobBuilder.Create<CheckVosUpdateJob>().WithIdentity(CheckVosUpdateJob.JobName).Build(), CheckVosUpdateJob.GetTrigger()).ConfigureAwait(false);
        // The jobs run only after this call, and with maxConcurrency 1 they run one at a time.
        await Scheduler.Start().ConfigureAwait(false);
        await LogPlannedDataUpdateChecks().ConfigureAwait(false);
    }

    /// <summary>Hält die Jobs an, wartet auf laufende und beendet den Scheduler.</summary>
    public static async Task Stop()
    {
        // The argument true makes Shutdown wait until the running jobs have finished.
        await Scheduler.Shutdown(true).ConfigureAwait(false);
        Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, "Update service stopped.");
    }

    /// <summary>Legt das Wartungsfenster der Installation (InstallUpdatesTrigger) in der Benutzerverwaltung an.</summary>
    public static async Task SetPlannedMaintenance()
    {
        // If no trigger is scheduled under InstallUpdatesTrigger, a new trigger from
        // InstallUpdatesJob supplies the times, so a window can be planned before the install job
        // is scheduled.
        var trigger = await Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger")).ConfigureAwait(false) ?? InstallUpdatesJob.GetTrigger();
        // Falls back to the trigger's start time when it has no next fire time; the result is
        // converted to local time for the window and the message.
        var start = (trigger.GetNextFireTimeUtc() ?? trigger.StartTimeUtc).LocalDateTime;
        // If the trigger has no final fire time, the window ends at its start and so has zero
        // length.
        var end = trigger.FinalFireTimeUtc?.LocalDateTime ?? start;
        // The old window is removed before the new one is added, so the service never tracks more
        // than one.
        RemovePlannedMaintenance();
        // Keeps the returned entity, because RemovePlannedMaintenance needs its Id.
        CurrentMaintenance = await UserManagementClient.AddMaintenanceWindow(new GalsavanMaintenance
        {
            StartTime = start,
            EndTime = end,
            Exit = true,
            Message = $"Wartung: Installation der Updates ab {start:HH:mm} Uhr."
        }).ConfigureAwait(false);
        Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Maintenance planned: {CurrentMaintenance.TimeRangeString}");
    }

    /// <summary>Entfernt das geplante Wartungsfenster aus der Benutzerverwaltung.</summary>
    public static void RemovePlannedMaintenance()
    {
        // Returns without doing anything when no window is planned, so repeated calls are
        // harmless.
        if (CurrentMaintenance == null)
            return;
        UserManagementClient.RemoveMaintenanceWindow(CurrentMaintenance.Id);
        Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Maintenance removed: {CurrentMaintenance.TimeRangeString}");
        // Cleared after removal, so the next call returns early.
        CurrentMaintenance = null;
    }

    /// <summary>Schreibt die nächsten geplanten Prüfungen auf Datenupdates (UpdateJob) ins Log.</summary>
    public static async Task LogPlannedDataUpdateChecks()
    {
        // The key name matches the identity nameof(UpdateJob) that Start gives the job.
        foreach (var trigger in await Scheduler.GetTriggersOfJob(new JobKey(nameof(UpdateJob))).ConfigureAwait(false))
        {
            var next = trigger.GetNextFireTimeUtc();
            // Triggers that will not fire again are skipped.
            if (next != null)
                Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Planned data update check ({trigger.Key.Name}): {next.Value.ToLocalTime()}");
        }
    }
}
