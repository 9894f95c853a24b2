/*
 * Entry point the host calls with its client. It stores the client, fills the shared IoC.Container
 * through the UI and core bootstrappers, and returns the Git provider resolved from that
 * container.
 */
using System.Runtime.InteropServices;
using Melnotro.Vcs.Git;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Implementation.LibGit2;
using Melnotro.Vcs.Git.Services;
using Melnotro.Vcs.Git.UI;
using DXP;

namespace CSharpProviderFactory_Plugin
{
    [ClassInterface(ClassInterfaceType.None)]
    public class ProviderFactory_Plugin : IProviderFactory_Plugin
    {
        public object InvokeProviderFactory(IClient client)
        {
            // This must come before the core Bootstrapper.Initialize, which registers whatever
            // value GlobalVars.Client holds at that moment.
            GlobalVars.Client = client;

            Melnotro.Vcs.Git.UI.Bootstrapper.Initialize(IoC.Container);
            Melnotro.Vcs.Git.Bootstrapper.Initialize(IoC.Container);

            return IoC.Container.Resolve<IGitProvider>();
        }
    }
}
