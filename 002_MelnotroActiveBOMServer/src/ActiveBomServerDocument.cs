/*
 * Server-side document that owns one bill of materials for a project file and keeps it in step
 * with workspace events. The constructor resolves the project, builds the BOM, links its Modified
 * event to the document's modified state, adds the view, broadcasts a displayed notification and
 * registers on the notification bus; OnClosing reverses the registration and disposes the BOM.
 * Incoming notifications go to the document, portal or view handlers. Work is deferred with flags:
 * a compile marks a supplier refresh as required, and it starts on the next display, while update
 * requests made when the view is hidden or unfocused are replayed when it becomes visible.
 */
using System;
using System.IO;
using Melnotro.ActiveBOM.Server.Notifications;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Proxy;
using DXP;
using RT_ClientServerInterface;
using RT_Workspace;
using Application = System.Windows.Application;

namespace Melnotro.ActiveBOM.Server
{
    public sealed class ActiveBomServerDocument : ServerDocument, IBomManagerOwner, IProxyBomManagerOwner, INotifiable
    {
        #region Fields

        /// <summary>
        /// The lock makes the test-and-clear of bomRefreshRequired in StartRefreshingIfRequired
        /// atomic with respect to RequireRefreshBom.
        /// </summary>
        private readonly object bomRefreshRequiredLock = new object();
        private volatile bool bomRefreshRequired;

        /// <summary>
        /// Set on the first display notification, so the properties panel opens automatically only
        /// once per document.
        /// </summary>
        private bool activatedAtLeastOnce;
        /// <summary>
        /// Set when an update was requested while the view was hidden or unfocused;
        /// View_GettingVisible replays it, and starting a supplier refresh clears it.
        /// </summary>
        private bool bomUpdateRequired;

        #endregion

        #region Constructors

        public ActiveBomServerDocument(IServerModule serverModule, string kind, string fileName)
            : base(serverModule, kind, fileName)
        {
            // Falls back to the focused project when the file is not found in the workspace.
            Project = FindProjectContainingFile(fileName);
            Bom = new BillOfMaterials(Project, false);
            Bom.Modified += Bom_Modified;

            View = new ActiveBomServerDocumentView("ActiveBomEditor", this);
            View.GettingVisible += View_GettingVisible;
            View.MainDocumentView.KeyDown += MainDocumentView_KeyDown;

            AddView(View);

            // Notify all clients that the document is opened and displayed
            GlobalVars.Client.BroadcastNotification(new DocumentNotification((int)DocUpdateNotifyCode.Document_DISPLAYED, this, null));

            // Registration comes after View is created because notifications that are not handled
            // here are forwarded to View.
            NotificationBus.SingleInstance.Register(this);
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Project that contains this document.
        /// </summary>
        public IProject Project { get; }

        public BillOfMaterials Bom { get; }
        public ActiveBomServerDocumentView View { get; }

        #endregion

        /// <summary>
        /// F11 in the WPF view reopens the properties panel; the event is not marked handled.
        /// </summary>
        private void MainDocumentView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.F11)
                return;

            DisplayPropertiesPanel();
        }

        void INotifiable.ReceiveNotification(INotification notification)
        {
            // While SuspendNotification is true, every notification is dropped, including those
            // that would otherwise reach the view.
            if (SuspendNotification)
                return;

            if (notification is IDocumentNotification documentNotification)
            {
                HandleDocumentNotification(documentNotification);
                return;
            }

            if (notification is IMelnotroPortalNotification portalNotification)
            {
                HandlePortalNotification(portalNotification);
                return;
            }

            // Anything that is neither a document nor a portal notification falls through to the
            // view.
            View.ReceiveNotification(notification);
        }

        public bool SuspendNotification { get; set; }

        public override string SetFileName(string argFileName)
        {
            // Keeps the BOM manager's file name in step with the document's name.
            Bom.Manager.DocumentFileName = argFileName;
            return base.SetFileName(argFileName);
        }

        IBomManager IBomManagerOwner.GetBomManager()
        {
            // Both manager accessors first compile source documents if needed, so callers get a
            // manager built on current source data; the proxy variant wraps that manager in a new
            // proxy on each call.
            Bom.CompileSourceDocumentsIfNeeded();
            return Bom.Manager;
        }

        IProxyBomManager IProxyBomManagerOwner.GetBomManager()
        {
            Bom.CompileSourceDocumentsIfNeeded();
            return new Proxy.ProxyActiveBomManager(Bom.Manager);
        }

        protected override void OnClosing()
        {
            // Statistics are tracked before Dispose, while the BOM is still live.
            Bom.TrackDocumentStatistics();

            NotificationBus.SingleInstance.Unregister(this);

            Bom.Modified -= Bom_Modified;
            Bom.Dispose();
        }

        /// <summary>
        /// Loads the saved BOM when the file exists; a document with no file yet builds its
        /// contents through OnNeedUpdate instead. Returns true whenever no exception escapes.
        /// </summary>
        protected override bool FileLoad()
        {
            using (var longOperation = LongOperation.BeginEnd())
            {
                var fileName = GetFileName();
                if (File.Exists(fileName))
                {
                    Bom.LoadFromFile(fileName);
                }
                else
                {
                    Bom.OnNeedUpdate();
                }
            }

            return true;
        }

        protected override bool FileSave(string argKind)
        {
            using (var longOperation = LongOperation.BeginEnd())
            {
                Bom.Manager.SaveDocument();
            }

            return true;
        }

        #region Helper Methods

        private bool IsDocumentFocused => GlobalVars.Client.GetCurrentView()?.GetHandle() == View.GetHandle();

        private IProject FindProjectContainingFile(string fileName)
        {
            var workspace = GlobalVars.DXPWorkSpace;
            var project = workspace.DM_GetDocumentFromPath(fileName)?.DM_Project();
            return (IProject)(project ?? workspace.DM_FocusedProject());
        }

        private static IClient Client => GlobalVars.Client;

        private bool IsActiveBomDocumentNotification(IDocumentNotification notification)
        {
            // Matches by reference, so only notifications whose server document is this instance
            // count.
            return notification.GetServerDocument() as ActiveBomServerDocument == this;
        }

        private void HandleDocumentNotification(IDocumentNotification notification)
        {
            var notificationCode = notification.GetCode();

            // While the client is quitting, only Document_COMPILE notifications are still handled.
            if (Client.IsQuitting() && notificationCode != (int)DocUpdateNotifyCode.Document_COMPILE)
                return;

            switch (notificationCode)
            {
                // A compile only marks a refresh as required; the refresh itself waits for the
                // next display notification of this document.
                case (int)NotificationCode.Document_COMPILED:
                    if (IsActiveBomDocumentNotification(notification))
                        RequireRefreshBom();
                    break;
                case (int)NotificationCode.DOCUMENT_DISPLAYED:
                    if (!IsActiveBomDocumentNotification(notification))
                        return;
                    StartRefreshingIfRequired();
                    // The properties panel is opened automatically only on the first display.
                    if (!activatedAtLeastOnce)
                    {
                        DisplayPropertiesPanel();
                        activatedAtLeastOnce = true;
                    }
                    Bom.CompileSourceDocumentsIfNeeded();
                    break;
                case (int)DocUpdateNotifyCode.Document_COMPILE:
                    // A compile of a document that is not modified needs no BOM update.
                    if (!notification.GetServerDocument().GetModified())
                        return;
                    OnNeedUpdateBom();
                    break;
                case (int)NotificationCode.BOARD_LIBRARY_UPDATED:
                case (int)NotificationCode.DEVICE_LIBRARY_UPDATED:
                case (int)NotificationCode.DEVICE_LIBRARY_INCLUDED:
                case (int)NotificationCode.DEVICE_LIBRARY_EXCLUDED:
                case (int)NotificationCode.TIMEOUT:
                    // Library changes and timeouts request an update, which is deferred if the
                    // view is hidden or unfocused.
                    OnNeedUpdateBom();
                    break;
                case (int)DocUpdateNotifyCode.Document_SAVE_AS_LAYOUT:
                    // Saving a layout under a new name and closing a document both tell the source
                    // PCB that it could have changed.
                    Bom.SourcePcb.NotifyCouldChange();
                    break;
                case (int)NotificationCode.DocumentCloseStage1:
                    Bom.SourcePcb.NotifyCouldChange();
                    break;
            }
        }

        private void HandlePortalNotification(IMelnotroPortalNotification notification)
        {
            switch (notification.GetCode())
            {
                case (int)NotificationCode.MELNOTRO_PORTAL_DATA_PACK_INSTALLED:
                    // An installed data pack starts a refresh only when one was already marked
                    // required.
                    StartRefreshingIfRequired();
                    break;
            }
        }

        private void Bom_Modified(object sender, EventArgs e)
        {
            NotifyModified();
        }

        private void StartRefreshingIfRequired()
        {
            var shouldRefresh = false;
            // The flag is tested and cleared inside the lock, so two callers cannot both start a
            // refresh, and the refresh is launched outside the lock. Until the client is
            // initialized the flag stays set for a later attempt. Clearing bomUpdateRequired drops
            // any deferred update along with it.
            lock (bomRefreshRequiredLock)
            {
                if (bomRefreshRequired && Client.IsInitialized())
                {
                    shouldRefresh = true;
                    bomRefreshRequired = false;
                    bomUpdateRequired = false;
                }
            }

            if (shouldRefresh)
            {
                // The asynchronous supplier refresh is queued on the WPF dispatcher; exceptions go
                // to BillOfMaterials.OnRefreshException, and cancellation is ignored.
                Application.Current.Dispatcher.BeginInvoke((Action)(
                    () => Bom.RefreshSuppliersAsync()
                        .OnException(BillOfMaterials.OnRefreshException)
                        .ForgetOkIfCanceled()), new object[] { });
            }
        }

        private void RequireRefreshBom()
        {
            lock (bomRefreshRequiredLock)
            {
                bomRefreshRequired = true;
            }
        }

        public void OnNeedUpdateBom(bool onlyIfRequired = false)
        {
            // With onlyIfRequired, the call acts only if an earlier update was deferred. Example:
            // a TIMEOUT arrives while another document is focused, so the flag is set; when this
            // view becomes visible, View_GettingVisible calls here with true, and the update runs
            // if the view is also focused.
            if(onlyIfRequired && !bomUpdateRequired) 
                return;

            if (View.IsVisible && IsDocumentFocused)
            {
                Bom.OnNeedUpdate();
                bomUpdateRequired = false;
            }
            else
            {
                bomUpdateRequired = true;
            }
        }

        private void View_GettingVisible(object sender, EventArgs eventArgs)
        {
            OnNeedUpdateBom(true);
        }

        private void DisplayPropertiesPanel()
        {
            // Asks the client to show the interactive properties panel without taking focus;
            // nothing is sent if the client is not an IProcessLauncher.
            var processMessage = new System.Text.StringBuilder("InteractiveProperties:DisplayInteractivePropertiesPanel");
            var messageParameter = new System.Text.StringBuilder("Action=Show|SetFocus=False");

            (Client as IProcessLauncher)?.SendMessage(processMessage, messageParameter, 10000, View);
        }

        #endregion
    }
}
