using System.Runtime.InteropServices;
using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Views;
using Plugins.FolderAspects.FolderBrowseItems.Wpf;
using VaultExplorer.Common.Interfaces.Services;

namespace VaultExplorer.Plugins {
    /// <summary>
    /// The flexible browse plug-in's entry: the host asks it for the folder aspect it registered
    /// the plug-in under, and gets the items grid as the explorer's folder aspect.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FolderAspectFactory : IFolderAspectFactory {
        public object CreateAspect(string name, IClient client) {
            var viewModel = new FolderFlexibleBrowseItemsViewModel();
            // Imports must be satisfied before the view is built, because the view and adapter
            // use the view model straight away.
            ComponentCompositionService.Instance.SatisfyImportsOnce(viewModel);

            var wrapperControl = new FolderAspectAdapter(new FlexibleBrowseItemsView(viewModel), viewModel, true);
            wrapperControl.SetAspectName(name);
            // The first client passed in is kept; later calls never replace it.
            if(DXP.GlobalVars.Client == null) {
                DXP.GlobalVars.Client = client;
            }
            return wrapperControl;
        }
    }
}
