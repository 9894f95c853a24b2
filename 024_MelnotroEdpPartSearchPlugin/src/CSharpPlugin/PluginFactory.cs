using System.Runtime.InteropServices;
using Melnotro.Edp.PartSearch.Plugin;
using RT_ClientServerInterface;
using IPluginFactory = Melnotro.Edp.PartSearch.Plugin.IPluginFactory;

namespace CSharpPlugin
{
    /// <summary>
    /// The entry the host creates when it loads the part search plug-in.
    /// </summary>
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
