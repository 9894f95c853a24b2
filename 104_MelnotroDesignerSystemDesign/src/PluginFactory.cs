namespace CSharpPlugin
{
    using System.Runtime.InteropServices;
    using Melnotro.Designer.SystemDesign.Implementation.Hosting;
    using RT_ClientServerInterface;

    /// <summary>Host entry point of the System Designer server (the host creates CSharpPlugin.PluginFactory by name).</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new SystemDesignServerModule(client, false);
        }
    }
}
