using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Autofac;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.Models;
using Melnotro.Comments.UI.Services.DialogServices;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Comments.UI.Utilities.Logs;
using Melnotro.Comments.UI.Utilities.Telemetry;
using Melnotro.Comments.UI.Utilities.Tracking;
using Melnotro.Comments.UI.Views;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;

using CommentServiceInternal = Melnotro.Comments.Contracts.ICommentServiceInternal;
using Utils = Melnotro.Comments.UI.Utilities.Utils;

namespace Melnotro.Comments.UI.ViewModels
{
    /// <summary>
    /// Provides for business logic for Thread Details dialog
    /// </summary>
    public class ThreadDetailsDialogViewModel : DialogViewModel
    {
        /// <summary>
        /// Compared case-insensitively against each comment's CreatedByGuid to decide whether edit
        /// and delete are offered.
        /// </summary>
        private readonly string[] currentUserIDs;
        private readonly IComponentContext container;
        private readonly IDxpHelper dxpHelper;
        private bool showCommentsGroupped;

        private IProjectCommentServiceInternal projectCommentProvider;
        private CommentThreadViewModel selectedThread;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadDetailsDialogViewModel"/> class.
        /// </summary>
        public ThreadDetailsDialogViewModel(
            IClosable dialogView,
            IComponentContext container,
            IDxpHelper dxpHelper,
            CommentServiceInternal commentServiceInternal,
            ICommentDocumentService commentDocumentService,
            IUserManagerService userManagerService)
            : base(dialogView, commentServiceInternal, commentDocumentService, userManagerService)
        {
            this.container = container;
            this.dxpHelper = dxpHelper;
            // The mention manager is built for the current project's provider, not for the
            // thread's entity; LoadThread may resolve a different provider later.
            var provider = CommentServiceInternal.GetProvider(CommentServiceInternal.CurrentProject);
            MemberMentionManager = container.Resolve<MemberMentionManagerViewModel>(new PositionalParameter(0, provider));
            // The reply command's enabled state depends on RawText, so it has to be re-queried
            // whenever the text changes.
            MemberMentionManager.RawTextChanged += MemberMentionManager_RawTextChanged;
            // Closing unsubscribes from thread changes and releases any temporary thread. Reset
            // assumes a provider was set, so the dialog is expected to have loaded a thread before
            // it closes.
            dialogView.Closing += ViewClosingHandler;
            NextThreadCommand = new SimpleCommand(ShowNextThread);
            PrevThreadCommand = new SimpleCommand(ShowPrevThread);
            AddReplyCommentCommand = new AsyncCommand(AddReplyComment, CanReply);
            CancelReplyCommentCommand = new SimpleCommand(CancelReplyComment);
            UpdateCommentCommand = new AsyncCommand(UpdateComment);
            CancelEditCommentCommand = new SimpleCommand(CancelEditComment);
            EditCommentCommand = new RelayCommand<CommentViewModel>(EditComment, EditCommentCanExecute);
            DeleteCommentCommand = new AsyncCommand<CommentViewModel>(DeleteComment, DeleteCommentCanExecute, true);
            SetThreadStatusCommand = new AsyncCommand(SetThreadStatus);
            LoadScreenshotCommand = new SimpleCommand(DoLoadScreenshot);
            DrawCommand = new SimpleCommand(OnDraw);
            ExpandCommentsCommand = new SimpleCommand(() => ShowCommentsGroupped = false);
            // Read once at construction. If the logged-in user changes while the dialog is open,
            // the edit and delete permissions are not updated.
            currentUserIDs = dxpHelper.GetLoggedinUserIDs();
        }

        /// <summary>
        /// A method that works after 1 minute to server
        /// </summary>
        public void OnUpdateTimerElapsed()
        {
            SelectedThread?.OnUpdateTimerElapsed();
        }

        private void ViewClosingHandler(object sender, CancelEventArgs e)
        {
            Reset();
            // SelectedThreadID can still be read here because Reset does not clear SelectedThread.
            CommentDocumentService.ReleaseTemporaryThreadIfNeeded(SelectedThreadID);
        }

        private void MemberMentionManager_RawTextChanged(object sender, EventArgs e)
        {
            ((AsyncCommand)AddReplyCommentCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A reply is allowed for any non-empty raw text, including whitespace only.
        /// </summary>
        private bool CanReply()
        {
            return !string.IsNullOrEmpty(MemberMentionManager.RawText);
        }

        /// <summary>
        /// Gets the ID of comment thread
        /// </summary>
        public override string SelectedThreadID => SelectedThread?.ThreadID;

        /// <summary>
        /// Gets or sets the value indicated if the comments should be groupped or weren't
        /// </summary>
        public bool ShowCommentsGroupped
        {
            get => showCommentsGroupped;
            set => Set(ref showCommentsGroupped, value);
        }

        /// <summary>
        /// Gets the view model that handles mentioning users
        /// </summary>
        public MemberMentionManagerViewModel MemberMentionManager { get; }

        private void CancelReplyComment()
        {
            MemberMentionManager.Reset();
        }

        private async Task AddReplyComment()
        {
            var mentionsDtos = MemberMentionManager.GetAddedMentions();

            // Only user mentions go through the invite check; other trustee types are sent as they
            // are.
            var addedUsers = mentionsDtos.Where(m => m.MentionType == Melnotro.Sdk.DxpAppServer.Common.AclTrusteeType.User);
            if (addedUsers.Any())
            {
                var canContinue = await MemberMentionManager.CheckInviteUsersAsync(addedUsers, DialogView as System.Windows.Window);
                // When the invite prompt is declined, nothing is posted and the typed text is kept
                // for another try.
                if (!canContinue)
                    return;
            }

            await projectCommentProvider.CreateCommentAsync(SelectedThread.ThreadID, MemberMentionManager.RawText, mentionsDtos);
            // Cleared only after the create call returns. If it throws, the text stays in the
            // editor.
            MemberMentionManager.Reset();
            UpdateCommentsView();
        }

        private void EditComment(CommentViewModel comment)
        {
            SelectedThread.EditingComment = comment;
        }

        private bool EditCommentCanExecute(CommentViewModel comment)
        {
            if (comment == null)
                return false;

            // Editing is possible only while the thread is unresolved and only for comments
            // created by one of the logged-in user IDs. A null creator never matches.
            return !SelectedThread.IsResolved 
                && currentUserIDs.Contains(comment.GetData()?.CreatedByGuid, StringComparer.OrdinalIgnoreCase);
        }

        private void OnDraw()
        {
            CommentDocumentService.DoAddFreehand(selectedThread.GetData());
        }

        private async Task UpdateComment()
        {
            var editedComment = SelectedThread.EditingComment;

            // An empty edit is ignored rather than treated as a delete, and the editor stays open.
            if (string.IsNullOrEmpty(editedComment.EditedCommentText))
                return;

            // The comment itself is saved only when its text changed. The assignee check below
            // still runs for an edit that changes only the assignment.
            if (!string.Equals(editedComment.CommentText, editedComment.EditedCommentText))
            {
                var mentions = editedComment.GetMentionsChanges();
                // Unlike a new reply, only mentions added by this edit trigger the invite check.
                // Removed mentions are passed along without a prompt.
                var addedUsers = mentions.Where(m => m.MentionType == Melnotro.Sdk.DxpAppServer.Common.AclTrusteeType.User && m.OperationType == "add");
                if (addedUsers.Any())
                {
                    var canContinue = await editedComment.MemberMentionManager.CheckInviteUsersAsync(addedUsers, DialogView as System.Windows.Window);
                    if (!canContinue)
                        return;
                }

                editedComment.SetEditedDataToModel();
                await projectCommentProvider.UpdateCommentAsync(editedComment.GetData(), mentions);
            }

            // Assignment lives on the thread, not on the comment, so it is written with a separate
            // thread update. Being unassigned is stored as an empty string.
            if (editedComment.MemberMentionManager.IsAssigned != SelectedThread.IsAssigned 
                || !string.Equals(SelectedThread.GetData().AssignedTo, editedComment.MemberMentionManager.Assignee?.GetID())) {
                var updatedThread = SelectedThread.GetData();
                updatedThread.AssignedTo = editedComment.MemberMentionManager.IsAssigned
                    ? editedComment.MemberMentionManager.Assignee?.GetID()
                    : string.Empty;

                await projectCommentProvider.UpdateCommentThreadAsync(updatedThread);
            }

            // If the invite prompt above was declined, execution returns before this point and the
            // editor stays open.
            SelectedThread.EditingComment = null;
            MemberMentionManager.Reset();
        }

        private void CancelEditComment()
        {
            SelectedThread.EditingComment = null;
        }

        private async Task DeleteComment(CommentViewModel comment)
        {
            var hasThreadDeleting = "Are you sure you want to delete this comment?";
            // A comment is treated as the first one by matching its CreatedAt time, not its
            // identity. A reply with the same timestamp would be taken for the first comment.
            var isFirstComment = SelectedThread.Comments.FirstOrDefault().GetData().CreatedAt == comment.GetData().CreatedAt;
            if (isFirstComment)
                hasThreadDeleting = $"{hasThreadDeleting}{Environment.NewLine}This will delete all of its replies as well.";

            var message = new InformationDialogViewModel(Utils.MessageBoxIconToPathConverter.Convert(MessageBoxImage.Exclamation, null, null, null), hasThreadDeleting);
            // No is both the default and the cancel button, so closing the box never deletes
            // anything.
            var isDeleteComment = DialogService.ShowDialog(
                    "Delete Comment",
                    DialogButtons.No,
                    message, 
                    null, 
                    DialogButtons.No, 
                    DialogButtons.Yes, 
                    new System.Windows.Interop.WindowInteropHelper(DialogView as System.Windows.Window).Handle
                );

            if (isDeleteComment == DialogResult.Yes)
            {
                // Deleting the first comment, or the only comment, removes the whole thread. The
                // dialog is then closed by the Delete notification, not from here.
                if (SelectedThread.Comments.Count == 1 | isFirstComment)
                {
                    await projectCommentProvider.DeleteCommentThreadAsync(SelectedThread.GetData());
                }
                else
                {
                    await projectCommentProvider.DeleteCommentAsync(comment.GetData());
                    // Only a single-reply delete refreshes the grouping, because the dialog
                    // remains open in that case.
                    UpdateCommentsView();
                }
            }
        }

        private bool DeleteCommentCanExecute(CommentViewModel comment)
        {
            if (comment == null)
                return false;

            return !SelectedThread.IsResolved
                && currentUserIDs.Contains(comment.GetData()?.CreatedByGuid, StringComparer.OrdinalIgnoreCase);
        }

        private async Task SetThreadStatus()
        {
            // Leaves edit mode first, since a resolved thread allows no editing.
            SelectedThread.EditingComment = null;

            var commentModel = SelectedThread.GetData();
            // Toggles the status: Active becomes Resolved, and any other status becomes Active.
            commentModel.Status = commentModel.Status == CommentThreadStatus.Active ? CommentThreadStatus.Resolved : CommentThreadStatus.Active;
            await projectCommentProvider.UpdateCommentThreadStatusAsync(commentModel);
        }

        private void DoLoadScreenshot()
        {
            if (SelectedThread != null)
                SelectedThread.DoLoadScreenshot();
        }

        private void ShowPrevThread()
        {
            ShowThread(LookupDirection.Backward);
        }

        private void ShowNextThread()
        {
            ShowThread(LookupDirection.Forward);
        }

        /// <summary>
        /// async void, so exceptions from the provider go unobserved by the command. The
        /// subscription is moved to the current project's provider before the list is fetched.
        /// </summary>
        private async void ShowThread(LookupDirection direction)
        {
            if (projectCommentProvider != null)
                projectCommentProvider.ThreadChanged -= ProjectCommentProvider_ThreadChanged;

            projectCommentProvider = CommentServiceInternal.GetProvider(CommentServiceInternal.CurrentProject);
            if (projectCommentProvider == null)
                return;

            projectCommentProvider.ThreadChanged += ProjectCommentProvider_ThreadChanged;
            var commentThreads = await projectCommentProvider.GetCommentThreads(false);
            // Only threads on the selected thread's document are stepped through.
            var docID = SelectedThread.DocumentID;
            var documentCommentThreads = commentThreads
                .Where(t => t.DocumentUniqueId.SameText(docID)).ToList();

            if (IsComments20Supported)
            {
                // With comments 2.0, threads go in ascending Number order, which must parse as an
                // integer. Otherwise they go newest first.
                documentCommentThreads = documentCommentThreads.OrderBy(t => Convert.ToInt32(t.Number)).ToList();
            }
            else
            {
                documentCommentThreads = documentCommentThreads.OrderByDescending(t => t.CreatedAt).ToList();
            }

            // 2 commenting threads reference to one document
            if (documentCommentThreads.Any(t => !t.Guid.SameText(SelectedThreadID)))
            {
                // If the current thread is not in the list, index is -1. Forward then lands on
                // item 0 and backward wraps to the last item.
                var index = documentCommentThreads.FindIndex(t => t.Guid.SameText(SelectedThreadID));
                CommentThread newThread = null;
                switch (direction)
                {
                    case LookupDirection.Forward:
                        //36744: If we are on the last item in the list we need to go back to the start of the list.
                        //We don't need to check to see if the index is invalid, because if the search didn't turn up 
                        //anything then it's -1 and index will jump to 0 anyway
                        ++index;
                        // Wraps around. For example, with 3 threads, moving forward from index 2
                        // goes to index 0, and moving backward from index 0 goes to index 2.
                        newThread = index < documentCommentThreads.Count ? 
                            documentCommentThreads[index] : 
                            documentCommentThreads.First();
                        break;

                    case LookupDirection.Backward:
                        //Note: if we bug out of this whole thing, something is wrong because how could we be traversing backwards 
                        //to comment on the current document without having found one to change to
                        --index;
                        newThread = index < 0 ? 
                            documentCommentThreads.Last() : 
                            documentCommentThreads[index]; 
                        break;
                }

                if (newThread != null)
                    CommentDocumentService.SetActiveCommentThread(CommentServiceInternal.CurrentProject.ManagedProjectGUID, newThread, true);
            }
        }

        /// <summary>
        /// This function is used to update the dialog
        /// prevent document has no comments while dialog is opened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectCommentProvider_ThreadChanged(object sender, NotifyThreadChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyThreadChangedAction.None:
                    break;
                case NotifyThreadChangedAction.Add:
                    break;
                case NotifyThreadChangedAction.Delete:
                    // Closes the dialog when the thread it shows has been deleted, so it never
                    // displays a missing thread.
                    var oldThread = e.OldThreads?.FirstOrDefault(t => t.Guid.Equals(selectedThread.ThreadID, StringComparison.OrdinalIgnoreCase));
                    if (oldThread != null)
                        CloseDialog();

                    break;
                case NotifyThreadChangedAction.Update:
                    // Unlike the delete case, this comparison is case-sensitive, and NewThreads is
                    // not null-checked.
                    var thread = e.NewThreads.FirstOrDefault(t => t.Guid.Equals(selectedThread.ThreadID));
                    if (thread != null)
                    {
                        SelectedThread.Update(thread);
                        UpdateCommentsView();
                    }

                    break;
                case NotifyThreadChangedAction.Undelete:
                    break;
            }
        }

        #region Commands

        /// <summary>
        /// Gets a command to reading next thread
        /// </summary>
        public ICommand NextThreadCommand { get; }

        /// <summary>
        /// Gets a command to reading previous thread
        /// </summary>
        public ICommand PrevThreadCommand { get; }

        /// <summary>
        /// Gets a command to add a reply comment</summary>
        public ICommand AddReplyCommentCommand { get; }

        /// <summary>
        /// Gets a command to cancel a reply comment</summary>
        public ICommand CancelReplyCommentCommand { get; }

        /// <summary>
        /// Gets a command to edit a comment</summary>
        public ICommand EditCommentCommand { get; }

        /// <summary>
        /// Gets a command to update the edited comment</summary>
        public ICommand UpdateCommentCommand { get; }

        /// <summary>
        /// Gets a command to cancel editing a comment</summary>
        public ICommand CancelEditCommentCommand { get; }

        /// <summary>
        /// Gets a command to delete a comment</summary>
        public ICommand DeleteCommentCommand { get; }

        /// <summary>
        /// Gets a command to resolve or reopen the thread</summary>
        public ICommand SetThreadStatusCommand { get; }
        /// <summary>
        /// Gets a command to load the screenshot of the thread</summary>
        public ICommand LoadScreenshotCommand { get; }

        /// <summary>
        /// Gets a command to draw a freehand shape</summary>
        public ICommand DrawCommand { get; }

        /// <summary>
        /// Gets a command to expand grouped comments</summary>
        public ICommand ExpandCommentsCommand { get; }

        /// <summary>
        /// Gets or sets the comment thread that is in focus for this view.
        /// </summary>
        public CommentThreadViewModel SelectedThread
        {
            get => selectedThread;
            set => Set(ref selectedThread, value);
        }

        #endregion

        /// <summary>
        /// Reset all state of forms
        /// </summary>
        private void Reset()
        {
            // Skipped if no provider was ever resolved, for example when LoadThread returned early.
            if (projectCommentProvider != null)
                projectCommentProvider.ThreadChanged -= ProjectCommentProvider_ThreadChanged;
            MemberMentionManager.Reset();
            // Set explicitly after Reset so the mention text is empty when the dialog is reused.
            MemberMentionManager.RawText = string.Empty;
        }

        /// <summary>
        /// Load a comment thread and UI related to thread.
        /// </summary>
        /// <param name="thread"></param>
        public void LoadThread(CommentThread thread)
        {
            if (projectCommentProvider != null)
                projectCommentProvider.ThreadChanged -= ProjectCommentProvider_ThreadChanged;

            // The provider is looked up by the thread's own entity, not by the current project. If
            // none exists, the dialog stays empty.
            projectCommentProvider = CommentServiceInternal.GetProvider(thread.EntityId); 
            if (projectCommentProvider == null)
                return;

            projectCommentProvider.ThreadChanged += ProjectCommentProvider_ThreadChanged;
            // The positions must match the order of CommentThreadViewModel's constructor: thread,
            // an unused null, provider.
            SelectedThread = container.Resolve<CommentThreadViewModel>(
                new PositionalParameter(0, thread),
                new PositionalParameter(1, null),
                new PositionalParameter(2,  projectCommentProvider));

            UpdateCommentsView();
        }

        /// <summary>
        /// Load the comment thread state
        /// </summary>
        private void UpdateCommentsView()
        {
            // Replies start out collapsed whenever there are grouped replies. The expand command
            // turns this off until the next refresh.
            ShowCommentsGroupped = SelectedThread?.GrouppedRepliesCount > 0;
        }

        /// <summary>
        /// Gets a flag indicates its supporting for new comments feature 2.0.
        /// </summary>
        public bool IsComments20Supported => projectCommentProvider?.IsComments20FeatureSupported ?? false;
    }
}
