using System;
using System.Collections.Generic;
using System.Diagnostics;
using DXP;
using Melnotro.Edp.ComponentSearch.Interfaces.CachingService;
using RT_ClientServerInterface;

namespace Melnotro.Edp.ComponentSearch.Plugin.Utils
{
    /// <summary>
    /// Sends the panel's trace output (failures the UI only traces) to the host log "ComponentSearch.UI".
    /// </summary>
    internal static class UILoggerInitializer
    {
        private static bool initialized;

        public static void Initialize()
        {
            if (initialized)
            {
                return;
            }

            var logger = GlobalVars.Client?.GetClientAPI()?.GetLogManager()?.CreateLogger("ComponentSearch.UI");
            if (logger == null)
            {
                return;
            }

            Trace.Listeners.Add(new HostLogTraceListener(logger));
            initialized = true;
        }

        private sealed class HostLogTraceListener : TraceListener
        {
            private readonly RT_LoggerInterfaces.ILogger logger;

            public HostLogTraceListener(RT_LoggerInterfaces.ILogger logger)
            {
                this.logger = logger;
            }

            public override void Write(string message)
            {
                logger.Info(message);
            }

            public override void WriteLine(string message)
            {
                logger.Info(message);
            }

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
            {
                if (eventType <= TraceEventType.Error)
                {
                    logger.Error(message);
                }
                else if (eventType == TraceEventType.Warning)
                {
                    logger.Warn(message);
                }
                else
                {
                    logger.Info(message);
                }
            }
        }
    }

    /// <summary>
    /// Clears the panel's cache of server data on disk.
    /// </summary>
    internal sealed class CacheClearer
    {
        /// <summary>
        /// A cache grown beyond this (1 GB) is deleted at start-up.
        /// </summary>
        private const long MaxPersistentCacheSize = 1L << 30;

        private readonly IDbCachingManager cachingManager;

        public CacheClearer(IDbCachingManager cachingManager)
        {
            this.cachingManager = cachingManager;
        }

        public void DeletePersistentCacheIfNeeded()
        {
            if (cachingManager.GetAllSize() > MaxPersistentCacheSize)
            {
                Run();
            }
        }

        public void Run()
        {
            cachingManager.ClearAll();
        }
    }

    /// <summary>
    /// The filtered notification handlers of a server module, registered with the host client.
    /// </summary>
    internal sealed class NotificationHandlers
    {
        private readonly List<IFilteredNotificationHandler> handlers = new List<IFilteredNotificationHandler>();

        public NotificationHandlers(IServerModule module)
        {
            Module = module;
        }

        public IServerModule Module { get; }

        public void RegisterHandler(IFilteredNotificationHandler handler)
        {
            handler.RegisterHandler();
            handlers.Add(handler);
        }

        public void UnregisterHandlers()
        {
            foreach (var handler in handlers)
            {
                handler.UnregisterHandler();
            }
            handlers.Clear();
        }
    }
}
