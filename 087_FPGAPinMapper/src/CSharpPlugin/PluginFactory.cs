using RT_ClientServerInterface;

namespace CSharpPlugin
{
    /// <summary>
    /// Contains methods which return an object to an Melnotro instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory : IPluginFactory
    {
        /// <summary>
        /// Called once per host instance; the returned server module receives the client so it can
        /// talk back to the host.
        /// </summary>
        public object InvokePluginFactory(RT_ClientServerInterface.IClient client)
        {
            return new FPGA.PinMapper.ServerModule.FpgaPinMapperServerModule(client);
        }
    }
}
