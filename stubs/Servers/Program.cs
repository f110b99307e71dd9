// Stand-in for the outside REST services that the project calls; started by hand or by the tests (StubServer).
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        /// <summary>
        /// Servers.exe port [update-folder]: serves until Ctrl+C or the end of standard input.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: Servers.exe <port> [update-folder]");
                return 2;
            }
            using var server = new StubServer(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine($"Serving on {server.BaseUrl} (pro/, medic/1/, dalverex/api/v2/, gelbeliste/, update/)");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                stop.Set();
            }) { IsBackground = true }.Start();
            stop.WaitOne();
            return 0;
        }
    }
}
