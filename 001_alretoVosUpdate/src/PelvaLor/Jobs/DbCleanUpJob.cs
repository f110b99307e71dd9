/*
 * Runs a database clean-up every five hours, starting as soon as it is scheduled. Each run asks
 * Service.UserManagementClient to remove service commands older than the limit 7, whose unit that
 * method defines. No other state is touched.
 */
using System.Threading.Tasks;
using Quartz;
using ValbeRia.Logging;
using PelvaLor.Common;

namespace PelvaLor.Jobs
{
    internal sealed class DbCleanUpJob : IJob
    {
        public static string JobName => "DbCleanUpJob";

        public async Task Execute(IJobExecutionContext context)
        {
            await Service.UserManagementClient.RemoveServiceCommandsOlderThan(7).ConfigureAwait(false);
        }

        public static ITrigger GetTrigger()
        {
            return TriggerBuilder
                .Create()
                .WithIdentity("DbCleanUpTrigger")
                .StartNow()
                .WithSimpleSchedule(x => x
                    .WithIntervalInHours(5)
                    .RepeatForever())
                .Build();
        }
    }
}
