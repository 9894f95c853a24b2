/*
 * On each call, creates a new logger named after the plugin from the host client's log manager.
 */
using DXP;

namespace ProjectHistory
{
    public static class LoggerManager
    {
        public static ILogger GetLogger()
        {
            return IClientAPI_InterfaceHelper.GetLogManager(IClientHelper.GetClientAPI(GlobalVars.Client))
                .CreateLogger(Constants.PluginName);
        }
    }
}
