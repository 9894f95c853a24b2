/*
 * COM-visible entry point: the host passes in its client and gets back the plugin's server module,
 * named after the plugin.
 */
using ProjectHistory;

namespace CSharpPlugin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new PluginServerModule(client, Constants.PluginName);
        }
    }
}
