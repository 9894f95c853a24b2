using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper
{
    public static class ConnectionInfoExtensions
    {
        /// <summary>
        /// Waits for the session of the connection (signing in when there is none yet).
        /// </summary>
        public static string GetSessionId(this IAfsConnectionInfo connectionInfo)
        {
            return AsyncHelper.RunSync(connectionInfo.GetSessionIdAsync);
        }
    }
}
