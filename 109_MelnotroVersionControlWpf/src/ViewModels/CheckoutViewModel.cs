/*
 * Extends the import dialog's view model into a checkout dialog by adding a local target folder.
 * Refresh fills that folder from the selected vault's default working copy. The OK command stays
 * disabled until the folder is non-empty, and callers then read the folder and the in-vault path
 * through the two getters.
 */
using System.Windows;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models.Tree;
// using Melnotro.VersionControl.Contracts.Serializeable; -- declared nowhere and nothing of it is used
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class CheckoutViewModel : ImportToVcsViewModel, ICheckoutViewModel
    {
        string checkoutPath;
        public string CheckoutPath
        {
            get => this.checkoutPath;
            set => this.Set(ref this.checkoutPath, value);
        }

        public CheckoutViewModel(IClient client, ITreeBuilderService<TreeItem> treeBuilderService,
            IVcsPreferences vcsPreferences, IVcsProviderManager vcsProviderManager,
            IFileSystemService fileSystemService) :
            base(client, treeBuilderService, vcsPreferences, vcsProviderManager, fileSystemService)
        {
        }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();

            // This is assigned after base.InitializeCommands, so it replaces any OKCommand set
            // there. A null or empty CheckoutPath disables OK.
            this.OKCommand = new RelayCommand<object>(
                                x => this.OKCommandExecute(),
                                x => !string.IsNullOrEmpty(this.CheckoutPath)
                            );
        }

        public string GetCheckoutPath()
        {
            return this.CheckoutPath;
        }

        public string GetPathWithinVault()
        {
            return this.GetSelectedPath();
        }

        protected override void Refresh()
        {
            base.Refresh();

            // Each refresh overwrites a path the user typed. With no vault selected or no native
            // repository, the path becomes null, which disables OK.
            this.CheckoutPath = this.SelectedDesignVault?.GetNativeRepository()?.GetDefaultWorkingCopy();
        }

    }
}
