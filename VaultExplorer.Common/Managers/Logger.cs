using System;
using System.Diagnostics;

namespace VaultExplorer.Common.Managers
{
    /// <summary>
    /// The explorer's log: written to the trace listeners.
    /// </summary>
    public static class Logger
    {
        public static void Debug(string message) => System.Diagnostics.Trace.WriteLine(message, "Debug");

        public static void Debug(string format, params object[] args) => System.Diagnostics.Trace.WriteLine(string.Format(format, args), "Debug");

        public static void Debug(Exception exception) => System.Diagnostics.Trace.WriteLine(exception, "Debug");

        public static void Debug(Exception exception, string message) => System.Diagnostics.Trace.WriteLine(message == null ? exception.ToString() : message + Environment.NewLine + exception, "Debug");

        public static void DebugIf(bool condition, string message) => System.Diagnostics.Trace.WriteLineIf(condition, message, "Debug");

        public static void Trace(string message) => System.Diagnostics.Trace.WriteLine(message, "Trace");
    }
}
