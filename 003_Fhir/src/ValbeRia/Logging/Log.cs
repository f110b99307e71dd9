/*
 * Sends log entries to log4net. Write prefixes the text with the descriptions of the source and
 * the type, then maps the severity to a log4net level. Method wraps a call with records for entry,
 * return or exception, including the elapsed milliseconds. If the application has not configured
 * log4net, the static constructor falls back to log4net's basic console setup, so logging works
 * before any setup. Every Write overload ends in the four-argument Write, and every Method
 * overload ends in the generic Method with a source.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GalsavanFramework.Extensions;
using log4net;
using log4net.Config;

namespace ValbeRia.Logging
{
    /// <summary>
    /// Schreibt Log-Einträge über log4net.
    /// Ist log4net von der Anwendung nicht konfiguriert, wird auf die Konsole geschrieben.
    /// </summary>
    public static class Log
    {
        private static readonly ILog Logger;

        static Log()
        {
            // This check runs only once, at the first use of Log, so the application must
            // configure log4net before its first log call to avoid the console fallback.
            if (!LogManager.GetRepository().Configured)
                BasicConfigurator.Configure();
            Logger = LogManager.GetLogger(typeof(Log));
        }

        public static void Write(string message) => Write(LogEntrySeverity.Information, LogEntrySource.Application, LogEntryType.Information, message);

        public static void Write(LogEntrySeverity severity, LogEntrySource source, string message) => Write(severity, source, LogEntryType.Default, message);

        public static void Write(LogEntrySeverity severity, LogEntrySource source, LogEntryType type, string message)
        {
            var text = $"[{source.GetDescription()}] [{type.GetDescription()}] {message}";
            switch (severity)
            {
                case LogEntrySeverity.Critical:
                    Logger.Fatal(text);
                    break;
                // Exception severity goes to the same log4net level as Error.
                case LogEntrySeverity.Error:
                case LogEntrySeverity.Exception:
                    Logger.Error(text);
                    break;
                case LogEntrySeverity.Warning:
                    Logger.Warn(text);
                    break;
                case LogEntrySeverity.Information:
                    Logger.Info(text);
                    break;
                // Any other severity, such as the Verbose that Method uses for its call and return
                // records, is written as Debug.
                default:
                    Logger.Debug(text);
                    break;
            }
        }

        public static void Exception(LogEntrySeverity severity, LogEntrySource source, Exception exception) =>
            Write(severity, source, LogEntryType.Exception, exception?.ToString());

        /// <summary>
        /// Führt die Methode aus und protokolliert Aufruf, Dauer und Ausnahmen; Ausnahmen werden weitergegeben.
        /// </summary>
        public static void Method(Action action, [CallerMemberName] string caller = null) => Method(LogEntrySource.Application, action, caller);

        /// <summary>
        /// Adapts the action to the generic overload by returning null, so both forms share one
        /// timing and logging body.
        /// </summary>
        public static void Method(LogEntrySource source, Action action, [CallerMemberName] string caller = null) =>
            Method<object>(source, () =>
            {
                action();
                return null;
            }, caller);

        public static T Method<T>(Func<T> func, [CallerMemberName] string caller = null) => Method(LogEntrySource.Application, func, caller);

        public static T Method<T>(LogEntrySource source, Func<T> func, [CallerMemberName] string caller = null)
        {
            var stopwatch = Stopwatch.StartNew();
            Write(LogEntrySeverity.Verbose, source, LogEntryType.MethodCall, caller);
            try
            {
                var result = func();
                Write(LogEntrySeverity.Verbose, source, LogEntryType.MethodReturn, $"{caller} ({stopwatch.ElapsedMilliseconds} ms)");
                return result;
            }
            catch (Exception ex)
            {
                Write(LogEntrySeverity.Error, source, LogEntryType.MethodThrows, $"{caller} ({stopwatch.ElapsedMilliseconds} ms): {ex}");
                // The bare throw passes the original exception and its stack trace to the caller
                // after it has been logged with the elapsed time.
                throw;
            }
        }
    }
}
