using RT_ClientServerInterface;

namespace CSharpPlugin
{
    /// <summary>
    /// Contains methods which return an object to an Melnotro instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory : Melnotro.Edp.ComponentSearch.Plugin.IPluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new Melnotro.Edp.ComponentSearch.Plugin.PluginServerModule(client, Melnotro.Edp.ComponentSearch.Plugin.PluginServerModule.ViewName);
        }
    }
}
