/*
 * Tracks one comment dialog at a time over the designer and provides the comments panel.
 * ShowCommentDialog and ShowCreateThreadDialog close any tracked dialog first. Each then resolves
 * a new view from the Autofac scope, makes the main window its owner and places it at the given
 * coordinates. The tracked window lives in activeWindow and is closed when the active document
 * changes, the current project changes or either connection drops. A one-minute timer runs only
 * for a project with a non-empty GUID other than the free-documents project. Each tick is
 * forwarded to the panel and to an open thread-details dialog. CreateCommentPanel must run before
 * ShowCommentDialog, which uses the panel directly.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.ViewModels;
using Melnotro.Comments.UI.Views;
using Autofac;
using DXP;
using System;
using System.Windows;
using Melnotro.Controls.Wpf;
using System.Windows.Interop;
using System.Windows.Threading;
using Point = System.Windows.Point;

namespace Melnotro.Comments.UI.Utilities
{
    /// <summary>
    /// A service which provides managing to comments UI in Melnotro Designer
    /// Responsibility:
    ///  - Open/Close Dialog comments
    ///  - Move comment dialog on Melnotro Designer
    ///  - Manage comments panel
    ///  - Show settings 
    /// </summary>
    public class CommentUIService : ICommentUIService
    {
        private readonly ILifetimeScope scope;
        private readonly ICommentServiceInternal commentServiceInternal;
        private readonly ICommentAppService commentAppService;
        private readonly ICommentDocumentService documentService;
        private readonly IDxpHelper dxpHelper;

        /// <summary>
        /// Null until CreateCommentPanel runs; ShowCommentDialog calls SelectThread on it without
        /// checking, so the panel must exist first.
        /// </summary>
        private CommentsPanelView commentsPanel = null;
        /// <summary>
        /// The single tracked dialog: replaced by each show call and cleared by CloseActiveDialog
        /// or, for thread-details dialogs, by their Closed handler.
        /// </summary>
        private DialogView activeWindow = null;
        /// <summary>
        /// Created stopped; OnProjectChanged alone decides whether it runs.
        /// </summary>
        private DispatcherTimer refreshTimer;

        public CommentUIService(
            ILifetimeScope scope,
            ICommentServiceInternal commentServiceInternal,
            ICommentAppService commentAppService,
            ICommentDocumentService documentService, 
            IDxpHelper dxpHelper)
        {
            this.scope = scope;
            this.commentServiceInternal = commentServiceInternal;
            this.commentServiceInternal.CurrentProjectChanged += OnProjectChanged;
            this.commentAppService = commentAppService;
            this.documentService = documentService;
            this.dxpHelper = dxpHelper;

            // Both connection events share one handler, so a disconnect from either the portal or
            // the server closes the open dialog.
            this.commentAppService.PortalConnectionChanged += OnAccountConnectionChaged;
            this.commentAppService.ServerConnectionChanged += OnAccountConnectionChaged;
            documentService.DrawingItemPlaceProcessEvent += DrawingItemPlaceProcessHandler;
            documentService.DocumentActivated += DocumentService_DocumentActivated;

            // DispatcherTimer raises Tick on the dispatcher thread that created it, so the tick
            // handler can touch WPF views directly.
            refreshTimer = new DispatcherTimer();
            refreshTimer.Interval = TimeSpan.FromMinutes(1);
            refreshTimer.Tick += RefreshTimerElapsedHandle;
        }

        /// <summary>
        /// A method that works after 1 minute to server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void RefreshTimerElapsedHandle(object sender, EventArgs args)
        {
            // Either target may be absent, for example before the panel is created. Only a
            // thread-details dialog is refreshed, not a create-thread dialog.
            if (commentsPanel?.ViewModel != null)
            {
                commentsPanel.ViewModel.OnUpdateTimerElapsed();
            }

            if (activeWindow?.ViewModel is ThreadDetailsDialogViewModel)
            {
                (activeWindow.ViewModel as ThreadDetailsDialogViewModel).OnUpdateTimerElapsed();
            }
        }

        /// <summary>
        /// When active document is changed the service will close the active comment dialog 
        /// if exists.
        /// </summary>
        private void DocumentService_DocumentActivated(object sender, DocumentActivatedEventArgs e)
        {
            CloseActiveDialog();
        }

        private void DrawingItemPlaceProcessHandler(object sender, DrawingItemPlaceProcessEventArgs e)
        {
            if (this.activeWindow == null)
                return;

            // The dialog is hidden while an item is being placed on the drawing and shown again
            // once placement completes; any other status leaves it unchanged.
            if (e.Status == DrawingItemPlaceProcessStatus.Started)
            {
                this.activeWindow.Visibility = Visibility.Collapsed;
            }
            else if (e.Status == DrawingItemPlaceProcessStatus.Completed)
            {
                this.activeWindow.Visibility = Visibility.Visible;
            }
        }

        private void OnAccountConnectionChaged(object sender, ConnectionChangedArgs e)
        {
            if (!e.IsConnected)
                CloseActiveDialog();
        }
        private void OnProjectChanged(object sender, CurrentProjectChangedArgs e)
        {
            CloseActiveDialog();
            // The timer is stopped first so a project that does not qualify leaves it off. For
            // example, switching to the free-documents project stops refreshing, while switching
            // to a managed project restarts the full one-minute interval.
            if(refreshTimer.IsEnabled)
            {
                refreshTimer.Stop();
            }
            if (!string.IsNullOrEmpty(e.NewProject?.ManagedProjectGUID) &&
                !string.Equals(e.NewProject.ManagedProjectGUID, dxpHelper.GetFreeDocumentsProjectID()))
            {
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Close the comment dialog
        /// </summary>
        public void CloseActiveDialog()
        {
            if (activeWindow == null)
                return;

            // When the window is already closing nothing is done and activeWindow is left as it
            // is.
            if (!activeWindow.IsClosing)
            {
                activeWindow?.Close();
                activeWindow = null;
            }
        }

        /// <summary>
        /// Show the comment panel view
        /// </summary>
        /// <returns></returns>
        public ServerPanelForm CreateCommentPanel()
        {
            // Replaces any earlier panel reference; the timer and ShowCommentDialog use only the
            // latest one.
            commentsPanel = scope.Resolve<CommentsPanelView>();
            var panelForm = scope.Resolve<CommentsViewerPanelForm>();
            panelForm.Initialize(commentsPanel);
            return panelForm;
        }

        /// <summary>
        /// Open the dialog comments with a ThreadId
        /// </summary>
        /// <param name="commentThread"></param>
        /// <param name="x">X position of the dialog</param>
        /// <param name="y">Y position of the dialog</param>
        public void ShowCommentDialog(CommentThread commentThread, int x, int y)
        {
            // Asking again for the thread already shown returns early, so the open dialog keeps
            // its position and any text in progress.
            if(this.activeWindow is ThreadDetailsDialogView threadDetailsDialogView &&
                ((ThreadDetailsDialogViewModel)threadDetailsDialogView.ViewModel).SelectedThreadID == commentThread.Guid)
            {
                return;
            }

            CloseActiveDialog();

            // A thread whose EntityId differs from the current project's GUID is not shown, after
            // the old dialog was already closed; with no current project the check is skipped.
            if (commentServiceInternal.CurrentProject != null &&
                !object.Equals(commentServiceInternal.CurrentProject.ManagedProjectGUID, commentThread.EntityId))
            {
                return;
            }

            commentsPanel.SelectThread(commentThread.Guid);

            var dialog = scope.Resolve<ThreadDetailsDialogView>();
            SetMainWindowAsDialogOwner(dialog);
            dialog.Left = x;
            dialog.Top = y;
            ((ThreadDetailsDialogViewModel)dialog.ViewModel).LoadThread(commentThread);
            // activeWindow is cleared only if it still points to this dialog, so a Closed event
            // from a replaced dialog does not drop the newer one.
            dialog.Closed += (s, e) =>
            {
                if (activeWindow == dialog)
                    activeWindow = null;
            };
            activeWindow = dialog;
            dialog.Show();
        }

        /// <summary>
        /// Shows a notification settings dialog.
        /// </summary>
        public void ShowNotificationSettingsDialog()
        {
            // Modal and never stored in activeWindow, so CloseActiveDialog and the move calls do
            // not touch it.
            var window = scope.Resolve<NotificationSettingsDialogView>();
            window.ShowDialog();
        }

        /// <summary>
        /// Move the comment dialog with x,y 
        /// </summary>
        /// <param name="x">New X position</param>
        /// <param name="y">New Y position</param>
        public void MoveActiveDialog(int x, int y)
        {
            // Does nothing when no dialog is tracked.
            if (activeWindow != null)
            {
                activeWindow.Left = x;
                activeWindow.Top = y;
            }
        }

        /// <summary>
        /// Open the dialog comments to create a thread
        /// </summary>
        /// <param name="commentThread"></param>
        /// <param name="x">X position of the dialog</param>
        /// <param name="y">Y position of the dialog</param>
        public void ShowCreateThreadDialog(CommentThread commentThread, int x, int y)
        {
            CloseActiveDialog();

            // The thread is passed as the dialog constructor's first positional argument.
            var dialog = scope.Resolve<CreateThreadDialogView>(new PositionalParameter(0, commentThread));
            SetMainWindowAsDialogOwner(dialog);
            dialog.Left = x;
            dialog.Top = y;

            activeWindow = dialog;
            dialog.Show();
        }

        private void SetMainWindowAsDialogOwner(DialogView dialog)
        {
            var windowHandle = dxpHelper.GetMainWindowHandle();
            // With a zero handle the dialog gets no owner.
            if (windowHandle != IntPtr.Zero)
            {
                //Set the melnotro main window as owner of the dialog
                var interopHelper = new WindowInteropHelper(dialog);
                // EnsureHandle creates the native window before Show so the Win32 owner can be
                // assigned to it.
                interopHelper.EnsureHandle();
                interopHelper.Owner = windowHandle;
            }
        }
    }
}
