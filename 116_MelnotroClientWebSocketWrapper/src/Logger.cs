/*
 * Static logging front end shared by every wrapper instance. It forwards messages to a logger
 * created from the host client's log manager under a fixed name. Until Initialize runs the logger
 * field is null, and every call does nothing through the null-conditional calls. The exception
 * overloads go through Log, which writes the optional message and then the exception text as
 * separate entries at the chosen level.
 */
using System;
using System.Threading;
using RT_ClientServerInterface;
using RT_LoggerInterfaces;

namespace Melnotro.ClientWebSocketWrapper
{
    public static class Logger
    {
        private static ILogger logger;

        private static int mainThreadId;

        /// <summary>
        /// Each call overwrites both static fields for all users. The thread id is stored before
        /// the client is used, so a null client leaves the new id with the old logger.
        /// </summary>
        public static void Initialize(IClient client)
        {
            Logger.mainThreadId = Thread.CurrentThread.ManagedThreadId;
            Logger.logger = client.GetClientAPI().GetLogManager().CreateLogger("ClientWebSocketProvider");
        }

        public static int MainThreadId()
        {
            return Logger.mainThreadId;
        }

        private static string ExceptionToString(Exception exception)
        {
            return exception.ToString();
        }

        private static void LogIf(Action<string> log, bool condition, string message)
        {
            if (condition)
            {
                log(message);
            }
        }

        private static void Log(Action<string> log, Exception exception, string message = null)
        {
            if (message != null)
            {
                log(message);
            }

            log(ExceptionToString(exception));
        }

        public static void Fatal(string message)
        {
            Logger.logger?.Fatal(message);
        }

        public static void Info(string message)
        {
            Logger.logger?.Info(message);
        }

        public static void Debug(string message)
        {
            Logger.logger?.Debug(message);
        }

        public static void Trace(string message)
        {
            Logger.logger?.Trace(message);
        }

        /// <summary>
        /// string.Format throws FormatException on malformed braces or a missing argument, and it
        /// formats even when the logger is null.
        /// </summary>
        public static void Debug(string message, params object[] parameters)
        {
            Logger.Debug(string.Format(message, parameters));
        }

        public static void Fatal(Exception exception, string message = null)
        {
            Logger.Log(Logger.Fatal, exception, message);
        }

        public static void Debug(Exception exception, string message = null)
        {
            Logger.Log(Logger.Debug, exception, message);
        }

        public static void Trace(Exception exception, string message = null)
        {
            Logger.Log(Logger.Trace, exception, message);
        }

        public static void DebugIf(bool condition, string message)
        {
            Logger.LogIf(Logger.Debug, condition, message);
        }
    }
}
