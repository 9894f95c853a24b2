/*
 * Exposes the comments feature to the COM host: when the host calls InvokePluginFactory with its
 * client, the factory returns a new CommentsServerModule bound to that client.
 */
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory : RT_ClientServerInterface.IPluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new Melnotro.Comments.ServerModule.CommentsServerModule(client);
        }
    }
}
