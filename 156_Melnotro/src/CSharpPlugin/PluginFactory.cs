/*
 * Provides a COM-visible entry that fills the shared container and returns the version control
 * server module as a plain object.
 */
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using RT_ClientServerInterface;
using System.Runtime.InteropServices;

namespace CSharpPlugin
{
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            // Must run before Resolve, which needs these registrations.
            Melnotro.VersionControl.Bootstrapper.Initialize(IoC.Container);
            return IoC.Container.Resolve<IVersionControlServerModule>();
        }
    }
}
