/*
 * Base view model for comment objects that exposes the author's and the last modifier's profiles
 * as lazily loaded properties. Derived classes supply the two load methods, and the constructor
 * wraps them in LazyProperty instances. Those implementations can call LoadUserInfoAsync, which
 * fetches profile data through the user manager service for the current project. It then turns
 * that data into UserProfileViewModel instances resolved from the container.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Autofac;

namespace Melnotro.Comments.UI.Models
{
	public abstract class CommentObjectBaseViewModel : NotifyPropertyChangedBase
	{
        public LazyProperty<UserProfileViewModel> AuthorInfoLoader { get; }
        public LazyProperty<UserProfileViewModel> ModifiedByUserInfoLoader { get; }

        protected abstract Task<UserProfileViewModel> LoadModifiedbyUserInfo(CancellationToken arg);
        protected abstract Task<UserProfileViewModel> LoadAuthorUserInfo(CancellationToken arg);

        protected readonly IComponentContext Container;
        protected readonly IUserManagerService UserManagerService;
        protected readonly IProjectCommentServiceInternal ProjectCommentService;

		public CommentObjectBaseViewModel (IComponentContext container, IUserManagerService userManagerService, IProjectCommentServiceInternal projectCommentServiceInternal)
		{
            Container = container;
            UserManagerService = userManagerService;
            ProjectCommentService = projectCommentServiceInternal;

            // The abstract load methods are passed as delegates, so each load runs the derived
            // class's override.
            AuthorInfoLoader = new LazyProperty<UserProfileViewModel>(LoadAuthorUserInfo);
            ModifiedByUserInfoLoader = new LazyProperty<UserProfileViewModel>(LoadModifiedbyUserInfo);
        }

        protected async Task<UserProfileViewModel> LoadUserInfoAsync(CancellationToken cancelToken, string userID)
		{
			// Cancellation is checked only here, because the token is not passed to the service;
			// an empty ID or an already cancelled token returns null without a request.
			if (!string.IsNullOrEmpty (userID) && !cancelToken.IsCancellationRequested) {
				var users = await UserManagerService.GetUsersInfoByID (new[]{ userID }, ProjectCommentService.ProjectInfo);
				// Select is lazy, so view models are resolved only until one matches the ID; a
				// null result or no match yields null.
				var user = users?.Select (u => Container.Resolve<UserProfileViewModel> (new PositionalParameter (0, u))).FirstOrDefault (u => u.IsUser (userID));
				return user;
			}
			return null;
		}
	}
}
