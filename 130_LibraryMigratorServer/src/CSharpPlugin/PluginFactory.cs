using RT_ClientServerInterface;

namespace CSharpPlugin
{
    /// <summary>
    /// Contains methods which return an object to an Melnotro instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return LibraryMigrator.Server.ContainerManager.CreateServerModule();
        }
    }
}
