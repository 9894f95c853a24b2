/*
 * Forwards log calls to a host logger named ComponentSearch, which is created once in the
 * constructor. Each message method does nothing when the host logger is null. The exception
 * overloads route through Log, which writes the optional message first and then the full exception
 * text as a separate entry at the same level. DebugIf writes only when its condition holds.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using System;

    public sealed class Logger : ILogger
    {
        private readonly RT_LoggerInterfaces.ILogger logger;

        public Logger()
        {
            // The host client must be available at construction; the null-conditional calls below
            // guard only against a null logger.
            logger = DXP.GlobalVars.Client.GetClientAPI().GetLogManager().CreateLogger("ComponentSearch");
        }

        private static string ExceptionToString(Exception exception)
        {
            return exception.ToString();
        }

        private static void LogIf(Action<string> log, bool condition, string message)
        {
            if (condition)
            {
                log.Invoke(message);
            }
        }

        private static void Log(Action<string> log, Exception exception, string message = null)
        {
            if (message != null)
            {
                log.Invoke(message);
            }

            log.Invoke(ExceptionToString(exception));
        }

        public void Fatal(string message)
        {
            logger?.Fatal(message);
        }

        public void Info(string message)
        {
            logger?.Info(message);
        }

        public void Debug(string message)
        {
            logger?.Debug(message);
        }

        public void Trace(string message)
        {
            logger?.Trace(message);
        }

        public void Debug(string message, params object[] parameters)
        {
            // string.Format runs even when debug output is off, and it throws when a placeholder
            // has no argument, for example '{1}' with only one parameter.
            Debug(string.Format(message, parameters));
        }

        public void Fatal(Exception exception, string message = null)
        {
            Log(Fatal, exception, message);
        }

        public void Debug(Exception exception, string message = null)
        {
            Log(Debug, exception, message);
        }

        public void Trace(Exception exception, string message = null)
        {
            Log(Trace, exception, message);
        }

        public void DebugIf(bool condition, string message)
        {
            LogIf(Debug, condition, message);
        }
    }
}
