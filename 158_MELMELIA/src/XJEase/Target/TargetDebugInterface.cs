/*
 * Logs each sync and raises the Sync event for its subscribers. Log starts as a NullServerLog
 * until HostEntryPoint.Run replaces it.
 */
using System;
using System.Runtime.Remoting.Channels.Ipc;
using MELMELIA.Common;
using MELMELIA.XJEase.Runtime.Isolation;

namespace MELMELIA.XJEase.Target
{
    static class TargetDebugInterface
    {
        internal static IServerLog Log { get; set; } = new NullServerLog();

        public static event EventHandler Sync;
        public static void OnSync()
        {
            try
            {
                Log.WriteLine("Sync");
                Sync?.Invoke(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Sync exception: " + ex.Dump());
                // The failure is logged with a dump and then rethrown with throw, which keeps the
                // original stack trace.
                throw;
            }
        }
    }
}
