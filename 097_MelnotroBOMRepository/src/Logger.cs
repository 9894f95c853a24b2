/*
 * Forwards messages to a host logger named "BOM" that is created once per process and shared by
 * all instances. LogTiming returns a disposable that writes a "Started" debug line and a
 * "Finished" line with the elapsed milliseconds. Each timing gets a process-wide sequence number,
 * so the first call shows "[1]" and matching start and finish lines can be paired.
 */
using System;
using System.Diagnostics;
using RT_LoggerInterfaces;
using System.Threading;

namespace Melnotro.BOM.Repository
{
    internal sealed class Logger : ILogger
    {
        private static readonly RT_LoggerInterfaces.ILogger Log;
        private static long messageCounter;

        static Logger()
        {
            Log = DXP.GlobalVars.ClientApi.GetLogManager().CreateLogger("BOM");
        }

        public void Info(string message) => Log.Info(message);
        public void Debug(string message) => Log.Debug(message);
        public void Trace(string message) => Log.Trace(message);
        public void Warn(string message) => Log.Warn(message);
        public void Error(string message) => Log.Error(message);
        public void Fatal(string message) => Log.Fatal(message);

        public IDisposable LogTiming(string area, string details)
        {
            var counter = GetNextMessageCounter();
            var message = $"{area} [{counter}] - {details}";
            var stopwatch = new Stopwatch();
            // The stopwatch starts only after the start line is written and stops before the
            // finish line, so logging time is excluded from the reported figure.
            return new TryFinally(() => { Log.Debug(message + " - Started"); stopwatch.Start(); },
                                  () => { stopwatch.Stop(); Log.Debug($"{message} - Finished - Elapsed {stopwatch.ElapsedMilliseconds} ms"); });
        }

        /// <summary>
        /// Interlocked.Increment keeps the numbers distinct even when several threads start timings
        /// at once.
        /// </summary>
        private static long GetNextMessageCounter() => Interlocked.Increment(ref messageCounter);
     }
}
