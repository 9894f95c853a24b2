/*
 * COM-visible entry point: each call ignores the client and returns a new BOM manager factory
 * server module.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.BOM;
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class PluginFactory : IPluginFactory
    {
        public Object InvokePluginFactory(IClient client)
        {
            return new BomManagerFactoryServerModule();
        }
    }
}
