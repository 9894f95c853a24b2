/*
 * Presents and edits the comment filter of one project's comment provider. ApplyFilter adopts that
 * provider's CommentsFilter as the backing model and raises notifications for each dependent
 * property. Until a model exists, the filter properties read defaults and their setters leave the
 * model untouched. Changing the user scope, the resolved or document flags, or the selected user
 * outside an update also switches the filter on. UpdateUsers fills the selectable user list,
 * leaving out logged-in users, and restores the chosen user.
 */
using System.Linq;
using System.Text;
using System.Windows.Input;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Models;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Autofac;

namespace Melnotro.Comments.UI.ViewModels
{
	public class FilterPopupViewModel : NotifyPropertyChangedBase
	{
		private readonly IComponentContext context;
		private readonly IDxpHelper dxpHelper;
		private readonly IUserManagerService userManagerService;
		private readonly ICommentUIService commentUIService;
		/// <summary>
		/// Kept only so IsComments20Supported can query the provider.
		/// </summary>
		private IProjectCommentServiceInternal commentProvider;
		private UserSettings model;

		public FilterPopupViewModel(IComponentContext context, IDxpHelper dxpHelper, IUserManagerService userManagerService, ICommentUIService commentUIService)
		{
			this.context = context;
			this.dxpHelper = dxpHelper;
			this.userManagerService = userManagerService;
			this.commentUIService = commentUIService;
			Users = new ObservableItemsCollection<UserProfileViewModel>();
			ShowNotificationSettingsCommand = new SimpleCommand(OnShowNotificationSettings);
		}

		public ICommand ShowNotificationSettingsCommand { get; }

		public ObservableItemsCollection<UserProfileViewModel> Users { get; }

		public UsersFilter UserFrom
		{
			get => model?.UserFrom ?? UsersFilter.All;
			set
			{
				if (model != null)
				{
					if (!IsFilterEnabled)
					{
						IsFilterEnabled = true;
					}

					// For Custom, the model's own event is suppressed for the UserFrom write; the
					// following user ID write completes the change. With no selection the first
					// listed user is chosen, or null if the list is empty.
					if (value == UsersFilter.Custom)
					{
						model.SuppressRaiseEvent = true;
						model.UserFrom = value;
						model.SuppressRaiseEvent = false;
						if (selectedUser == null)
						{
							SelectedUser = Users.FirstOrDefault();
						}
						else
						{
							model.UserFromID = selectedUser?.GetUserID();
						}
					}
					else
					{
						model.UserFrom = value;
					}
				}

				RaisePropertyChanged();
				RaisePropertyChanged(nameof(IsDefault));
			}
		}

		public UserProfileViewModel SelectedUser
		{
			get => selectedUser;
			set
			{
				Set(ref selectedUser, value);
				// While UpdateUsers runs, selection changes are not written back to the model.
				if (!IsUpdating && model != null)
				{
					if (!IsFilterEnabled)
					{
						IsFilterEnabled = true;
					}

					model.UserFromID = selectedUser?.GetUserID();
				}
			}
		}

		public bool UnresolvedOnly
		{
			get => model?.UnresolvedOnly ?? false;
			set
			{
				if (model != null)
				{
					if (!IsFilterEnabled)
					{
						IsFilterEnabled = true;
					}

					model.UnresolvedOnly = value;

					RaisePropertyChanged(nameof(IsDefault));
				}
			}
		}

		public bool CurrentDocumentOnly
		{
			get => model?.CurrentDocumentOnly ?? false;
			set
			{
				if (model != null)
				{
					if (!IsFilterEnabled)
					{
						IsFilterEnabled = true;
					}

					model.CurrentDocumentOnly = value;

					RaisePropertyChanged(nameof(IsDefault));
				}
			}
		}

		/// <summary>
		/// Unresolved-only counts as part of the default, e.g. All users, UnresolvedOnly true and
		/// CurrentDocumentOnly false give true.
		/// </summary>
		public bool IsDefault => UserFrom == UsersFilter.All && UnresolvedOnly && !CurrentDocumentOnly;
		public bool IsFilterEnabled
		{
			// With no model, the filter is reported as enabled.
			get => model?.IsFilterEnabled ?? true;
			set
			{
				if (model != null)
				{
					model.IsFilterEnabled = value;
					RaisePropertyChanged();
				}
			}
		}

		public bool IsUpdating { get; private set; }

		private UserProfileViewModel selectedUser;

		public async void UpdateUsers(IProjectCommentServiceInternal commentProvider)
		{
			IsUpdating = true;
			// Read before the await so the previous choice can be restored after the list is
			// rebuilt.
			var selectedUserID = model?.UserFromID ?? string.Empty;
			var userIds = commentProvider.GetUserIDs();
			if (userIds.Any())
			{
				var users = await userManagerService.GetUsersInfoByID(userIds.ToArray(), commentProvider.ProjectInfo);
				var loginUserIDs = dxpHelper.GetLoggedinUserIDs();
				Users.Clear();
				Users.AddRange(users
					.Where(u => !loginUserIDs.Any(id => u.IsUser(id)))
					.Select(u => context.Resolve<UserProfileViewModel>(new PositionalParameter(0, u))));
				if (!string.IsNullOrEmpty(selectedUserID))
				{
					// Sets the field rather than the property, so the model's UserFromID is not
					// rewritten; with no match the selection becomes null.
					selectedUser = Users.FirstOrDefault(u => u.IsUser(selectedUserID));
				}

				IsUpdating = false;
				RaisePropertyChanged(nameof(SelectedUser));
				RaisePropertyChanged(nameof(IsDefault));
			}
			else
			{
				// The empty branch keeps the current selection and raises no notifications.
				Users.Clear();
				IsUpdating = false;
			}
		}

		/// <summary>
		/// Example: Me with unresolved gives "My unresolved", and All without it gives "All ";
		/// Custom adds only the unresolved part.
		/// </summary>
		public override string ToString()
		{
			if (!IsFilterEnabled)
			{
				return "All";
			}

			var sb = new StringBuilder();
			switch (UserFrom)
			{
				case UsersFilter.All:
					sb.Append("All ");
					break;
				case UsersFilter.Me:
					sb.Append("My ");
					break;
			}
			if (UnresolvedOnly)
			{
				sb.Append("unresolved");
			}

			return sb.ToString();
		}

		private void OnShowNotificationSettings()
		{
			commentUIService.ShowNotificationSettingsDialog();
		}

		public void ApplyFilter(IProjectCommentServiceInternal commentProvider)
		{
			this.commentProvider = commentProvider;
			// A null provider clears the model, so the properties revert to their defaults.
			model = commentProvider?.CommentsFilter;
			RaisePropertyChanged(nameof(UserFrom));
			RaisePropertyChanged(nameof(UnresolvedOnly));
			RaisePropertyChanged(nameof(CurrentDocumentOnly));
			RaisePropertyChanged(nameof(IsDefault));
			RaisePropertyChanged(nameof(IsFilterEnabled));
			RaisePropertyChanged(nameof(IsComments20Supported));
		}

		public bool IsComments20Supported
		{
			get { return commentProvider?.IsComments20FeatureSupported ?? false; }
		}
	}
}
