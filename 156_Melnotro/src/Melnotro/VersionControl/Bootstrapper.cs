/*
 * Registers host client objects, the version control module and helpers in the container, lets the
 * WPF, contracts and domain layers add theirs, then exposes the singleton module under two more
 * contracts.
 */
using Melnotro.VersionControl.Commands;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.InversionOfControl;
using DXP;
using RT_ClientServerInterface;
using RT_UIThemes;
using RT_VcsInterfaces;
using RT_VCSFileNames;

namespace Melnotro.VersionControl
{
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            // Host objects come from GlobalVars, which must already be set; the hard cast throws
            // if the client lacks IUIThemeManager.
            container
            .RegisterInstanceFactoryMethodFor<IClient>(GlobalVars.Client, Lifetime.Singleton)
            .RegisterInstanceFactoryMethodFor<IUIThemeManager>((IUIThemeManager)GlobalVars.Client, Lifetime.Singleton)
            .RegisterInstanceFactoryMethodFor<IUIDialogManager>(GlobalVars.ClientApi.GetUIDialogManager(), Lifetime.Singleton)
            .RegisterInstanceFactoryMethodFor<IDXPWorkSpace>(GlobalVars.DXPWorkSpace, Lifetime.Singleton)
            .Register<IVersionControlServerModule, VersionControlServerModule>(Lifetime.Singleton)
            .Register<IVcsFileNames, VcsFileNames>()
            .Register<IParameterParser, ParameterParser>();

            Wpf.Bootstrapper.Initialize(container);
            Contracts.Bootstrapper.Initialize(container);
            DomainServices.Bootstrapper.Initialize(container);

            // Resolved only after every layer has registered, since its dependencies may come from
            // them.
            var vcsManager = container.Resolve<IVersionControlServerModule>();
            container.RegisterInstance<IVcsManager>((IVcsManager)vcsManager, Lifetime.Singleton);
            // Unlike the hard cast above, the as-cast yields null when the module lacks
            // IServerSecurity.
            container.RegisterInstance(vcsManager as IServerSecurity, Lifetime.Singleton);
        }
    }
}
