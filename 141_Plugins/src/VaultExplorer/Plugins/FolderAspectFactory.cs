/*
 * Builds the Browse Items aspect when the host asks for it by its identifier. It creates the view
 * model, has the composition service fill its imports, wraps the view and view model in a
 * FolderAspectAdapter, and names the aspect after the identifier. Any other name returns null.
 */
using System.Runtime.InteropServices;
using Plugins.FolderAspects.FolderBrowseItems.Wpf;
using Plugins.FolderAspects.FolderBrowseItems.Wpf.Views;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;

namespace VaultExplorer.Plugins {
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FolderAspectFactory : IFolderAspectFactory {
        private const string CAspectNameBrowseVaultItems = "A8CF94B0-AA50-4CD1-8154-B39D6CB410F0";

        /// <summary>
        /// Creates a new instance of the Browse Items Available Views Aspect
        /// </summary>
        public object CreateAspect(string name, IClient client) {
            if(name == CAspectNameBrowseVaultItems) {
                
                //*********************** Create WPF MVVM components section
                var viewModel = new FolderBrowseItemsViewModel();
                // Imports are satisfied before the view is built, so the view model's dependencies
                // exist once the view binds to it.
                ComponentCompositionService.Instance.SatisfyImportsOnce(viewModel);
                //*********************** End of the Create WPF MVVM components section
                
                var wrapperControl = new FolderAspectAdapter(new FolderBrowseItemsView(viewModel), viewModel, true);
                // The aspect name becomes the identifier string itself.
                wrapperControl.SetAspectName(name);
                CheckClient(client);
                return wrapperControl;
            }
            return null;
        }
        /// <summary>
        /// Stores the client globally only while none is set, so later calls keep the first client.
        /// </summary>
        private void CheckClient(IClient client) {
            if(DXP.GlobalVars.Client == null) {
                DXP.GlobalVars.Client = client;
            }
        }
    }
}
