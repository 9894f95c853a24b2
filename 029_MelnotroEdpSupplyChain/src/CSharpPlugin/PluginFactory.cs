/*
 * COM-visible factory that the client calls to create a PluginServerModule bound to the given
 * client; COM callers reach it only through its interface.
 */
using Melnotro.Edp.SupplyChain.Plugin;
using RT_ClientServerInterface;
using System.Runtime.InteropServices;
using IPluginFactory = Melnotro.Edp.SupplyChain.Plugin.IPluginFactory;

namespace CSharpPlugin
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PluginFactory : IPluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new PluginServerModule(client);
        }
    }
}
