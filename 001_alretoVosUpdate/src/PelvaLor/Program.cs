using System;
using System.Threading.Tasks;
using PelvaLor.Common;

namespace PelvaLor
{
	/// <summary>
	/// Startet den Update-Dienst: mono UpdateService.exe [Konfigurationsdatei]. Er läuft bis Strg+C oder zum Ende der Standardeingabe.
	/// </summary>
	internal static class Program
	{
		private static async Task Main(string[] args)
		{
			var stopped = new TaskCompletionSource<bool>();
			Console.CancelKeyPress += (sender, e) =>
			{
				// Cancelling the default Ctrl+C handling keeps the process alive, so Stop can wait
				// for running jobs.
				e.Cancel = true;
				stopped.TrySetResult(true);
			};
			await Service.Start(args.Length > 0 ? args[0] : "UpdateService.ini");
			// Either Ctrl+C or the end of standard input ends the wait. Input lines themselves are
			// ignored.
			await Task.WhenAny(stopped.Task, Task.Run(() =>
			{
				while (Console.In.ReadLine() != null)
				{
				}
			}));
			await Service.Stop();
		}
	}
}
