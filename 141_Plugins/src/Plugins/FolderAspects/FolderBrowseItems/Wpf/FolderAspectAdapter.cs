/*
 * Wraps a WPF user control and its view model so the host application can drive the view through
 * late-bound COM dispatch calls. The host names the aspect, hands over the parent folder details
 * frame, and then calls SetState with the vault, folder and context, all of which are forwarded to
 * the view model. Selection and item queries return whatever the view model reports. Incoming
 * vault notifications are sorted by action and turned into view-model deletes or reloads. The
 * adapter also registers itself as the view model's broadcaster, so outgoing notifications travel
 * back through the folder details frame; SetParentFolderDetailsFrame must run before any
 * broadcast.
 */
using System;
using System.ComponentModel;
using Melnotro.Controls.Wpf;
using Plugins.FolderAspects.FolderBrowseItems.Wpf.Views;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.Interfaces.IDataProviders;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf;
using VaultExplorer.Common.Wpf.Interfaces;
using VaultExplorer.Common.Wpf.ViewModels;
using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf {
    /// <summary>
    /// AutoDispatch exposes the public members through IDispatch for late binding, and each DispId
    /// attribute fixes the dispatch identifier the host calls by.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]   
    public class FolderAspectAdapter : WpfExternalForm, IExternalFolderAspectView, IFolderAspectView, IVEN_Broadcaster, IRefreshable {

        /// <summary>
        /// The view model does all of the real work; every interface member here delegates to it.
        /// </summary>
        private readonly FolderAspectViewModelBase viewModel;
        /// <summary>
        /// Kept so BroadcastNotification can reach the frame; it is null until
        /// SetParentFolderDetailsFrame is called.
        /// </summary>
        private IFolderDetailsFrame folderDetailsFrame;

        public FolderAspectAdapter(System.Windows.Controls.UserControl argFrm, FolderAspectViewModelBase viewModel, bool wpfOnly = false) : base(argFrm) {
            this.viewModel = viewModel;
            // Registering itself here lets notifications raised by the view model flow out through
            // BroadcastNotification below.
            this.viewModel.Broadcaster = this;
        }

        [System.Runtime.InteropServices.DispId(0x0E2A)]
        public string GetAspectName() {
            return viewModel.AspectName;
        }

        [System.Runtime.InteropServices.DispId(0x0E30)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool GetHitRevision(int argX, int argY, out IULB_ItemRevision argRevision) {
            // argX and argY are not read, so the result comes from the current selection rather
            // than from the hit position; it returns true only when a revision is selected.
            argRevision = viewModel.GetSelectedNativeRevision();
            return (argRevision != null);
        }

        [System.Runtime.InteropServices.DispId(0x0E28)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_GetState_Item() {
            return viewModel.GetSelectedNativeItem();
        }

        [System.Runtime.InteropServices.DispId(0x0E2E)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_GetState_Items() {
            return viewModel.GetNativeItems();
        }

        [System.Runtime.InteropServices.DispId(0x0E29)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_GetState_Revision() {
            return viewModel.GetSelectedNativeRevision();
        }

        [System.Runtime.InteropServices.DispId(0x0E2F)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_GetState_Revisions() {
            return viewModel.GetNativeRevisions();
        }

        [System.Runtime.InteropServices.DispId(0x0E31)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_View() {
            // Returns the adapter itself as the view object.
            return this;
        }

        [System.Runtime.InteropServices.DispId(0x0E2D)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async void ReceiveNotification(object argNotification) {
            // Either check is enough to accept the notification; anything else is ignored without
            // logging.
            if(Helpers.Supports(argNotification, typeof(IVEN_Revision_VaultAction)) || (argNotification is RevisionVaultAction)) {
                var notification = argNotification as IVEN_Revision_VaultAction;
                TVaultActionNotification action = IVEN_Revision_VaultActionHelper.GetAction(notification);
                switch(action) {
                    case TVaultActionNotification.vanItemRevisionDeleted:
                    case TVaultActionNotification.vanItemRevisionRestored: {
                            viewModel.ProcessDeleteRevision(notification);
                            break;
                        }
                    case TVaultActionNotification.vanDeleteFolder:
                    case TVaultActionNotification.vanItemDeleted: {
                            viewModel.ProcessDeleteItems(notification);
                            break;
                        }
                    case TVaultActionNotification.vanReloadView: {
                            // The reload receives the notification so the view model can act on
                            // its content, whereas vanRefresh below reloads with no argument.
                            await viewModel.Reload(argNotification);
                            break;
                        }
                    case TVaultActionNotification.vanRefresh: {
                            await viewModel.Reload();
                            break;
                        }
                    // A renamed folder gets no special handling: like every unlisted action, it
                    // reloads only if the view model classes the action as an item or revision
                    // change, and otherwise it is logged as skipped.
                    case TVaultActionNotification.vanFolderRenamed:
                    default: {
                            if(FolderAspectViewModelBase.IsVaultItemOrRevisionChanged(action)) await viewModel.Reload(argNotification);
                            else Logger.Debug(" -- Browse Items: ReceiveNotification(): {0} - skipped", IVEN_Revision_VaultActionHelper.GetAction(notification));
                            break;
                        }
                }
            }
        }


        [System.Runtime.InteropServices.DispId(0x0E2B)]
        public void SetAspectName(string argValue) {
            viewModel.AspectName = argValue;
        }

        [System.Runtime.InteropServices.DispId(0x0E2C)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetParentFolderDetailsFrame(object argFolderDetailsFrame) {
            // The 'as' cast stores null when the object does not implement IFolderDetailsFrame,
            // and the view model then receives that null too.
            this.folderDetailsFrame = argFolderDetailsFrame as IFolderDetailsFrame;
            this.viewModel.FolderDetailsFrame = this.folderDetailsFrame;
        }

        [System.Runtime.InteropServices.DispId(0x0E27)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async void SetState(object argVault, object argFolder, object argContext) {
            // Each argument is cast with 'as', so an argument of the wrong type reaches the view
            // model as null.
            await viewModel.SetState(argVault as IEDMS_Vault, argFolder as IULB_Folder, argContext as IEDM_AsyncContext);
        }

        #region IVEN_Broadcaster

        /// <summary>
        /// Sends the notification on to the manager through the stored frame, which must also
        /// implement INotificationTransmiter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0x0DA8)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void BroadcastNotification(object argNotification) {
            ((INotificationTransmiter)this.folderDetailsFrame).TransmitToManager(argNotification);
        }
        #endregion

        #region IRefreshable

        public void Refresh() {
            viewModel.Refresh();
        }

        #endregion
    }
}
