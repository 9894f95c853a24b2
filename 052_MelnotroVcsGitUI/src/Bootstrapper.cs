/*
 * Registers the Git UI's factory, views, view models and dialogs against their contract interfaces
 * in a DependencyContainer, so that resolving one of those interfaces from it yields the matching
 * concrete type. Initialize needs to run before any of these interfaces is resolved from that
 * container.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using Melnotro.Vcs.Git.InversionOfControl;
using Melnotro.Vcs.Git.UI.Dialogs;
using Melnotro.Vcs.Git.UI.ViewModels;
using Melnotro.Vcs.Git.UI.Views;

namespace Melnotro.Vcs.Git.UI
{
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            // Each Register call returns the container, which lets the calls chain. Only the
            // factory names a lifetime (Transient); every other entry takes whatever default
            // lifetime Register applies.
            container
                .Register<IUIFactory, UIFactory>(Lifetime.Transient)
                .Register<IConnectToView, ConnectToView>()
                .Register<IUserCredentialView, CredentialViewModel>()
                .Register<IConnectToViewModel, ConnectToViewModel>()
                .Register<IUserCredentialViewModel, UserCredentialViewModel>()
                .Register<IVaultSettingsDialog, VaultSettingsDialog>()
                .Register<IUserCredentialDialog, UserCredentialDialog>()
                .Register<ISshAuthViewModel, SshAuthViewModel>()
                .Register<IFileSystemDialog, FileSystemDialog>()
                .Register<IBasicAuthViewModel, BasicAuthViewModel>()
                .Register<IMergeViewModel, MergeViewModel>()
                .Register<IMergeView, MergeView>()
                .Register<IMergeDialog, MergeDialog>()
                .Register<ICreateRepositoryViewModel, CreateRepositoryViewModel>();
        }
    }
}
