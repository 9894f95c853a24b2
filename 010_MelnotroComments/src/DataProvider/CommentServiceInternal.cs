/*
 * Keeps one lazily built comment service per project, keyed by the project's managed GUID, and
 * tracks which project is current. Providers are resolved through Autofac with the project and a
 * settings instance, and are built only when first read. When the portal connection drops,
 * providers that are already built and shared with me are reset; when the server connection drops,
 * the other built providers are reset. Setting a different current project raises
 * CurrentProjectChanged with the old and new values.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.DataProvider.Notifications;
using Autofac;

namespace Melnotro.Comments.DataProvider
{
    internal class CommentServiceInternal : ICommentServiceInternal
    {
        /// <summary>
        /// The Lazy wrapper lets an entry be stored in the cache before the project service behind
        /// it is built.
        /// </summary>
        private readonly ConcurrentDictionary<string, Lazy<IProjectCommentServiceInternal>> providers;
        private readonly IComponentContext componentContext;
        private readonly NotificationHandler notificationHandler;
        private IProjectInfo currentProject;
        public event EventHandler<CurrentProjectChangedArgs> CurrentProjectChanged;

        public CommentServiceInternal(IComponentContext componentContext, ICommentAppService commentAppService)
        {
            this.componentContext = componentContext;
            this.providers = new ConcurrentDictionary<string, Lazy<IProjectCommentServiceInternal>>();

            commentAppService.ServerConnectionChanged += ServerConnectionChangeHandler;
            commentAppService.PortalConnectionChanged += PortalConnectionChangeHandler;

            // This service is passed as the handler's first constructor argument, and the handler
            // then receives server notifications.
            notificationHandler = componentContext.Resolve<NotificationHandler>(new PositionalParameter(0, this));
            commentAppService.RegisterNotificationHandlerForServer(notificationHandler.HandleNotification);
        }

        private void PortalConnectionChangeHandler(object sender, ConnectionChangedArgs args)
        {
            if (args.IsConnected)
            {
                return;
            }

            // A lost portal connection affects only projects shared with me.
            ResetProjectCommentService(true);
        }

        private void ServerConnectionChangeHandler(object sender, ConnectionChangedArgs args)
        {
            if (args.IsConnected)
            {
                return;
            }

            // A lost server connection affects only projects that are not shared with me.
            ResetProjectCommentService(false);
        }

        public void DestroyProvider(IProjectInfo project)
        {
            // Removing an unknown GUID does nothing.
            providers.TryRemove(project.ManagedProjectGUID, out _);
            if (string.Equals(project.ManagedProjectGUID, CurrentProject?.ManagedProjectGUID))
            {
                // The setter is used here so that listeners get a change event from the removed
                // project to null.
                CurrentProject = null;
            }
        }

        public IProjectInfo CurrentProject
        {
            get => currentProject;
            set
            {
                // The static Equals handles null on either side, and setting the same project
                // again raises nothing.
                if (!Equals(currentProject, value))
                {
                    // The args are built before the assignment so that they still capture the old
                    // project.
                    var arg = new CurrentProjectChangedArgs(currentProject, value);
                    currentProject = value;
                    RaiseCurrentProjectChanged(arg);
                }
            }
        }

        /// <summary>
        /// A null project or an empty GUID gives null. The argument DoGetProvider(project) is
        /// evaluated on every call, so settings are resolved even when the key already exists; that
        /// new Lazy is then discarded unbuilt.
        /// </summary>
        public IProjectCommentServiceInternal GetProvider(IProjectInfo project) 
            => string.IsNullOrEmpty(project?.ManagedProjectGUID) 
                ? null 
                : providers.GetOrAdd(project.ManagedProjectGUID, DoGetProvider(project)).Value;

        public IProjectCommentServiceInternal GetProvider(string projectGuid) 
            => providers.TryGetValue(projectGuid, out Lazy<IProjectCommentServiceInternal> provider) ? provider.Value : null;

        /// <summary>
        /// Reading Value builds the provider if it was cached but not yet created, and it is
        /// returned only when it reports IsLoaded.
        /// </summary>
        public IProjectCommentServiceInternal GetLoadedProjectCommentService(string managedProjectId) 
            => providers.TryGetValue(managedProjectId, out Lazy<IProjectCommentServiceInternal> provider) && provider.Value.IsLoaded 
                ? provider.Value 
                : null;

        private Lazy<IProjectCommentServiceInternal> DoGetProvider(IProjectInfo project)
        {
            var projSettings = componentContext.Resolve<IProjectSettings>();
            return new Lazy<IProjectCommentServiceInternal>(() =>
                componentContext.Resolve<IProjectCommentServiceInternal>(new NamedParameter("project", project), new NamedParameter("settings", projSettings)));
        }

        private void RaiseCurrentProjectChanged(CurrentProjectChangedArgs arg) => CurrentProjectChanged?.Invoke(this, arg);

        private void ResetProjectCommentService(bool sharedWithMe)
        {
            // The IsValueCreated filter stops unbuilt providers from being constructed just to be
            // reset.
            foreach (var provider in providers.Values.Where(k => k.IsValueCreated && k.Value.ProjectInfo.IsSharedWithMe == sharedWithMe))
            {
                provider.Value.Reset();
            }
        }
    }
}
