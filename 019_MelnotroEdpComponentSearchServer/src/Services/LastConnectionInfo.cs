/*
 * Records a connection's server and user identity as settable fields. Create copies five values
 * from an IAfsConnectionInfo.
 */
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    public class LastConnectionInfo
    {
        public string ServerGuid { get; set; }
        public string ServerName { get; set; }
        public string ServerUrl { get; set; }
        public string SearchServiceUrl { get; set; }
        public string UserGuid { get; set; }

        public static LastConnectionInfo Create(IAfsConnectionInfo connectionInfo) =>
            new LastConnectionInfo
            {
                UserGuid = connectionInfo.UserGuid,
                ServerGuid = connectionInfo.Id,
                ServerName = connectionInfo.Name,
                ServerUrl = connectionInfo.ServerUrl,
                SearchServiceUrl = connectionInfo.SearchServiceUrl
            };
    }
}
