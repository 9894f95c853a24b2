using System;
using System.Diagnostics;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.PartSearch.Views.Common.Logger
{
    /// <summary>
    /// The part search's stand-in logger: messages go to the debug output only.
    /// </summary>
    public class LoggerMock : ILogger
    {
        public void Fatal(string message) => Write("Fatal", message);

        public void Info(string message) => Write("Info", message);

        public void Debug(string message) => Write("Debug", message);

        public void Trace(string message) => Write("Trace", message);

        public void Debug(string message, params object[] parameters) => Write("Debug", string.Format(message, parameters));

        public void Fatal(Exception exception, string message = null) => Write("Fatal", message + " " + exception);

        public void Debug(Exception exception, string message = null) => Write("Debug", message + " " + exception);

        public void Trace(Exception exception, string message = null) => Write("Trace", message + " " + exception);

        public void DebugIf(bool condition, string message)
        {
            if (condition)
            {
                Write("Debug", message);
            }
        }

        private static void Write(string level, string message)
        {
            System.Diagnostics.Debug.WriteLine(level + ": " + message, "Part Search");
        }
    }
}
