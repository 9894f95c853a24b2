/*
 * Declares a hook that builds a plugin object from a client.
 */
using System.Runtime.Remoting;

namespace Melnotro.Edp.SupplyChain.Plugin
{
    public interface IPluginFactory
    {
        object InvokePluginFactory(RT_ClientServerInterface.IClient client);
    }
}
