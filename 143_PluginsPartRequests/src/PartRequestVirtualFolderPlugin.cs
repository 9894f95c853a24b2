/*
 * Exported through MEF as an IPluginVirtualFolder, it defines the part-request virtual folder. It
 * supplies names and images from the Wpf resources, a display priority, and a PartRequestView
 * paired with a PartRequestViewModel. Header content and buttons are drawn from RequestManager.
 * CreateHeaderView casts RequestManager to PartRequestViewModel, so RequestManager must hold that
 * type whenever the header is created.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Runtime.InteropServices;
using Plugins.PartRequests.Wpf;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.VirtualFolders;
using VaultExplorer.Common.Wpf.ViewModels;
using Melnotro.Controls.Wpf;
using System.Windows.Controls;

namespace Plugins.PartRequests
{
    [Export(typeof(IPluginVirtualFolder))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class PartRequestVirtualFolderPlugin : AbstractVirtualFolderPlugin, IFolderDetailsHeaderViewOwner
    {
        public override sealed string DisplayNameDetailedView => Wpf.Properties.Resources.DetailViewText_PartRequests;

        public override sealed int DisplayPriority => 20;

        protected sealed override Bitmap GetImageTreeNode()
        {
            return Wpf.Properties.Resources.PartRequests;
        }

        protected sealed override Bitmap GetImageDetailedView()
        {
            return Wpf.Properties.Resources.VaultHeaderImage;
        }

        protected override UserControl CreateView()
        {
            return new PartRequestView();
        }

        protected override AbstractVirtualFolderViewModel CreateViewModel()
        {
            // The view model is named by the string form of the PartRequests virtual folder value.
            return new PartRequestViewModel(VirtualFolders.PartRequests.ToString());
        }

        protected override IView CreateHeaderView()
        {
            return ((PartRequestViewModel)this.RequestManager).HeaderModel;
        }

        protected override ReadOnlyCollection<IButtonDescriptor> CreateHeaderButtons()
        {
            return new ReadOnlyCollection<IButtonDescriptor>(this.RequestManager.HeaderButtons);
        }

        protected override string TreeNodeDisplayName => Wpf.Properties.Resources.TreeNodeText_PartRequests;

        #region IFolderDetailsHeaderViewOwner Members

        /// <summary>
        /// Explicit interface member; it yields null when the base HeaderView is not an
        /// IFolderDetailsHeaderView.
        /// </summary>
        IFolderDetailsHeaderView IFolderDetailsHeaderViewOwner.HeaderView => this.HeaderView as IFolderDetailsHeaderView;

        #endregion
    }
}
