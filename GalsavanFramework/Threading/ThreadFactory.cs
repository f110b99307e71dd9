/*
 * Returns a Stopwatch that is already running, timing from this call.
 */
using System.Diagnostics;

namespace GalsavanFramework.Threading
{
    public static class ThreadFactory
    {
        public static Stopwatch StartStopwatch() => Stopwatch.StartNew();
    }
}
