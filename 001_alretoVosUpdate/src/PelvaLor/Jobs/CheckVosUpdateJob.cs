/*
 * Polls for a newer Vos release on the configured branch and compares it with the product version
 * of the installed main executable, which is alreto.exe or data4doc.exe depending on
 * MainAppSystem. A newer release not yet in UpdateStore is recorded there. When
 * DownloadUpdateAfterUpdateCheck is set, the release is also downloaded, announced to clients with
 * its install time, made the shared Service.CurrentVosUpdate and handed to InstallUpdatesJob. A
 * release already in the store is adopted again instead, so a pending install resumes on a later
 * run. Once an update is taken over, the hourly trigger is removed; InstallUpdatesJob schedules
 * this job again after a successful Vos install.
 */
using Quartz;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using DalteRen.Update;
using ValbeRia.Logging;
using PelvaLor.Common;
using PelvaLor.Update;

namespace PelvaLor.Jobs
{
	internal sealed class CheckVosUpdateJob : IJob
	{
		/// <summary>
		/// Used as the JobKey so InstallUpdatesJob can test whether this job still exists before
		/// adding it again.
		/// </summary>
		public static string JobName => "CheckVosUpdateJob";

		public async Task Execute(IJobExecutionContext context)
		{
			Version currentVersion = new Version(VosUpdate.GetCurrentVersion(VosUpdateSystem.Galsavan, Service.UpdateConfig.VosBranch));
			DateTime? releaseDate = VosUpdate.GetReleaseDate(VosUpdateSystem.Galsavan, Service.UpdateConfig.VosBranch);
			Version installedVosVersion = new Version(FileVersionInfo.GetVersionInfo(Path.Combine(Service.UpdateConfig.MainAppDirectory, (Service.UpdateConfig.MainAppSystem == VosUpdateSystem.AlreTo) ? "alreto.exe" : "data4doc.exe")).ProductVersion);
			// Versions compare component by component, so 5.2.10 counts as newer than 5.2.9. An
			// equal or older release ends the run with nothing to do.
			if (currentVersion <= installedVosVersion)
			{
				currentVersion = null;
			}
			if (currentVersion == null)
			{
				return;
			}
			// The key follows the same Version_ReleaseDate pattern that UpdateStore.AddUpdate
			// builds, so updates recorded by earlier runs are found here. A missing release date
			// becomes default(DateTime) in both places.
			if (!UpdateStore.Updates.TryGetValue($"{currentVersion}_{releaseDate.GetValueOrDefault()}", out var update))
			{
				Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"New vos-update has been found: {currentVersion} - {releaseDate:dd.MM.yyyy}");
				bool success = false;
				update = new UpdateInformation
				{
					Version = currentVersion.ToString(),
					ReleaseDate = releaseDate.GetValueOrDefault()
				};
				// The update is stored before the download, so the next run takes the
				// stored-update branch even if the download below fails. Without the download
				// option, the update is only recorded.
				UpdateStore.AddUpdate(update);
				if (Service.UpdateConfig.DownloadUpdateAfterUpdateCheck)
				{
					success = await UpdateHelper.DownloadVos(update).ConfigureAwait(continueOnCapturedContext: false);
					if (success)
					{
						// Takes the local time of day of the next InstallUpdatesTrigger firing
						// when that trigger exists, and otherwise the configured InstallTime.
						TimeSpan scheduledInstallTime = (await Service.Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger")).ConfigureAwait(continueOnCapturedContext: false))?.GetNextFireTimeUtc().Value.ToLocalTime().TimeOfDay ?? Service.UpdateConfig.InstallTime;
						// The German text formats the TimeSpan with hh\:mm, so an install time of
						// 2.5 hours reads 02:30.
						await Service.CommunicationServer.SendCommand(new UpdateServiceCommand(UpdateServiceCommandType.VosAppInfo)
						{
							Content = string.Format("Ein neues {0}-Update ist verfügbar, die Installation erfolgt um: {1:hh\\:mm} Uhr", (Service.UpdateConfig.MainAppSystem == VosUpdateSystem.AlreTo) ? "alreto" : "data4doc", scheduledInstallTime),
							Time = scheduledInstallTime
						}).ConfigureAwait(continueOnCapturedContext: false);
						Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Vos-update has been downloaded successfully. Installation is scheduled for {scheduledInstallTime}");
					}
					else
					{
						// A failed download leaves the update stored but not current, and the
						// hourly trigger stays in place.
						return;
					}
					Service.CurrentVosUpdate = update;
					await Service.SetPlannedMaintenance().ConfigureAwait(continueOnCapturedContext: false);
					if (success && !await context.Scheduler.CheckExists(new JobKey(InstallUpdatesJob.JobName)).ConfigureAwait(continueOnCapturedContext: false))
					{
						await context.Scheduler.ScheduleJob(JobBuilder.Create<InstallUpdatesJob>().WithIdentity(InstallUpdatesJob.JobName)
							.Build(), InstallUpdatesJob.GetTrigger()).ConfigureAwait(continueOnCapturedContext: false);
					}
					// Removing this trigger stops the hourly checks while an update is pending.
					// Quartz then deletes the non-durable job, which is why InstallUpdatesJob
					// checks CheckExists before re-adding it.
					await Service.Scheduler.UnscheduleJob(new TriggerKey("UpdateVosTrigger")).ConfigureAwait(continueOnCapturedContext: false);
				}
			}
			else
			{
				// A stored update becomes current again. Maintenance and the install job are added
				// only if missing, so repeated runs don't duplicate them.
				Service.CurrentVosUpdate = update;
				if (Service.CurrentMaintenance == null)
				{
					await Service.SetPlannedMaintenance().ConfigureAwait(continueOnCapturedContext: false);
				}
				if (!await context.Scheduler.CheckExists(new JobKey(InstallUpdatesJob.JobName)).ConfigureAwait(continueOnCapturedContext: false))
				{
					await context.Scheduler.ScheduleJob(JobBuilder.Create<InstallUpdatesJob>().WithIdentity(InstallUpdatesJob.JobName)
						.Build(), InstallUpdatesJob.GetTrigger()).ConfigureAwait(continueOnCapturedContext: false);
				}
				if (!update.IsInstalled && update.IsDownloaded)
				{
					// Only used for the log line; the existing trigger and its time are left
					// unchanged.
					TimeSpan scheduledInstallTime = (await Service.Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger")).ConfigureAwait(continueOnCapturedContext: false))?.GetNextFireTimeUtc().Value.ToLocalTime().TimeOfDay ?? Service.UpdateConfig.InstallTime;
					Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Vos-update already exists but has not been installed. Installation is rescheduled for {scheduledInstallTime}");
				}
				await Service.Scheduler.UnscheduleJob(new TriggerKey("UpdateVosTrigger")).ConfigureAwait(continueOnCapturedContext: false);
			}
		}

		public static ITrigger GetTrigger()
		{
			// Starts at once and repeats every 60 minutes with no end, until the trigger is
			// unscheduled.
			return TriggerBuilder.Create().WithIdentity("UpdateVosTrigger").StartNow()
				.WithSimpleSchedule(delegate(SimpleScheduleBuilder x)
				{
					x.WithIntervalInMinutes(60).RepeatForever();
				})
				.Build();
		}
	}
}
