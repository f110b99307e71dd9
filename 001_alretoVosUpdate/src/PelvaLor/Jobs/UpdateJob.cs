/*
 * Quartz job that makes sure the Pro update check job and the install job are each registered
 * once, and then logs the next install time. Its triggers fire at 09:00 local time on the 1st and
 * 15th of each month, or once immediately. Each run adds CheckForProUpdateJob with its 30-minute
 * UpdateTrigger if missing, and InstallUpdatesJob with its trigger if missing.
 */
using System;
using System.Threading.Tasks;
using ValbeRia.Logging;
using Quartz;

namespace PelvaLor.Jobs
{
    internal sealed class UpdateJob : IJob
    {
        public async Task Execute(IJobExecutionContext context)
        {
            // The existence check by job key stops a later run from scheduling a duplicate; a job
            // left from an earlier run keeps its existing trigger.
            if (!await context.Scheduler.CheckExists(new JobKey(CheckForProUpdateJob.JobName)))
            {
                var job = JobBuilder.Create<CheckForProUpdateJob>().WithIdentity(CheckForProUpdateJob.JobName)
                                    .Build();
                await context.Scheduler.ScheduleJob(job, CheckForProUpdateJob.GetTrigger());
            }

            if (!await context.Scheduler.CheckExists(new JobKey(InstallUpdatesJob.JobName)))
            {
                var job = JobBuilder.Create<InstallUpdatesJob>().WithIdentity(InstallUpdatesJob.JobName)
                                    .Build();
                await context.Scheduler.ScheduleJob(job, InstallUpdatesJob.GetTrigger());
            }

            // Reads the next fire time of the trigger named InstallUpdatesTrigger and converts it
            // to local time for the log message.
            var updateTime =
                (await context.Scheduler.GetTrigger(new TriggerKey("InstallUpdatesTrigger"))).GetNextFireTimeUtc()!
                .Value.ToLocalTime();

            Log.Write(LogEntrySeverity.Info, LogEntrySource.Service, message: $"Jobs for update and installation ({updateTime}) have been scheduled for today.");
        }
        /// <summary>
        /// Cron schedule at 09:00 on day 1 of every month, in the machine's local time zone.
        /// </summary>
        public static ITrigger GetTriggerBeginOfMonth()
        {
            return TriggerBuilder.Create()
                                  .WithIdentity("BeginOfMonthUpdateTrigger")
                                  .StartNow()
                                  .WithSchedule(CronScheduleBuilder.MonthlyOnDayAndHourAndMinute(1, 9, 0).InTimeZone(TimeZoneInfo.Local))
                                  .Build();
        }
        /// <summary>
        /// The same schedule on day 15 of every month.
        /// </summary>
        public static ITrigger GetTriggerMidOfMonth()
        {
            return TriggerBuilder.Create()
                                  .WithIdentity("MidOfMonthUpdateTrigger")
                                  .StartNow()
                                  .WithSchedule(CronScheduleBuilder.MonthlyOnDayAndHourAndMinute(15, 9, 0)
                                                                    .InTimeZone(TimeZoneInfo.Local))
                                  .Build();
        }

        /// <summary>
        /// With no repeat schedule, this trigger fires only once, as soon as it is scheduled.
        /// </summary>
        public static ITrigger GetTriggerNow()
        {
            return TriggerBuilder.Create()
                                  .WithIdentity("NowUpdateTrigger")
                                  .StartNow()
                                  .Build();
        }
    }
}
