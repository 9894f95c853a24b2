/*
 * Tracks @-mentions typed into a comment text box, resolves them to users or groups, and checks
 * that mentioned users can access the project. The start command inserts "@" and enters mention
 * mode. The RawText setter then turns the text between that "@" and the caret into SearchText,
 * whose setter restarts a stopwatch and passes SearchMembers to SetAndRunTask, so SuggestedMembers
 * fill after a debounce. Choosing SelectedMentionMember swaps "@query" for the member's
 * placeholder and records the member in InsertedMentions, and GetAddedMentions later maps
 * placeholders parsed from RawText back to those members. Mode, mentionStartIndex, searchText and
 * targetTextBox are shared state that Reset clears.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Models;
using Melnotro.Comments.UI.Properties;
using Melnotro.Controls.Wpf;
using Melnotro.Sdk.DxpAppServer.Common;
using Autofac;
using Autofac.Core;
using DXP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using Utils = Melnotro.Comments.UI.Utilities.Utils;

namespace Melnotro.Comments.UI.ViewModels
{
    /// <summary>
    /// Holds the mention state for one comment editor; the commands take the editor's TextBox as
    /// their argument.
    /// </summary>
    public class MemberMentionManagerViewModel : NotifyPropertyChangedBase
    {
        private readonly IComponentContext container;
        private readonly IDxpHelper dxpHelper;

        private readonly IProjectCommentServiceInternal commentsProvider;
        private readonly IUserManagerService userManagerService;
        /// <summary>
        /// Debounce window: SearchMembers waits this long, then gives up if a newer SearchText
        /// assignment restarted the stopwatch within it.
        /// </summary>
        private readonly double updateMentionsDelayMs = 400;
        /// <summary>
        /// Restarted on every SearchText assignment; SearchMembers reads it to tell whether it is
        /// still the latest request.
        /// </summary>
        private Stopwatch updateMentionsDelayStopwatch;
        /// <summary>
        /// Points at the source of the newest remote search, so the next search can cancel it and
        /// make that search drop its results.
        /// </summary>
        private CancellationTokenSource mentionsCancellationSource;
        /// <summary>
        /// Index in RawText of the "@" that opened the current mention; the RawText setter and
        /// InsertMention both measure from it.
        /// </summary>
        private int mentionStartIndex;

        private bool isMentionMode;
        private bool isMentionsPopupOpen;
        private string searchText;
        private Controls.Wpf.TextBox targetTextBox;

        private bool isBusySearch;
        private string rawText;
        private bool isAssigned;
        private MentionMemberViewModel assignee;
        public event EventHandler RawTextChanged;

        public MemberMentionManagerViewModel(
            IProjectCommentServiceInternal commentsProvider,
            IComponentContext container,
            IDxpHelper dxpHelper,
            IUserManagerService userManagerService)
        {
            this.commentsProvider = commentsProvider;
            this.container = container;
            this.dxpHelper = dxpHelper;
            this.userManagerService = userManagerService;
            StartMentionPatternCommand = new RelayCommand<object>(OnStartMention);
            EndMentionPatternCommand = new RelayCommand<object>(OnEndMention);
            SuggestedMembers = new ObservableCollectionEx<MentionMemberViewModel>();
            InsertedMentions = new ObservableCollectionEx<MentionMemberViewModel>();
            // GetDefaultView returns the one shared view for InsertedMentions, so this filter
            // hides groups from every default-view binding to that collection.
            MentionedUsers = CollectionViewSource.GetDefaultView(InsertedMentions);
            MentionedUsers.Filter = m => ((MentionMemberViewModel)m).MemberType == AclTrusteeType.ACL_TRUSTEE_TYPE_USER;

            // SearchText's setter also recreates the stopwatch if it is null.
            updateMentionsDelayStopwatch = new Stopwatch();
        }

        public ICollectionView MentionedUsers { get; }
        public ObservableCollectionEx<MentionMemberViewModel> SuggestedMembers { get; }
        public ObservableCollectionEx<MentionMemberViewModel> InsertedMentions { get; }

        public RelayCommand<object> StartMentionPatternCommand { get; }
        public RelayCommand<object> EndMentionPatternCommand { get; }

        /// <summary>
        /// Mention mode is only entered when the provider reports Comments 2.0 support, and a
        /// second "@" typed while already in mode keeps the original start index.
        /// </summary>
        private void OnStartMention(object arg)
        {
            if (arg is TextBox textBox)
            {
                targetTextBox = textBox;
                var caretIndex = targetTextBox.CaretIndex;

                if (!isMentionMode)
                {
                    // Example: caret at 5 in "Hello" gives mentionStartIndex 5 and text "Hello@".
                    // The caret has not yet moved past the "@" when the setter runs, so SearchText
                    // becomes the empty remainder, which shows cached users.
                    mentionStartIndex = caretIndex;
                    // Mode must be set before RawText is assigned, or the setter would not extract
                    // a query.
                    isMentionMode = commentsProvider?.IsComments20FeatureSupported ?? false;
                }

                RawText = targetTextBox.Text.Insert(caretIndex, "@");
                // Moves the caret just past the inserted "@".
                targetTextBox.CaretIndex = caretIndex + 1;
            }
        }

        /// <summary>
        /// In mention mode this only closes the popup and may add a typed e-mail address as a
        /// mention; outside it, the key inserts a line break instead.
        /// </summary>
        private void OnEndMention(object arg)
        {
            if (arg is TextBox textBox)
            {
                targetTextBox = textBox;

                if (isMentionMode)
                {
                    isMentionMode = false;
                    IsMentionsPopupOpen = false;

                    if (!string.IsNullOrEmpty(SearchText))
                    {
                        try
                        {
                            // MailAddress throws for text that is not an address, and the empty
                            // catch drops such queries without adding anything.
                            var em = new MailAddress(SearchText);
                            // A Guid.Empty user ID marks an unresolved user; CheckInviteUsersAsync
                            // later replaces it with a matching share's TrusteeGuid found by name.
                            var userInfo = new UserProfileInfo
                            {
                                UserID = $"{Guid.Empty}",
                                UserName = em.Address,
                                EmailAddress = em.Address
                            };
                            var userMentionInfo = new UserMentionInfo(userInfo, false);

                            InsertedMentions.Add(
                            new MentionMemberViewModel(userMentionInfo, container));
                        }
                        catch
                        {}
                    }
                }
                else
                {
                    RawText = targetTextBox.Text.Insert(targetTextBox.CaretIndex, Environment.NewLine);
                    // This 'hack' is needed to give to the caret focus because comment text is complete or while posting one comment an exception happends.
                    textBox.LineDown();
                }
            }
        }

        internal void Reset()
        {
            // Mode is cleared before RawText is emptied, so the setter skips query extraction.
            // SearchText = null still goes through its setter, so a later search pass just clears
            // the suggestions.
            isMentionMode = false;
            IsMentionsPopupOpen = false;
            RawText = string.Empty;
            SearchText = null;
            SuggestedMembers.Clear();
            InsertedMentions.Clear();
            SelectedMentionMember = null;
            if (targetTextBox != null)
                targetTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Each placeholder parsed from RawText is matched to the first inserted member with the
        /// same placeholder string, and placeholders without a member are skipped. A mention left
        /// in the text twice yields two entries, and members deleted from the text yield none.
        /// </summary>
        internal IEnumerable<Contracts.Model.Mention> GetAddedMentions()
        {
            var mentions = new List<Contracts.Model.Mention>();
            foreach (var item in Utils.ParseMentions(RawText))
            {
                var mentionMember = InsertedMentions.FirstOrDefault(
                    m => m.GetMentionPlaceholderString().Equals(item.OriginalString));
                if (mentionMember != null)
                {
                    mentions.Add(
                        new Contracts.Model.Mention
                        {
                            OriginalString = mentionMember.GetOriginalString(),
                            MentionGuid = mentionMember.GetID(),
                            MentionType = mentionMember.MemberType,
                            OperationType = "add"
                        });
                }
            }
            return mentions;
        }

        public bool IsBusySearch
        {
            get => isBusySearch;
            set => Set(ref isBusySearch, value);
        }

        public bool IsMentionsPopupOpen
        {
            get => isMentionsPopupOpen;
            set => Set(ref isMentionsPopupOpen, value);
        }

        public string RawText
        {
            get => rawText;
            set
            {
                Set(ref rawText, value);

                // Leaves mention mode when the "@" at mentionStartIndex has gone. Example: in "Hi
                // @jo" (start 3), deleting "@" puts 'j' at index 3, which ends the mode and clears
                // the query.
                if (rawText != null && isMentionMode)
                {
                    // The length test short-circuits first, so the indexer never reads past the
                    // end of shorter text.
                    if (rawText.Length < mentionStartIndex + 1 || rawText[mentionStartIndex] != '@')
                    {
                        isMentionMode = false;
                        IsMentionsPopupOpen = false;
                        SearchText = null;
                        SelectedMentionMember = null;
                    }
                    else
                    {
                        var start = mentionStartIndex + 1;
                        // targetTextBox is set by OnStartMention before mode can be on, so it is
                        // available here.
                        var caretIndex = targetTextBox.CaretIndex;
                        // Only the text between the "@" and the caret counts as the query. For
                        // example, "@jonas" with the caret after "jo" searches "jo". If the caret
                        // is before the "@", everything after it is used.
                        if (caretIndex >= start)
                        {
                            var length = caretIndex - start;
                            SearchText = rawText.Substring(start, length);
                        }
                        else
                        {
                            SearchText = rawText.Substring(start);
                        }
                    }
                }

                // Raised on every assignment, whatever Set returned and whether or not mode was
                // touched.
                RawTextChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// A mention counts as having access when any share matches its GUID or its original string
        /// as trustee name, both case-insensitively. Returns false only when the dialog is
        /// cancelled.
        /// </summary>
        internal async Task<bool> CheckInviteUsersAsync(IEnumerable<Contracts.Model.Mention> userMentions, System.Windows.Window parentDialogWindow)
        {
            var projectShares = await userManagerService.GetProjectShares(commentsProvider.ProjectInfo);

            // Deferred query: it is evaluated again at each use below, after the Guid.Empty
            // rewrite.
            var usersWithMissingPermissions = userMentions.Where(m => !projectShares.Any(s => string.Equals(s.TrusteeGuid, m.MentionGuid, StringComparison.OrdinalIgnoreCase)
                || string.Equals(s.TrusteeName, m.OriginalString, StringComparison.OrdinalIgnoreCase))).Select(u => u.OriginalString);

            // Typed e-mail mentions get the GUID of a share whose trustee name matches; without a
            // match they stay Guid.Empty.
            foreach (var mention in userMentions.Where(m => m.MentionGuid.Equals($"{Guid.Empty}")))
            {
                mention.MentionGuid = projectShares
                    .FirstOrDefault(s => string.Equals(s.TrusteeName, mention.OriginalString, StringComparison.OrdinalIgnoreCase))?.TrusteeGuid ?? $"{Guid.Empty}";
            }

            if (!usersWithMissingPermissions.Any())
                return true;

            // Produces text such as "a@x,b@y, does not have access rights to this project." with a
            // comma after every name.
            var missingUsers = new StringBuilder();
            foreach (var user in usersWithMissingPermissions)
                missingUsers.Append(user + ",");

            missingUsers.Append(" does not have access rights to this project.");

            // The parent dialog is hidden while the task dialog is shown and then shown again.
            parentDialogWindow.Hide();
            var result = DXP.Utils.RunTaskDialog(Resources.CreateCommentAccessRightsDialogTitle,
                string.Empty,
                 missingUsers.ToString(),
                 new List<string>
                 {
                     Resources.CreateCommentSetAccessRightsForMentions,
                     Resources.CreateCommentDoNotGiveAccessForMentions
                 },
                TaskDialogIcon.TDIcon_Confirm);
            parentDialogWindow.Show();

            switch (result)
            {
                case TaskDialogResult.TDResult_Cancel:
                    return false;
                // Opens the share dialog for the names that lack access and still returns true.
                case TaskDialogResult.TDResult_Command1:
                    dxpHelper.OpenShareDialog(usersWithMissingPermissions.ToArray());
                    break;
                case TaskDialogResult.TDResult_Command2:
                    break;
                default:
                    break;
            }

            return true;
        }

        public bool IsAssigned
        {
            get => isAssigned;
            set => Set(ref isAssigned, value);
        }

        public MentionMemberViewModel Assignee
        {
            get => assignee;
            set => Set(ref assignee, value);
        }

        /// <summary>
        /// async void, so callers cannot await it, and InsertedMentions fills only after the fetch
        /// returns. IsAssigned is set from assigneeID before any fetch, and Assignee stays null if
        /// no loaded user matches.
        /// </summary>
        internal async void LoadMentionedUsers(IEnumerable<string> userMentions, string assigneeID)
        {
            IsAssigned = !string.IsNullOrEmpty(assigneeID);
            if (userMentions.Any())
            {
                if (commentsProvider?.ProjectInfo != null)
                {
                    var userIDsToFetch = userMentions.ToArray();
                    // Each profile is wrapped as a UserMentionInfo and passed as the view model's
                    // first constructor argument through the container.
                    var users = (await userManagerService.GetUsersInfoByID(userIDsToFetch, commentsProvider.ProjectInfo)).Select(u =>
                        container.Resolve<MentionMemberViewModel>(new PositionalParameter(0, new UserMentionInfo(u, true))));

                    InsertedMentions.AddRangeSuppressChangeEvents(users);

                    if (IsAssigned)
                        Assignee = InsertedMentions.FirstOrDefault(m => m.UserProfile.IsUser(assigneeID));
                }
            }
        }

        /// <summary>
        /// async void like LoadMentionedUsers; a null or empty list, or a missing project, leaves
        /// InsertedMentions untouched.
        /// </summary>
        internal async void LoadMentionedGroups(IEnumerable<string> groups)
        {
            if (groups?.Any() == true)
            {
                if (commentsProvider?.ProjectInfo != null)
                {
                    var groupIDsToFetch = groups.ToArray();
                    var fetchedGroups = (await userManagerService.GetGroupsInfoByID(groupIDsToFetch, commentsProvider.ProjectInfo))
                                            .Select(u => container.Resolve<MentionMemberViewModel>(new PositionalParameter(0, u)));

                    InsertedMentions.AddRangeSuppressChangeEvents(fetchedGroups);
                }
            }
        }

        /// <summary>
        /// Picking a member while in mention mode inserts it, closes the popup and marks the
        /// comment assigned. A null value, or a value set outside mention mode, is only stored.
        /// </summary>
        public MentionMemberViewModel SelectedMentionMember
        {
            get => selectedMentionMember;
            set
            {
                selectedMentionMember = value;
                if (isMentionMode && selectedMentionMember != null)
                {
                    InsertMention(selectedMentionMember);
                    IsMentionsPopupOpen = false;
                    IsAssigned = true;
                }
            }
        }

        private MentionMemberViewModel selectedMentionMember;

        public string SearchText
        {
            get => searchText;
            set
            {
                if (updateMentionsDelayStopwatch == null)
                    updateMentionsDelayStopwatch = new Stopwatch();

                // Restarting before the hand-off makes this assignment the newest one as seen by
                // any pending SearchMembers.
                updateMentionsDelayStopwatch.Restart();
                SetAndRunTask(ref searchText, value, SearchMembers);
            }
        }

        private void InsertMention(MentionMemberViewModel mentionMember)
        {
            if (mentionMember != null)
            {
                var mention = $"{mentionMember.GetMentionPlaceholderString()} ";

                //We have to add a prefix of a space if there no space before the mention start '@' symbol character. If this is not done the mention parser sees
                //'[<member original string with any whitespace replaced with a +>]' as 1 character and will not parse correctly.
                if (mentionStartIndex > 0)
                {
                    if (!RawText[mentionStartIndex - 1].Equals(' '))
                        mention = mention.Insert(0, " ");
                }

                rawText = RawText.Remove(mentionStartIndex, searchText.Length + 1);
                rawText = rawText.Insert(mentionStartIndex, mention);
                RaisePropertyChanged(nameof(RawText));

                // Puts the caret after the inserted text, including any leading space and the
                // trailing space.
                targetTextBox.CaretIndex = mentionStartIndex + mention.Length;

                // A member already inserted, compared by ID, is not added again.
                if (!InsertedMentions.Any(m => string.Equals(m.GetID(), mentionMember.GetID())))
                    InsertedMentions.Add(mentionMember);

                searchText = null;
                isMentionMode = false;
            }
        }

        /// <summary>
        /// Example: assignments at 0 ms and 200 ms. The first call wakes at 400 ms, sees 200 ms
        /// elapsed and returns; the second wakes at 600 ms, sees 400 ms and searches. Reset then
        /// zeroes the stopwatch so other pending calls also return.
        /// </summary>
        private async Task SearchMembers()
        {
            // Use to prevent lot of requests.
            await Task.Delay(TimeSpan.FromMilliseconds(updateMentionsDelayMs));

            if (updateMentionsDelayStopwatch.ElapsedMilliseconds < updateMentionsDelayMs)
                return;

            updateMentionsDelayStopwatch.Reset();

            // Cancelling the previous source makes that search skip its results after WhenAll, so
            // stale results are not added.
            mentionsCancellationSource?.Cancel();

            SuggestedMembers.Clear();

            // A null query (mode left) only clears suggestions and the busy flag.
            if (SearchText != null)
            {
                IsBusySearch = true;
                IsMentionsPopupOpen = true;
                try
                {
                    // Set to previously cached users when query is empty
                    if (string.IsNullOrEmpty(SearchText))
                    {
                        var cachedUsers = userManagerService.GetCachedMentionUsers(10);
                        SuggestedMembers.AddRange(
                            cachedUsers.Select((u) => container.Resolve<MentionMemberViewModel>(new PositionalParameter(0, u))));
                    }

                    // Remote search runs for a non-empty query, or for an empty one when no users
                    // are cached.
                    if (!SuggestedMembers.Any())
                    {
                        var cancel = new CancellationTokenSource();
                        mentionsCancellationSource = cancel;
                        var listTasks = new List<Task<IEnumerable<MentionMemberInfo>>>();

                        // Global user search runs only when the vault supports the invitation
                        // feature; tenant users and groups are always searched.
                        if (dxpHelper.IsVaultFeatureSupported(dxpHelper.InvitationFeatureName))
                        {
                            var taskGlobalUsers = Task.Run(() => userManagerService.SearchGlobalIdsUsersAsync(SearchText), cancel.Token);
                            listTasks.Add(taskGlobalUsers);
                        }

                        var taskLocalTenantUsers = Task.Run(() => userManagerService.SearchTennantUsersAsync(SearchText, commentsProvider.ProjectInfo), cancel.Token);
                        listTasks.Add(taskLocalTenantUsers);

                        var searchActiveOnly = false;
                        var taskGroups = Task.Run(() => userManagerService.SearchGroupsAsync(SearchText, searchActiveOnly, commentsProvider.ProjectInfo), cancel.Token);
                        listTasks.Add(taskGroups);

                        // If any search faults or is cancelled before starting, WhenAll throws and
                        // the catch below leaves the suggestions empty.
                        await Task.WhenAll(listTasks);
                        if (!cancel.IsCancellationRequested)
                        {
                            // Merging by ID keeps one entry per member found by several searches,
                            // and the later source in list order wins.
                            var resultCombined = new Dictionary<string, MentionMemberInfo>();
                            foreach (var result in listTasks)
                                HandleSearchResult(result, resultCombined);

                            var u = resultCombined.Select(m => container.Resolve<MentionMemberViewModel>(new PositionalParameter(0, m.Value)));
                            SuggestedMembers.AddRangeSuppressChangeEvents(u);
                        }
                    }
                }
                catch (Exception)
                {
                    // This wouldnt be a bad thing to happen while typing
                    // Eg : when vault service is down, the typing will happen, but the error will only occur when we type the trigger character
                }
            }

            // Reached by every call that passed the debounce check, including after a caught
            // exception.
            IsBusySearch = false;
        }

        /// <summary>
        /// Groups are keyed by ID, and users by GlobalUserID when present, otherwise by UserID.
        /// Users without UserInfo and other member types are dropped. A null dictionary is replaced
        /// only locally, so the caller never sees it.
        /// </summary>
        void HandleSearchResult(Task<IEnumerable<MentionMemberInfo>> task, Dictionary<string, MentionMemberInfo> resultCombined)
        {
            if (resultCombined == null)
                resultCombined = new Dictionary<string, MentionMemberInfo>();

            if (task?.IsFaulted == false)
            {
                foreach (var member in task.Result)
                {
                    var memberInfo = member as GroupMentionInfo;
                    if(memberInfo != null)
                        resultCombined[memberInfo.ID] = member;
                    else if (member is UserMentionInfo mentionInfo && mentionInfo.UserInfo != null)
                    {
                        var ID = !string.IsNullOrEmpty(mentionInfo.UserInfo.GlobalUserID) ? mentionInfo.UserInfo.GlobalUserID : mentionInfo.UserInfo.UserID;
                        resultCombined[ID] = member;
                    }      
                }
            }
        }
    }
}
