/*
 * Installs the pending Pro update and then the pending Vos update held in Service.CurrentProUpdate
 * and Service.CurrentVosUpdate. Each update is guarded by its Status and downloaded here only when
 * downloads don't happen at check time. A successful install clears the update from Service and
 * deletes its download file. A failure raises Service.ErrorCount and leaves the update current.
 * Afterwards, planned maintenance is removed, the install trigger is unscheduled, and clients are
 * told to continue with an error flag. A Vos success also re-adds the hourly CheckVosUpdateJob.
 */
using Quartz;
using System;
using System.IO;
using System.Threading.Tasks;
using DalteRen.DataService.Entities;
using DalteRen.Update;
using GalsavanFramework.Extensions;
using ValbeRia.Logging;
using PelvaLor.Common;
using PelvaLor.Update;

namespace PelvaLor.Jobs
{
	internal sealed class InstallUpdatesJob : IJob
	{
		public static string JobName => "InstallUpdatesJob";

		public async Task Execute(IJobExecutionContext context)
		{
			// Returning here also skips the clean-up at the end, so the remaining repeats of the
			// install trigger stay in place.
			if (Service.CurrentProUpdate == null && Service.CurrentVosUpdate == null)
			{
				Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, "Installation-Job triggered without new update.");
				return;
			}
			if (Service.CurrentProUpdate != null)
			{
				UpdateInformation update = Service.CurrentProUpdate;
				// A firing that arrives while an earlier run is still installing leaves at once,
				// so a second install of the same update doesn't start. This return also skips the
				// Vos section and the final clean-up.
				if (update.Status == UpdateStatus.IsInstalling)
				{
					return;
				}
				// The trigger repeats every 30 minutes, so returning lets a later firing pick the
				// update up once its download has finished.
				if (update.Status == UpdateStatus.IsDownloading)
				{
					Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Update is still in the download process. Installation is rescheduled to {context.NextFireTimeUtc.Value.ToLocalTime()}.");
					return;
				}
				bool success = update.IsDownloaded;
				// With DownloadUpdateAfterUpdateCheck set, the check job handles downloads, so a
				// missing file is not fetched here and the download-failed message is logged
				// instead.
				if (!Service.UpdateConfig.DownloadUpdateAfterUpdateCheck && !success)
				{
					success = await UpdateHelper.DownloadPro(update).ConfigureAwait(continueOnCapturedContext: false);
				}
				if (success)
				{
					try
					{
						update.Status = UpdateStatus.IsInstalling;
						ProInstaller proInstaller = new ProInstaller(Service.UpdateConfig.MainAppDirectory, Service.ProServiceName)
						{
							TempWorkingPath = Service.UpdateConfig.DownloadFolder
						};
						proInstaller.Install(Service.CurrentProUpdate.Version, Service.UpdateConfig.ProBranch, Service.CurrentProUpdate.DownloadPath);
						// The metadata is changed on a local and assigned back through the
						// ProMetaData property. The version takes the update's version, and both
						// database dates take its release date.
						VosProMetaData proMetaData = Service.UpdateConfig.ProMetaData;
						proMetaData.Version = update.Version;
						proMetaData.DatabaseDrugDate = update.ReleaseDate;
						proMetaData.DatabasePriceDate = update.ReleaseDate;
						Service.UpdateConfig.ProMetaData = proMetaData;
						update.Status = UpdateStatus.Success;
						update.IsInstalled = true;
						update.InstallTime = DateTime.Now;
						// The update is cleared only on success. A failed update stays in
						// Service.CurrentProUpdate with status Failed.
						Service.CurrentProUpdate = null;
						Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, "Pro-update was successfully.");
					}
					catch (Exception exception)
					{
						Service.ErrorCount++;
						update.Status = UpdateStatus.Failed;
						Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, $"The installation failed for update Pro_{update.Version}_{update.ReleaseDate}");
						Log.Exception(LogEntrySeverity.Error, LogEntrySource.UpdateService, exception);
					}
					finally
					{
						// The file is deleted first because Directory.Delete without the recursive
						// flag only removes an empty folder. The folder is removed only when no
						// DownloadFolder is configured.
						if (update.Status == UpdateStatus.Success)
						{
							File.Delete(update.DownloadPath);
						}
						if (Service.UpdateConfig.DownloadFolder.IsNullOrEmpty() && update.Status == UpdateStatus.Success)
						{
							Directory.Delete(Path.GetDirectoryName(update.DownloadPath));
						}
					}
				}
				else
				{
					Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, "Cannot install update because the download failed.");
				}
			}
			if (Service.CurrentVosUpdate != null)
			{
				UpdateInformation update = Service.CurrentVosUpdate;
				if (update.Status == UpdateStatus.IsInstalling)
				{
					return;
				}
				if (update.Status == UpdateStatus.IsDownloading)
				{
					Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Update is still in the download process. Installation is rescheduled to {context.NextFireTimeUtc.Value.ToLocalTime()}.");
					return;
				}
				bool success = update.IsDownloaded;
				if (!Service.UpdateConfig.DownloadUpdateAfterUpdateCheck && !success)
				{
					success = await UpdateHelper.DownloadVos(update).ConfigureAwait(continueOnCapturedContext: false);
				}
				if (success)
				{
					try
					{
						update.Status = UpdateStatus.IsInstalling;
						VosInstaller vosInstaller = new VosInstaller(Service.UpdateConfig.MainAppDirectory, Service.UpdateConfig.MainAppSystem)
						{
							TempWorkingPath = Service.UpdateConfig.DownloadFolder
						};
						// Service.CurrentVosUpdate is still the same object as update here, since
						// it is only cleared after the install succeeds.
						vosInstaller.Install(Service.CurrentVosUpdate.Version, Service.UpdateConfig.VosBranch, update.DownloadPath);
						update.Status = UpdateStatus.Success;
						update.IsInstalled = true;
						update.InstallTime = DateTime.Now;
						Service.CurrentVosUpdate = null;
						Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, "Vos-update was installed successfully.");
					}
					catch (Exception exception)
					{
						Service.ErrorCount++;
						update.Status = UpdateStatus.Failed;
						Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, $"The installation failed for update Vos_{update.Version}_{update.ReleaseDate}");
						Log.Exception(LogEntrySeverity.Error, LogEntrySource.UpdateService, exception);
					}
					finally
					{
						if (update.Status == UpdateStatus.Success)
						{
							File.Delete(update.DownloadPath);
						}
						if (Service.UpdateConfig.DownloadFolder.IsNullOrEmpty() && update.Status == UpdateStatus.Success)
						{
							Directory.Delete(Path.GetDirectoryName(update.DownloadPath));
						}
						// Status is either Success or Failed at this point. After a success, the
						// hourly check is scheduled again if Quartz removed it when
						// CheckVosUpdateJob unscheduled its trigger; a failure leaves checking
						// stopped.
						if (!(await context.Scheduler.CheckExists(new JobKey(CheckVosUpdateJob.JobName)).ConfigureAwait(continueOnCapturedContext: false)) && update.Status != UpdateStatus.Failed)
						{
							await context.Scheduler.ScheduleJob(JobBuilder.Create<CheckVosUpdateJob>().WithIdentity(CheckVosUpdateJob.JobName)
								.Build(), CheckVosUpdateJob.GetTrigger()).ConfigureAwait(continueOnCapturedContext: false);
						}
					}
				}
				else
				{
					Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, "Cannot install update because the download failed.");
				}
			}
			// Reached unless a section returned early. Unscheduling drops the remaining repeats of
			// the 30-minute trigger, and HasErros reports whether ErrorCount is above zero.
			Service.RemovePlannedMaintenance();
			await Service.Scheduler.UnscheduleJob(new TriggerKey("InstallUpdatesTrigger")).ConfigureAwait(continueOnCapturedContext: false);
			await Service.CommunicationServer.SendCommand(new UpdateServiceCommand(UpdateServiceCommandType.ContinueComputerRoutine)
			{
				HasErros = (Service.ErrorCount > 0)
			}).ConfigureAwait(continueOnCapturedContext: false);
			await Service.LogPlannedDataUpdateChecks().ConfigureAwait(continueOnCapturedContext: false);
		}

		public static ITrigger GetTrigger()
		{
			return GetTrigger(Service.UpdateConfig.InstallTime);
		}

		public static ITrigger GetTrigger(TimeSpan time)
		{
			// For example, an InstallTime of 02:00 starts at 02:00 local time today, then repeats
			// 19 times every 30 minutes. That gives 20 firings in all, the last at 11:30.
			DateTime scheduled = DateTime.SpecifyKind(DateTime.Now.Date + time, DateTimeKind.Local);
			return TriggerBuilder.Create().WithIdentity("InstallUpdatesTrigger").StartAt(new DateTimeOffset(scheduled))
				.WithSimpleSchedule(delegate(SimpleScheduleBuilder x)
				{
					x.WithIntervalInMinutes(30).WithRepeatCount(19);
				})
				.Build();
		}
	}
}
