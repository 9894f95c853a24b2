/*
 * Backs the dialog for composing a new comment thread. It seeds a mention manager from the
 * thread's text, mentions and assignee, and loads the logged-in author's profile in the
 * background. Post is enabled only while the text is non-empty. Posting copies the edits onto the
 * thread, may ask about inviting mentioned users, creates the thread through the provider keyed by
 * its EntityId, closes the dialog and then activates the new thread. Cancel deletes the pending
 * thread before closing, while OnClose only writes the edits back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Window = System.Windows.Window;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.Models;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Melnotro.Sdk.DxpAppServer.Common;
using Autofac;

namespace Melnotro.Comments.UI.ViewModels
{
	public class CreateThreadDialogViewModel : DialogViewModel
	{
		public CreateThreadDialogViewModel(CommentThread commentThread,
			IClosable dialogView,
			IComponentContext container,
			IDxpHelper dxpHelper,
			IUserManagerService userManagerService,
			ICommentServiceInternal commentServiceInternal,
			ICommentDocumentService commentDocumentService) : base(dialogView,
			commentServiceInternal,
			commentDocumentService,
			userManagerService)
		{
			PostCommand = new AsyncCommand(OnPost, CanPost, false);
			CancelCommand = new SimpleCommand(OnCancel);
			DrawCommand = new SimpleCommand(OnDraw);
			this.commentThread = commentThread;
			this.container = container;
			this.dxpHelper = dxpHelper;
			// The mention manager uses the current project's provider, whereas OnPost and OnCancel
			// look up the provider by the thread's EntityId.
			var commentProvider = CommentServiceInternal.GetProvider(CommentServiceInternal.CurrentProject);
			MemberMentionManager = container.Resolve<MemberMentionManagerViewModel>(new PositionalParameter(0,commentProvider));
			MemberMentionManager.RawText = commentThread.Text;
			// The handler is attached after RawText is seeded, so any change event raised by that
			// first assignment is not handled here.
			MemberMentionManager.RawTextChanged += MemberMentionManager_RawTextChanged;
			// Runs last because LoadMentions writes into MemberMentionManager, which must already
			// be assigned.
			Initialize();
		}

		/// <summary>
		/// Re-evaluates CanPost on every text edit so the Post command's enabled state follows the
		/// text.
		/// </summary>
		private void MemberMentionManager_RawTextChanged(object sender, System.EventArgs e)
		{
			((AsyncCommand)PostCommand).RaiseCanExecuteChanged();
		}

		private bool CanPost()
		{
			// Only null or "" disables posting; whitespace-only text still counts as postable.
			return !string.IsNullOrEmpty(MemberMentionManager.RawText);
		}

		private void Initialize()
		{
			LoadUserData();
			LoadMentions();
		}

		private void LoadMentions()
		{
			// Example: mentions {U1 user, G1 group} and assignee U2 give users {U1, U2} and groups
			// {G1}; the HashSet absorbs an assignee who is already mentioned.
			var assignee = commentThread.AssignedTo;
			var userMentions = new HashSet<string>();
			var groupMentions = new HashSet<string>();

			// Null and empty mention lists are treated alike, leaving both sets empty.
			if (commentThread.Mentions?.Any()==true)
			{
				userMentions = new HashSet<string>(
					commentThread.Mentions.Where(m => m.MentionType == AclTrusteeType.User).Select(m => m.MentionGuid));
				groupMentions = new HashSet<string>(
					commentThread.Mentions.Where(m => m.MentionType == AclTrusteeType.Group).Select(m => m.MentionGuid));
			}
			if (!string.IsNullOrEmpty(assignee))
			{
				userMentions.Add(assignee);
			}
			MemberMentionManager.LoadMentionedUsers(userMentions, assignee);
			MemberMentionManager.LoadMentionedGroups(groupMentions);
		}

		public override string SelectedThreadID => commentThread?.Guid;

		public MemberMentionManagerViewModel MemberMentionManager { get; }

		public void OnClose()
		{
			commentThread.Text = MemberMentionManager.RawText;
			// Unlike OnPost, this always overwrites AssignedTo, storing "" when nobody is
			// assigned.
			commentThread.AssignedTo = MemberMentionManager.Assignee?.GetID() ?? string.Empty;
			commentThread.Mentions = MemberMentionManager.GetAddedMentions();
		}

		private void LoadUserData()
		{
			var ids = dxpHelper.GetLoggedinUserIDs();
			DoLoadUserData(ids);
		}

		/// <summary>
		/// LoadUserData does not wait for this, so the constructor returns before AuthorUserInfo is
		/// set.
		/// </summary>
		private async void DoLoadUserData(string[] userIds)
		{
			var project = CommentServiceInternal.CurrentProject;
			var users = await UserManagerService.GetUsersInfoByID(userIds, project);
			if (AuthorUserInfo == null)
			{
				var ids = dxpHelper.GetLoggedinUserIDs();
				// Takes the first returned user matching any logged-in ID; if none matches,
				// userInfo is null and is passed to the view model as is.
				var userInfo = users.FirstOrDefault(u=> ids.Any(id=>u.IsUser(id)));
				AuthorUserInfo = container.Resolve<UserProfileViewModel>(new PositionalParameter(0,userInfo));
			}
		}

		private void OnCancel()
		{
			GetProjectCommentService(commentThread.EntityId).OnDeleteCommentThread(commentThread);
			CloseDialog();
		}

		private async Task OnPost()
		{
			var projectComment = GetProjectCommentService(commentThread.EntityId);
			commentThread.Text = MemberMentionManager.RawText;
			// AssignedTo changes only when an assignee is set; otherwise it keeps the value it
			// already had.
			if (MemberMentionManager.IsAssigned && MemberMentionManager.Assignee != null)
			{
				commentThread.AssignedTo = MemberMentionManager.Assignee.GetID();
			}

			commentThread.Mentions = MemberMentionManager.GetAddedMentions();

			var userMentionsToCheck = commentThread.Mentions.Where(m => m.MentionType == AclTrusteeType.User);
			if (userMentionsToCheck.Any())
			{
				var canContinue = await MemberMentionManager.CheckInviteUsersAsync(userMentionsToCheck, (Window)DialogView);
				// Returning here leaves the dialog open with nothing created, so the user can edit
				// and post again.
				if (!canContinue)
				{
					return;
				}
			}

			// Creation is awaited before closing, so if it throws the dialog stays open.
			var newThread = await projectComment.CreateCommentThreadAsync(commentThread);
			CloseDialog();
			// Activation of the new thread is queued on the application dispatcher after the
			// dialog has closed.
			await System.Windows.Application.Current.Dispatcher.BeginInvoke((System.Action) (() =>
			{
				CommentDocumentService.SetActiveCommentThread(commentThread.EntityId, newThread, send: true);
			}));
		}

		private void OnDraw()
		{
			CommentDocumentService.DoAddFreehand(commentThread);
		}

		public ICommand PostCommand { get; }
		public ICommand CancelCommand { get; }
		public ICommand ClearDrawingCommand { get; }
		public ICommand DrawCommand { get; }
		public UserProfileViewModel AuthorUserInfo
		{
			get => authorUserInfo;
			// Set raises the change notification, so bindings pick up the author once the
			// background load completes.
			set => Set(ref authorUserInfo, value);
		}

		private UserProfileViewModel authorUserInfo;
		private readonly CommentThread commentThread;
		private readonly IComponentContext container;
		private readonly IDxpHelper dxpHelper;

		private IProjectCommentServiceInternal GetProjectCommentService(string projectGuid)
		{
			// Callers pass the thread's EntityId as the lookup key.
			return CommentServiceInternal.GetProvider(projectGuid);
		}

		public bool IsComments20Supported
		{
			// Reports false when the current project has no provider.
			get { return CommentServiceInternal.GetProvider(CommentServiceInternal.CurrentProject)?.IsComments20FeatureSupported ?? false; }
		}
	}
}
