// The network areas as the Version Control server names them.
namespace RT_NetworkActivityMonitor.Common
{
    public static class TAllowedNetworkArea
    {
        public const RT_NetworkActivityMonitor.TAllowedNetworkArea ana_VCS = RT_NetworkActivityMonitor.TAllowedNetworkArea.ana_VCS;
    }
}
