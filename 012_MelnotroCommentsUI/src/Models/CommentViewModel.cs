/*
 * Wraps one comment for display and editing. On construction with the comments 2.0 feature, the
 * comment text is split into WPF Run inlines in which each mention is replaced by an @name run in
 * a colored brush. Editing goes through a MemberMentionManagerViewModel: entering IsEditMode
 * copies the text into it, and LoadMentions(string) fills it with the already mentioned users and
 * groups plus the assignee. SetEditedDataToModel and GetMentionsChanges then read the result back.
 * Relative-time text is refreshed only when OnUpdateTimerElapsed is called.
 */
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Comments.UI.ViewModels;
using Melnotro.Controls.Wpf;
using Melnotro.Sdk.DxpAppServer.Common;
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Media;

namespace Melnotro.Comments.UI.Models
{
    public class CommentViewModel : CommentObjectBaseViewModel
    {
        private readonly Comment data;
        private bool hasMentions;
        private bool isEditMode;

        public CommentViewModel(Comment data, IProjectCommentServiceInternal projectCommentService, IComponentContext container, IUserManagerService userManagerService)
            : base(container, userManagerService, projectCommentService)
        {
            this.data = data;
            // Each comment gets its own mention manager, resolved with the service as its first
            // positional argument.
            MemberMentionManager = container.Resolve<MemberMentionManagerViewModel>(new PositionalParameter(0, projectCommentService));
            // Created before ParseMentions because that call fills it.
            CommentTextWithMentions = new ObservableCollectionEx<Inline>();
            if (IsComments20Supported)
            {
                ParseMentions();
            }
        }

        protected override async Task<UserProfileViewModel> LoadAuthorUserInfo(CancellationToken cancelToken)
        {
            return await LoadUserInfoAsync(cancelToken, data?.CreatedByGuid);
        }

        protected override async Task<UserProfileViewModel> LoadModifiedbyUserInfo(CancellationToken cancelToken)
        {
            return await LoadUserInfoAsync(cancelToken, data?.ModifiedByGuid);
        }

        public string Guid => data?.Guid;

        public bool HasMentions
        {
            get => hasMentions;
            set => Set(ref hasMentions, value);
        }

        /// <summary>
        /// True only when a modification time exists and is later than the creation time; equal
        /// times count as unedited.
        /// </summary>
        public bool IsEdited =>
            data?.ModifiedAt != null
            && data?.CreatedAt != null && data.ModifiedAt > data.CreatedAt;

        private void ParseMentions()
        {
            // Inlines are only built when at least one mention is found; otherwise
            // CommentTextWithMentions stays empty and HasMentions stays false.
            var mentionList = Utils.ParseMentions(data.Text);
            if (mentionList.Any())
            {
                LoadMentions(mentionList);
            }
        }

        /// <summary>
        /// Because this is async void, the inline list is built only after the user lookup
        /// completes when user mentions exist; without user mentions the whole method runs
        /// synchronously inside the constructor.
        /// </summary>
        private async void LoadMentions(IEnumerable<TextMentionModel> mentions)
        {
            // Update the replace strings to include user first name and last name
            var userIDs = mentions.Where(m => m.MentionType == AclTrusteeType.USER)
                                  .Select(m => m.ReplaceString).ToList();
            if (userIDs.Any())
            {
                // Profiles are requested by the mention GUIDs stored on the comment, then matched
                // to the text mentions by comparing each profile's e-mail address with the
                // mention's ReplaceString, ignoring case.
                var userMentionsReplaceStrings = data.Mentions
                                                     .Where(m => m.MentionType == AclTrusteeType.USER)
                                                     .Select(m => m.MentionGuid).ToArray();
                var userInfos = await UserManagerService.GetUsersInfoByID(userMentionsReplaceStrings, ProjectCommentService.ProjectInfo);
                foreach (var userMention in mentions.Where(m => m.MentionType == AclTrusteeType.USER))
                {
                    var targetUser = userInfos.FirstOrDefault(u => u.EmailAddress.Equals(userMention.ReplaceString, StringComparison.OrdinalIgnoreCase));
                    // A mention whose user was not found keeps its raw string; in both cases it
                    // gets an @ prefix.
                    var userNameString = targetUser != null ? Utils.GetUserNameDisplayString(targetUser) : userMention.ReplaceString;
                    userMention.ReplaceString = $"@{userNameString}";
                }
            }

            this.CommentTextWithMentions.Clear();
            // startIndex marks how far CommentText has been emitted. For a 20-character text with
            // one mention at index 5 whose OriginalString is 8 long: characters 0–4 form the first
            // run, then comes the mention run, startIndex becomes 13, and characters 13–19 form
            // the last run.
            var startIndex = 0;
            // Seperate mentions from text comment
            foreach (var mention in mentions.OrderBy(i => i.StartIndex))
            {
                if (startIndex < mention.StartIndex)
                {
                    // Add text comment when text comment till before mention
                    var textLength = mention.StartIndex - startIndex;
                    var textCommentBeforeMention = this.CommentText.Substring(startIndex, textLength);
                    AddInline(textCommentBeforeMention);
                    startIndex += textLength;
                }

                // Add mention to collection
                AddInline(mention.ReplaceString, new SolidColorBrush(Color.FromRgb(178, 203, 227)));

                // Advances by the mention's length as written in the text, not by the display
                // name, which can be longer or shorter.
                startIndex += mention.OriginalString.Length;
            }

            // Add remained text after mention
            if (startIndex < this.CommentText.Length)
            {
                var text = this.CommentText.Substring(startIndex);
                AddInline(text);
            }

            this.HasMentions = true;
        }

        /// <summary>
        /// Compares by MentionGuid, ignoring case: original mentions missing from the manager's
        /// current list come back marked remove, current ones missing from the originals come back
        /// marked add, and unchanged ones are left out. Without the 2.0 feature the result is
        /// empty.
        /// </summary>
        internal IEnumerable<Mention> GetMentionsChanges()
        {
            if (!IsComments20Supported)
            {
                return Enumerable.Empty<Mention>();
            }

            var result = new List<Mention>();
            var originalMentions = data.Mentions;
            var actualMentions = MemberMentionManager.GetAddedMentions();

            // Remove member from comment
            if (originalMentions?.Any() == true)
            {
                var removedMention = originalMentions
                                    .Where(m => !actualMentions.Any(i => string.Equals(i.MentionGuid, m.MentionGuid, StringComparison.OrdinalIgnoreCase)))
                                    .Select(m => new Mention
                                                 {
                                                     OriginalString = m.OriginalString,
                                                     MentionGuid = m.MentionGuid,
                                                     MentionType = m.MentionType,
                                                     OperationType = "remove"
                                                 });
                result.AddRange(removedMention);

                // Add new mentions
                var addedMentions = actualMentions
                                    .Where(m => !originalMentions.Any(i => string.Equals(i.MentionGuid, m.MentionGuid, StringComparison.OrdinalIgnoreCase)))
                                    .Select(m => new Mention
                                                 {
                                                     OriginalString = m.OriginalString,
                                                     MentionGuid = m.MentionGuid,
                                                     MentionType = m.MentionType,
                                                     OperationType = "add"
                                                 });
                result.AddRange(addedMentions);
            }
            // Add all mentions
            else
            {
                // With no original mentions, the manager's list is returned as it stands, and no
                // OperationType is set here.
                result = actualMentions.ToList();
            }

            return result;
        }

        private void AddInline(string text, Brush textBrush = null)
        {
            var run = new Run(text);
            if (textBrush != null)
            {
                run.Foreground = textBrush;
            }
            CommentTextWithMentions.Add(run);
        }

        public string CommentText => data.Text;

        public ObservableCollectionEx<Inline> CommentTextWithMentions { get; }

        /// <summary>
        /// Relative to now, so it goes stale; bindings re-read it only when OnUpdateTimerElapsed
        /// raises it.
        /// </summary>
        public string Created => Utils.CalculateDateTimeNowDeltaText(data.CreatedAt);

        public Comment GetData()
        {
            return data;
        }

        public bool IsEditMode
        {
            get => isEditMode;
            set
            {
                Set(ref isEditMode, value);
                // Entering edit mode seeds the editor with the stored text; leaving it empties the
                // editor, so the draft is lost unless SetEditedDataToModel ran first.
                MemberMentionManager.RawText = isEditMode ? CommentText : string.Empty;
            }
        }

        public string EditedCommentText => MemberMentionManager.RawText;
        public MemberMentionManagerViewModel MemberMentionManager { get; }

        public void SetEditedDataToModel()
        {
            // Must run while still in edit mode, since leaving edit mode empties RawText.
            data.Text = MemberMentionManager.RawText;
        }

        /// <summary>
        /// Without the 2.0 feature this does nothing. The assignee is added to the user set even
        /// when not mentioned, and the HashSet drops it as a duplicate when already mentioned; it
        /// is also passed on separately.
        /// </summary>
        internal void LoadMentions(string assigneeID)
        {
            if (!IsComments20Supported)
            {
                return;
            }

            var userIDs = new HashSet<string>();
            var groupIDs = new HashSet<string>();
            if (data.Mentions?.Any() == true)
            {
                userIDs = new HashSet<string>(data.Mentions.Where(m => m.MentionType == AclTrusteeType.USER).Select(m => m.MentionGuid));
                groupIDs = new HashSet<string>(data.Mentions.Where(m => m.MentionType == AclTrusteeType.GROUP).Select(m => m.MentionGuid));
            }

            // Add UserID of assignee to mention list
            if (string.IsNullOrEmpty(assigneeID) == false)
            {
                userIDs.Add(assigneeID);
            }
            MemberMentionManager.LoadMentionedUsers(userIDs, assigneeID);
            MemberMentionManager.LoadMentionedGroups(groupIDs);
        }

        public bool IsComments20Supported => ProjectCommentService?.IsComments20FeatureSupported ?? false;

        /// <summary>
        /// We update the view only when this method is called, not independently
        /// </summary>
        public void OnUpdateTimerElapsed()
        {
            RaisePropertyChanged(nameof(Created));
        }
    }
}
