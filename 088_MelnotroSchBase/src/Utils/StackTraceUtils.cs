/*
 * Captures the caller's stack trace as one line, joining frames with " <- " so it fits in a single
 * log entry.
 */
using System;
using System.Diagnostics;

namespace Melnotro.Sch.Base.Utils
{
    public static class StackTraceUtils
    {
        public static string GetSingleLineStackTrace()
        {
            // Skipping one frame leaves this method out; true requests file and line information
            // where available.
            return new StackTrace(1, true).ToString().Replace(Environment.NewLine, " <- ");
        }
    }
}
