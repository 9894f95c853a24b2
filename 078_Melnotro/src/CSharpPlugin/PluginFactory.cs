/*
 * COM-visible entry point: each InvokePluginFactory call builds a new material library module
 * around the given client.
 */
using System.Runtime.InteropServices;
using DXP;
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory : IPluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            return new Melnotro.MaterialLibrary.Module.MaterialLibraryDxpModule(client);
        }
    }
}
