/*
 * Quartz job that compares the installed Pro version with the newest version on the configured
 * branch, records a newly found update, and can download it. It then tells the communication
 * server when installation will happen. Once an update is handled, it unschedules the repeating
 * "UpdateTrigger" built by GetTrigger, so checks stop until that trigger is scheduled again. The
 * install time comes from the "InstallUpdatesTrigger", or from the configured InstallTime when
 * that trigger is absent.
 */
using System;
using System.Threading.Tasks;
using DalteRen.Update;
using GalsavanFramework.Extensions;
using ValbeRia.Logging;
using PelvaLor.Common;
using PelvaLor.Update;
using Quartz;

namespace PelvaLor.Jobs
{
	internal sealed class CheckForProUpdateJob : IJob
	{
		public static string JobName => nameof(CheckForProUpdateJob);
		public async Task Execute(IJobExecutionContext context)
		{
			var proVersion = GalsavanUpdate.GetInstalledVersion(GalsavanUpdateSystem.Pro7, Common.Service.ProServiceName);
			var databaseVersion = GalsavanUpdate.GetCurrentVersion(GalsavanUpdateSystem.Pro7, Common.Service.UpdateConfig.ProBranch);
			var databaseDate = GalsavanUpdate.GetReleaseDate(GalsavanUpdateSystem.Pro7, Common.Service.UpdateConfig.ProBranch);
			// When the installed version can't be read, it falls back to the stored Pro metadata
			// version up to its first space, and failing that to a fixed default.
			if (proVersion.IsNullOrEmpty())
			{
				proVersion = Common.Service.UpdateConfig.ProMetaData?.Version.SubstringUntil(" ");
				if (proVersion.IsNullOrEmpty()) proVersion = "6.7.3";
			}

			// A null databaseVersion means nothing is to be done. Either the version or the date
			// is unknown, or both match what is installed.
			if (databaseVersion is null || databaseDate is null)
				databaseVersion = null;
			else if (databaseVersion == proVersion && databaseDate == Common.Service.UpdateConfig.ProMetaData?.DatabaseDrugDate)
				databaseVersion = null;
			if (databaseVersion is not null)
			{
				// Updates are keyed by version and release date joined by an underscore, so the
				// same version with a new release date counts as a new update.
				if (!UpdateStore.Updates.TryGetValue($"{databaseVersion}_{databaseDate}", out var pUpdInfo))
				{
					Log.Write(LogEntrySeverity.Info, LogEntrySource.Service, message: $"New pro-update has been found: {databaseVersion} - {databaseDate:dd.MM.yyyy}");
					var info = new UpdateInformation {Version    = databaseVersion,
													  ReleaseDate = databaseDate!.Value};

					pUpdInfo = info;
					UpdateStore.AddUpdate(pUpdInfo);
					// With downloading turned off, the update is still recorded and maintenance is
					// planned below.
					if (Common.Service.UpdateConfig.DownloadUpdateAfterUpdateCheck)
					{
						if (await UpdateHelper.DownloadPro(pUpdInfo))
						{
							var trigger = await Common.Service.Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger"));
							// Falls back to the configured InstallTime when no trigger named
							// InstallUpdatesTrigger exists.
							var time    = trigger?.GetNextFireTimeUtc()!.Value.ToLocalTime().TimeOfDay ?? Common.Service.UpdateConfig.InstallTime;
							await Common.Service.CommunicationServer.SendCommand(new UpdateServiceCommand(UpdateServiceCommandType.MaintenanceNotification)
							{
								Content = $"Ein neues Datenupdate ist verfügbar, die Installation erfolgt um: {time:hh\\:mm} Uhr",
								Time = time
							});
							Log.Write(LogEntrySeverity.Info, LogEntrySource.Service, message: $"Pro-update has been downloaded successfully. Installation is scheduled for {time}");
						}
						else
						{
							// A failed download returns after AddUpdate but before
							// CurrentProUpdate is set and before UpdateTrigger is unscheduled, so
							// the next check finds the key in UpdateStore and takes the else
							// branch.
							return;
						}
					}

					Common.Service.CurrentProUpdate = pUpdInfo;
					await Common.Service.SetPlannedMaintenance();

					// Removing UpdateTrigger stops the 30-minute checks once an update is in hand.
					await Common.Service.Scheduler.UnscheduleJob(new TriggerKey("UpdateTrigger"));
				}
				else // update already known but not yet installed
				{
					Common.Service.CurrentProUpdate = pUpdInfo;
					// Maintenance is only planned when none is current, so repeating the check
					// doesn't set it again.
					if (Common.Service.CurrentMaintenance == null) await Common.Service.SetPlannedMaintenance();

					var trigger = await Common.Service.Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger"));
					var time    = trigger?.GetNextFireTimeUtc()!.Value.ToLocalTime().TimeOfDay ?? Common.Service.UpdateConfig.InstallTime;

					await Common.Service.CommunicationServer.SendCommand(new UpdateServiceCommand(UpdateServiceCommandType.MaintenanceNotification)
					{
						Content =
							$"Ein vorhandenes Datenupdate, das noch nicht installiert wurde, wird um {time:hh\\:mm} Uhr installiert.",
						Time = time
					});
					Log.Write(LogEntrySeverity.Info, LogEntrySource.Service, message: $"Pro-update ({databaseVersion} - {databaseDate:dd.MM.yyyy}) available which was not installed. Installation is now scheduled for {time}");
					await Common.Service.Scheduler.UnscheduleJob(new TriggerKey("UpdateTrigger"));

				}
			}
		}
		public static ITrigger GetTrigger()
		{
			// Repeats every 30 minutes from now until endTime, which is one day past the current
			// local clock reading.
			var endTime = DateTime.SpecifyKind(DateTime.Now.AddHours(24), DateTimeKind.Utc);
			return TriggerBuilder.Create()
								.WithIdentity("UpdateTrigger")
								.StartNow()
								.WithSimpleSchedule(x => x.WithIntervalInMinutes(30).RepeatForever())
								.EndAt(endTime)
								.Build();
		}
	}
}
