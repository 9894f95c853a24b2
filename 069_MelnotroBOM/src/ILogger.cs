using System;

namespace Melnotro.BOM
{
    /// <summary> Simple logger interface based on NLog. </summary>
    public interface ILogger
    {
        /// <summary>
        /// Message-level methods; each string is logged as given.
        /// </summary>
        void Info(string message);
        void Debug(string message);
        void Trace(string message);
        void Warn(string message);
        void Error(string message);
        void Fatal(string message);

        /// <summary> Log a section of code and measure its execution time. </summary>
        /// <remarks>Uses IDispose scoping, as in 'using (_logger.LogTiming("...", "...")) { /* code to monitor */ }'</remarks>
        IDisposable LogTiming(string area, string details);
    }
}
