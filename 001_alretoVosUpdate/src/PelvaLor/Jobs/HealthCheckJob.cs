/*
 * Writes an information-level log entry every two hours, starting immediately, which shows that
 * the scheduler is still running jobs. It reads and changes no state.
 */
using System.Threading.Tasks;
using Quartz;
using ValbeRia.Logging;
using PelvaLor.Common;

namespace PelvaLor.Jobs
{
    internal sealed class HealthCheckJob : IJob
    {
        public static string JobName => "HealthCheckJob";

        /// <summary>
        /// Declared async without any await, so the work completes synchronously and a finished
        /// task is returned.
        /// </summary>
        public async Task Execute(IJobExecutionContext context)
        {
            Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, "Health-Check: Service is running!");
        }

        public static ITrigger GetTrigger()
        {
            return TriggerBuilder
                .Create()
                .WithIdentity("HealthCheckTrigger")
                .StartNow()
                .WithSimpleSchedule(x => x
                    .WithIntervalInMinutes(120)
                    .RepeatForever())
                .Build();
        }
    }
}
