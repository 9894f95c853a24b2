/*
 * Wraps one comment thread for the WPF comments view. It holds the thread's data object, builds a
 * CommentViewModel for each comment sorted by creation time, and exposes derived display values
 * such as reply counts, relative times and resolved state. Author, last modifier, assignee and
 * design screenshot are loaded through LazyProperty loaders, and the screenshot loader refuses to
 * run until DoLoadScreenshot has been called. Update takes a newer thread object, copies its
 * status, assignee and modifier into the held data, forces the matching loaders to reload, and
 * rebuilds the comment list while keeping the comment being edited and its unsaved text.
 * OnUpdateTimerElapsed re-raises the relative-time properties here and in every comment so
 * bindings re-read them.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Autofac;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Melnotro.Comments.UI.Models
{
    public class CommentThreadViewModel : CommentObjectBaseViewModel
    {
        public static readonly string DocumentOrderPropertyName = nameof(DocumentOrder);
        public static readonly string DocumentNamePropertyName = nameof(DocumentName);
        public static readonly string LastChangesPropertyName = nameof(LastChanges);
        public static readonly string ThreadNumberPropertyName = nameof(ThreadNumber);

        /// <summary>
        /// The thread model being wrapped; the IsResolved setter and Update write into it directly,
        /// and GetData hands out the same object.
        /// </summary>
        private readonly CommentThread data;
        private readonly IDxpHelper dxpHelper;
        /// <summary>
        /// Stays false until DoLoadScreenshot runs; while false, LoadDesignScreenshot throws
        /// OperationCanceledException instead of loading anything.
        /// </summary>
        private bool isLoadinScreenshotAllowed = false;
        private bool isSelected;
        private string documentName;
        /// <summary>
        /// The comment currently in edit mode, or null; only one comment is edited at a time
        /// because the setter turns off edit mode on the previous one.
        /// </summary>
        private CommentViewModel editingComment;

        public CommentThreadViewModel(CommentThread data, Tuple<string, int> documentInfo, IProjectCommentServiceInternal projectCommentServiceInternal,
                                      IComponentContext container, IDxpHelper dxpHelper, IUserManagerService userManagerService)
            : base(container, userManagerService, projectCommentServiceInternal)
        {
            this.data = data;
            this.dxpHelper = dxpHelper;
            // Each loader is given the fetch method below, which receives a cancellation token.
            this.DesignScreenshotLoader = new LazyProperty<ImageSource>(LoadDesignScreenshot);
            this.AssigneeInfoLoader = new LazyProperty<UserProfileViewModel>(LoadAssigneeUserInfo);

            this.Comments = new ObservableCollectionEx<CommentViewModel>();
            // With no documentInfo, DocumentName stays null and DocumentOrder stays 0; a null name
            // in Item1 is replaced by a fixed fallback text.
            if (documentInfo != null)
            {
                this.DocumentName = documentInfo.Item1 ?? "Unknown Document";
                this.DocumentOrder = documentInfo.Item2;
            }
            // Runs last because UpdateComments fills the Comments collection created above and
            // resolves view models from Container.
            this.UpdateComments(data.Comments);
        }

        private CommentViewModel CreateCommentViewModel(Comment c)
        {
            // Autofac fills the comment and the service by position; the remaining
            // CommentViewModel constructor arguments come from the container.
            return Container.Resolve<CommentViewModel>(new PositionalParameter(0, c), new PositionalParameter(1, this.ProjectCommentService));
        }

        public ObservableCollectionEx<CommentViewModel> Comments { get; }
        public string DocumentID => data?.DocumentUniqueId;

        public string DocumentName
        {
            get => documentName;
            set => Set(ref documentName, value);
        }

        public int DocumentOrder { get; }

        public string ThreadID => data.Guid;

        public string ThreadNumber => data.Number;

        public bool IsAssigned => !string.IsNullOrEmpty(data.AssignedTo);

        public string Created => Utils.CalculateDateTimeNowDeltaText(data.CreatedAt);

        public string Modified => Utils.CalculateDateTimeNowDeltaText(data.ModifiedAt);

        /// <summary>
        /// The later of the two timestamps: for created 10:00 and modified 09:00 it gives 10:00, so
        /// a modified time before creation is ignored.
        /// </summary>
        public DateTime LastChanges => data.CreatedAt < data.ModifiedAt ? data.ModifiedAt : data.CreatedAt;

        public CommentViewModel FirstComment => this.Comments.FirstOrDefault();
        public CommentViewModel LastComment => this.Comments.LastOrDefault();

        /// <summary>
        /// False when the thread is not a CommentThreadGraphical, because the lifted comparison of
        /// a null count with 0 is false.
        /// </summary>
        public bool HasDrawing => (data as CommentThreadGraphical)?.DrawingItems.Count > 0;

        /// <summary>
        /// The earliest comment is the thread's opening one, so only the rest count as replies: 3
        /// comments give 2. The Max keeps an empty list at 0.
        /// </summary>
        public int RepliesCount => Math.Max(this.Comments.Count - 1, 0);

        /// <summary>
        /// One less than RepliesCount: 3 replies give 2, and with no replies the value is -1.
        /// </summary>
        public int GrouppedRepliesCount => this.RepliesCount - 1;

        public bool HasReplies => this.RepliesCount > 0;

        public string LastReplyAt
        {
            get
            {
                if (this.HasReplies)
                {
                    // Takes the newest CreatedAt over all comments, the opening one included; when
                    // replies exist this is the latest reply's time.
                    return Utils.CalculateDateTimeNowDeltaText(this.Comments.Select(c => c.GetData().CreatedAt).Max());
                }
                return string.Empty;
            }
        }

        public string RepliesTextString
        {
            get
            {
                // Singular only for exactly one reply, "1 reply, ..." against "2 replies, ...";
                // with no replies LastReplyAt is empty, so the text ends after the comma.
                if (this.RepliesCount == 1)
                {
                    return $"{this.RepliesCount} reply, {this.LastReplyAt}";
                }
                return $"{this.RepliesCount} replies, {this.LastReplyAt}";
            }
        }

        public bool IsResolved
        {
            get => data.Status == ThreadState.Resolved;
            set
            {
                // Writes straight into the wrapped data, then also notifies CanReply because that
                // property depends on the resolved state.
                data.Status = value ? ThreadState.Resolved : ThreadState.Unresolved;
                RaisePropertyChanged(nameof(IsResolved));
                RaisePropertyChanged(nameof(this.CanReply));
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                Set(ref isSelected, value);
                // Status is derived from IsSelected, so bindings to it are told to refresh as
                // well.
                RaisePropertyChanged(nameof(this.Status));
            }
        }

        public LazyProperty<UserProfileViewModel> AssigneeInfoLoader { get; }

        public LazyProperty<ImageSource> DesignScreenshotLoader { get; }

        private async Task<ImageSource> LoadDesignScreenshot(CancellationToken cancelToken)
        {
            // Before DoLoadScreenshot allows loading, every attempt ends as a cancellation rather
            // than a null image.
            if (!isLoadinScreenshotAllowed)
            {
                throw new OperationCanceledException();
            }
            ImageSource resultFromImageData = null;
            var imageData = data.DesignScreenshotImageData;
            // Bytes already held on the thread are tried first; if they fail to convert, the catch
            // falls through to the server download below.
            if (imageData != null && imageData.Length != 0)
            {
                try
                {
                    return (ImageSource)new ImageSourceConverter().ConvertFrom(imageData);
                }
                catch
                {
                    // Fall back to loading the screenshot from the server
                }
            }

            // Load screenshot from server
            if (IsScreenshotAvailable && !cancelToken.IsCancellationRequested)
            {
                // The downloaded bytes are stored back on the thread, so a later load converts
                // them locally instead of downloading again.
                imageData = await ProjectCommentService.GetDesignScreenshotAsync(data.DesignScreenshotUrl);
                data.DesignScreenshotImageData = imageData;
                resultFromImageData = (ImageSource)new ImageSourceConverter().ConvertFrom(imageData);
            }
            // Null when no server screenshot is available or cancellation was requested before the
            // download.
            return resultFromImageData;
        }

        public void OnUpdateTimerElapsed()
        {
            RaisePropertyChanged(nameof(Created));
            RaisePropertyChanged(nameof(RepliesTextString));
            
            foreach (var comment in this.Comments)
            {
                comment.OnUpdateTimerElapsed();
            }
        }

        protected override async Task<UserProfileViewModel> LoadAuthorUserInfo(CancellationToken cancelToken)
        {
            // An existing thread uses its creator; a new thread, or missing data, uses the first
            // non-empty ID of the logged-in user.
            var targetUserID = data?.IsNew == false
                                ? data.CreatedBy
                                : dxpHelper.GetLoggedinUserIDs().FirstOrDefault(id => !string.IsNullOrEmpty(id)); // Look for a non-empty user Id  

            return await LoadUserInfoAsync(cancelToken, targetUserID);
        }

        protected override async Task<UserProfileViewModel> LoadModifiedbyUserInfo(CancellationToken cancelToken)
        {
            return await LoadUserInfoAsync(cancelToken, data?.ModifiedBy);
        }

        private async Task<UserProfileViewModel> LoadAssigneeUserInfo(CancellationToken cancelToken)
        {
            return await LoadUserInfoAsync(cancelToken, data?.AssignedTo);
        }

        public void DoLoadScreenshot()
        {
            // The flag is set before the notification, so any load that the notification triggers
            // passes the guard in LoadDesignScreenshot.
            isLoadinScreenshotAllowed = true;
            RaisePropertyChanged(nameof(this.DesignScreenshotLoader));
        }

        /// <summary>
        /// Always false without the comments 2.0 feature, even when a screenshot URL exists.
        /// </summary>
        public bool IsScreenshotAvailable => IsComments20Supported ? !string.IsNullOrEmpty(data?.DesignScreenshotUrl) : false;

        /// <summary>
        /// Replying is blocked on resolved threads and while a comment is being edited; the
        /// IsResolved and EditingComment setters both raise this property.
        /// </summary>
        public bool CanReply => this.IsResolved == false && this.EditingComment == null;

        public CommentViewModel EditingComment
        {
            get => editingComment;
            set
            {
                // Leaving edit mode on the old comment also clears that comment's mention manager
                // text, as CommentViewModel.IsEditMode does.
                if (editingComment != null)
                {
                    this.editingComment.IsEditMode = false;
                }

                Set(ref editingComment, value);
                if (this.editingComment != null)
                {
                    // Edit mode is set first because it copies the comment text into the mention
                    // manager; LoadMentions then adds the mentioned users, groups and the assignee
                    // to it.
                    this.editingComment.IsEditMode = true;
                    this.editingComment.LoadMentions(this.data.AssignedTo);
                }

                RaisePropertyChanged(nameof(CanReply));
            }
        }

        public bool IsNew => data.IsNew;
        public ThreadStatus Status => this.IsSelected ? ThreadStatus.Selected : ThreadStatus.UpToDate;

        public CommentThread GetData()
        {
            return data;
        }

        public void Update(CommentThread thread)
        {
            // Goes through the IsResolved setter so data.Status and the CanReply notification
            // change together.
            this.IsResolved = thread.Status == ThreadState.Resolved;

            // The assignee is only synchronized with the 2.0 feature on; otherwise the old
            // assignee stays in data.
            if (IsComments20Supported)
            {
                // Reload assignee user info
                data.AssignedTo = thread.AssignedTo;
                this.AssigneeInfoLoader.ForceReload();
                RaisePropertyChanged(nameof(this.AssigneeInfoLoader));
                RaisePropertyChanged(nameof(this.IsAssigned));
            }
            // Load new user info
            if (!string.Equals(thread.ModifiedBy, this.ModifiedByUserInfoLoader.Value?.GetUserID()))
            {
                data.ModifiedBy = thread.ModifiedBy;
                this.ModifiedByUserInfoLoader.ForceReload();
                RaisePropertyChanged(nameof(this.ModifiedByUserInfoLoader));

            }
            this.UpdateComments(thread.Comments);
        }

        private void UpdateComments(System.Collections.Generic.IEnumerable<Comment> comments)
        {
            // The list is rebuilt from scratch, so after each update every CommentViewModel is a
            // new instance and older references no longer point into Comments.
            this.Comments.Clear();
            this.Comments.AddRange(comments.OrderBy(c => c.CreatedAt).Select(c => this.CreateCommentViewModel(c)));

            // A thread with no comments gets one placeholder built from the thread's creator and
            // creation time with an empty Guid, so FirstComment is not null and RepliesCount stays
            // 0.
            if (!this.Comments.Any())
            {
                var emptyComment = new Comment
                                   {
                                       CreatedAt = this.data.CreatedAt,
                                       CreatedByGuid = this.data.CreatedBy,
                                       Guid = string.Empty,
                                       Text = "No comments were added",
                                       ThreadId = this.data.Guid
                                   };
                this.Comments.Add(this.CreateCommentViewModel(emptyComment));
            }

            // The draft is read before EditingComment is reassigned: the setter turns edit mode
            // off on the old instance, which clears its text, and on for the new one, which loads
            // the stored text. The saved draft is then written back over it.
            if (this.EditingComment != null && this.EditingComment.IsEditMode)
            {
                var editedCommentRawText = this.EditingComment.EditedCommentText;
                // Finds the rebuilt comment by Guid; if it no longer exists, EditingComment
                // becomes null and replying is allowed again.
                CommentViewModel currentEditedComment = this.Comments.FirstOrDefault(c => string.Equals(c.Guid, this.EditingComment.Guid));
                this.EditingComment = currentEditedComment;
                if (this.EditingComment != null)
                {
                    this.EditingComment.MemberMentionManager.RawText = editedCommentRawText;
                }
            }

            // Every count- and position-based property is re-raised because the contents of
            // Comments were replaced.
            RaisePropertyChanged(nameof(this.RepliesCount));
            RaisePropertyChanged(nameof(this.GrouppedRepliesCount));
            RaisePropertyChanged(nameof(this.HasReplies));
            RaisePropertyChanged(nameof(this.LastReplyAt));
            RaisePropertyChanged(nameof(this.RepliesTextString));
            RaisePropertyChanged(nameof(this.FirstComment));
            RaisePropertyChanged(nameof(this.LastComment));
        }

        /// <summary>
        /// False when there is no comment service.
        /// </summary>
        public bool IsComments20Supported => this.ProjectCommentService?.IsComments20FeatureSupported ?? false;
    }
}
