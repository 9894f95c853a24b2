/*
 * Creates a new logger named ComponentSync from the host client's log manager on each call.
 */
using RT_LoggerInterfaces;
using DXP;

namespace ComponentSync.Server
{
    public static class LoggerManager
    {
        public static ILogger GetLogger()
        {
            return GlobalVars.Client.GetClientAPI().GetLogManager()
                .CreateLogger("ComponentSync");
        }
    }
}
