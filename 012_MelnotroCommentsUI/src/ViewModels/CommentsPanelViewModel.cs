/*
 * The view model behind a comments panel. It follows document, project and connection events,
 * loads comment threads for the current project through a per-project provider, and exposes them
 * as a grouped, sorted view together with a ConnectionState that tells the panel what to show.
 * When the project changes, LoadComments detaches from the old provider, gets a new one,
 * subscribes to its thread and filter events, then fetches threads asynchronously; later provider
 * events add, remove or update single thread view models in place. The fields projectInfo and
 * projectCommentProvider are the shared state that nearly every handler reads, and LoadComments
 * sets them before any thread is resolved.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Models;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Autofac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace Melnotro.Comments.UI.ViewModels
{
    /// <summary>
    /// Holds the thread list for one project at a time; its three provider handlers are moved from
    /// provider to provider as the project changes.
    /// </summary>
    public class CommentsPanelViewModel : NotifyPropertyChangedBase
    {
        private readonly IComponentContext container;
		private readonly IDxpHelper dxpHelper;
		private readonly IEdpHelper edpHelper;
		private readonly ICommentServiceInternal commentServiceInternal;
		private readonly ICommentDocumentService commentDocumentService;
		private readonly ICommentAppService commentAppService;        

		/// <summary>
		/// Both are set by LoadComments; the provider can be null when the service returns none for
		/// the project.
		/// </summary>
		private IProjectInfo projectInfo = null;
		private IProjectCommentServiceInternal projectCommentProvider = null;

		private CommentThreadViewModel selectedThread = null;
		private bool isBusy = false;
		private bool showCommentsOnDocument = true;
        /// <summary>
        /// Filled by WorkspaceConnections on first read; the shown code never resets it, so that
        /// first result is reused afterwards.
        /// </summary>
        private WorkspaceConnectionViewModel[] workspaceConnections = null;

        public CommentsPanelViewModel(
            IComponentContext container, 
            IDxpHelper dxpHelper,
            IEdpHelper edpHelper,
            ICommentServiceInternal commentServiceInternal, 
            ICommentAppService commentAppService,
            ICommentDocumentService commentDocumentService)
        {
            this.commentDocumentService = commentDocumentService;
            commentDocumentService.DocumentNameChanged += CommentDocumentService_DocumentNameChanged;
            commentDocumentService.DocumentActivated += CommentDocumentService_DocumentActivated;
			this.container = container;
			this.dxpHelper = dxpHelper;
			this.edpHelper = edpHelper;
            this.commentServiceInternal = commentServiceInternal;
            this.commentServiceInternal.CurrentProjectChanged += CommentServiceInternal_OnProjectChanged;
            this.commentAppService = commentAppService;
            this.commentAppService.PortalConnectionChanged += AppService_OnAccountConnectionChaged;
            this.commentAppService.ServerConnectionChanged += AppService_OnAccountConnectionChaged;

            FilterViewModel = this.container.Resolve<FilterPopupViewModel>();

            Threads = new ObservableCollectionEx<CommentThreadViewModel>();
            // The default view is grouped by document name and sorted by document order, then by
            // last change newest first, then by thread number; e.g. two threads in one document
            // with the same last change are ordered by their numbers.
            ThreadsViewSource = CollectionViewSource.GetDefaultView(Threads);
            ThreadsViewSource.GroupDescriptions.Add(new PropertyGroupDescription(CommentThreadViewModel.DocumentNamePropertyName));
            ThreadsViewSource.SortDescriptions.Add(
                new SortDescription(CommentThreadViewModel.DocumentOrderPropertyName, ListSortDirection.Ascending));
            ThreadsViewSource.SortDescriptions.Add(
                new SortDescription(CommentThreadViewModel.LastChangesPropertyName, ListSortDirection.Descending));
            ThreadsViewSource.SortDescriptions.Add(
                new SortDescription(CommentThreadViewModel.ThreadNumberPropertyName, ListSortDirection.Ascending));

            LearnMoreCommand = new RelayCommand<object>(OnLearnMore);
            SignInCommand = new SimpleCommand(OnSignIn);
            SignUpCommand = new SimpleCommand(OnSignUp);
            CreateWorkspaceCommand = new SimpleCommand(OnCreateWorkspace);
            MakeAvailableOnlineCommand = new SimpleCommand(OnMakeAvailableOnline);
            SelectThreadCommand = new RelayCommand<object>(OnThreadSelected);
            // This command can run only while State reports Connected.
            AddCommentThreadCommand = new SimpleCommand(AddCommentThread, () => State == ConnectionState.Connected);
            DeleteCommentThreadCommand = new SimpleCommand(DeleteCommentThread);
		}

        /// <summary>
        /// Forwards the update timer tick to each thread view model so each can refresh itself.
        /// </summary>
        public void OnUpdateTimerElapsed()
        {
            foreach (var ctvm in Threads)
            {
                ctvm.OnUpdateTimerElapsed();
            }
        }

        public ICollectionView ThreadsViewSource { get; }

        public ObservableCollectionEx<CommentThreadViewModel> Threads { get; }

        private void CommentDocumentService_DocumentNameChanged(
            object sender, 
            DocumentNameChangedEventArgs e)
        {
            // Renames every loaded thread that belongs to the renamed document, so its group
            // header follows the new name.
            var threads = Threads.Where(t => t.DocumentID.Equals(e.DocumentId));
            foreach (var thread in threads)
            {
                thread.DocumentName = e.NewName;
            }
        }

        private void CommentDocumentService_DocumentActivated(
            object sender,
            DocumentActivatedEventArgs e)
        {
            // Activation is ignored until a project and its provider have been loaded.
            if (projectCommentProvider is null ||
                projectInfo is null)
            {
                return;
            }
                
            // Null arguments or an empty id skip the provider update but still allow the reload
            // below.
            if (!string.IsNullOrEmpty(e?.DocumentId))
            {
                projectCommentProvider.SetActiveDocumentID(e.DocumentId);
            }

            // The list depends on the active document only when the filter is limited to the
            // current document, so only then is a reload needed.
            if (FilterViewModel.IsFilterEnabled && FilterViewModel.CurrentDocumentOnly)
            {
                ReloadComments();
            }
        }

        private void AppService_OnAccountConnectionChaged(object sender, ConnectionChangedArgs e)
        {
            // A reload happens only when a connection came up and a project is current; State is
            // re-evaluated in every case.
            if (e.IsConnected && commentServiceInternal.CurrentProject is not null)
            {
                LoadComments(commentServiceInternal.CurrentProject);
            }

            UpdateUIState();
        }
        
		private void CommentServiceInternal_OnProjectChanged(object sender, CurrentProjectChangedArgs e)
		{
            // A missing project or an empty GUID means no project, so the panel drops its
            // handlers, clears the list and resets its state.
            if (string.IsNullOrEmpty(e.NewProject?.ManagedProjectGUID))
            {
                DetachProviderHandlers();
				Threads.Clear();
                projectInfo = null;
                IsBusy = false;
                UpdateUIState();
                return;
            }

            // Reloads only for a different GUID; e.g. an old project of null and a new one of "X"
            // gives Equals(null) as false, so it loads, while reselecting "X" does nothing.
            if (!e.NewProject.ManagedProjectGUID.Equals(e.OldProject?.ManagedProjectGUID))
            {
                LoadComments(e.NewProject);
            }
        }

        /// <summary>
        /// Selects a CommentThread.
        /// </summary>
        /// <param name="threadID">thread id of the new thread</param>
        internal CommentThreadViewModel SelectThread(string threadID)
        {
            // The previous selection is unmarked first. If the match is new, it is still kept in
            // selectedThread but left unmarked and null is returned, as it is when no thread
            // matches.
            if (selectedThread is not null)
            {
                selectedThread.IsSelected = false;
            }
            selectedThread = Threads.FirstOrDefault(t => t.ThreadID.Equals(threadID, StringComparison.OrdinalIgnoreCase));
            if (selectedThread?.IsNew == false)
            {
                selectedThread.IsSelected = true;
                return selectedThread;
            }

            return null;
        }

        private void OnLearnMore(object path)
        {
            // The parameter is passed on as text, or as null when no path was given.
            dxpHelper.OpenA365LearnMorePage(path?.ToString(), Consts.LearMoreTag);
        }

		private void LoadComments(IProjectInfo projectInfo)
		{
			// Without a usable project GUID nothing is loaded and only the UI state is refreshed.
			if (projectInfo is null || string.IsNullOrWhiteSpace(projectInfo.ManagedProjectGUID))
			{
                UpdateUIState();
                return;
			}
            IsBusy = true;

            // Handlers must come off the old provider before the field is replaced, or the old
            // provider would keep calling into this panel.
            DetachProviderHandlers();

			this.projectInfo = projectInfo;
			projectCommentProvider = commentServiceInternal.GetProvider(this.projectInfo);
            // The filter is applied before the null check, so it also receives a null provider.
            FilterViewModel.ApplyFilter(projectCommentProvider);
			if (projectCommentProvider is null)
			{                
                UpdateUIState();
                IsBusy = false;
                return;
			}
			// Handlers are attached before loading, so changes raised during the fetch reach this
			// panel.
			projectCommentProvider.ThreadChanged += ProjectCommentProvider_ThreadChanged;
			projectCommentProvider.SelectedThreadChanged += ProjectCommentProvider_SelectedThreadChanged;
            projectCommentProvider.FilterChanged += ProjectCommentProvider_FilterChanged;

            DoLoadCommentThreads(projectCommentProvider);


		}

        /// <summary>
        /// Detaches this panel's handlers from the current provider, if there is one.
        /// </summary>
        private void DetachProviderHandlers()
        {
            if (projectCommentProvider is not null)
            {
                projectCommentProvider.ThreadChanged -= ProjectCommentProvider_ThreadChanged;
                projectCommentProvider.SelectedThreadChanged -= ProjectCommentProvider_SelectedThreadChanged;
                projectCommentProvider.FilterChanged -= ProjectCommentProvider_FilterChanged;
            }
        }

        private void ProjectCommentProvider_FilterChanged(
            object sender,
            FilterChangedEventArgs e)
        {
            // Reloads while filtering is on, or when the FilterEnabled setting itself changed, so
            // that turning the filter off also brings back the unfiltered list.
            if (FilterViewModel.IsFilterEnabled || e.SettingNameChanged.Equals(nameof(projectCommentProvider.FilterEnabled)))
            {
                RaisePropertyChanged(nameof(FilterText));
                ReloadComments();
            }
        }

        private void ReloadComments()
        {
            // Uses the current provider; if it has no project, DoLoadCommentThreads resets the
            // busy flag at once.
            IsBusy = true;
            DoLoadCommentThreads(projectCommentProvider);
        }

        /// <summary>
        /// Updates the view after the currently selected project's comments were changed.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">used for providing new and old comment threads</param>
        private void ProjectCommentProvider_ThreadChanged(object sender, NotifyThreadChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyThreadChangedAction.Add:
					// New threads whose document is not in the project's document map resolve to
					// null and are dropped. The batch is added with change events suppressed, and
					// the first one is selected through the typed overload, which only marks
					// selection and does not notify the document service.
					var threads = e.NewThreads.ToList();
                    var documentsInfo = edpHelper.GetProjectDocumentsOrdered(projectInfo.ManagedProjectGUID);
                    var vms = new List<CommentThreadViewModel>();
                    foreach (var thread in threads)
                    {  
                        var vm = ResolveCommentThread(thread, documentsInfo);
                        if (vm is not null)
                        {
                            vms.Add(vm);
                        }
                    }

					Threads.AddRangeSuppressChangeEvents(vms);
					OnThreadSelected(vms.FirstOrDefault());
					break;
				case NotifyThreadChangedAction.Remove:
					// Removal matches thread Guid against ThreadID ignoring case; ids not in the
					// list are skipped.
					foreach (var thread in e.OldThreads)
					{
						var vmToRemove = Threads.FirstOrDefault(t => t.ThreadID.Equals(thread.Guid, StringComparison.OrdinalIgnoreCase));

                        if (vmToRemove is not null)
                        {
                            Threads.Remove(vmToRemove);
                        }
					}
					break;
				case NotifyThreadChangedAction.Update:
					var updatedModels = e.NewThreads.ToList();
                    var documentsInfo2 = edpHelper.GetProjectDocumentsOrdered(projectInfo.ManagedProjectGUID);
					foreach (var thread in updatedModels)
					{
                        var vmToUpdate = Threads.FirstOrDefault(t => t.ThreadID.Equals(thread.Guid, StringComparison.OrdinalIgnoreCase));
                        if (vmToUpdate != null)
                        {
                            // A known thread that no longer passes the provider's filter is
                            // removed, otherwise it is updated in place; an unknown thread that
                            // now passes is resolved and added, e.g. after an edit makes it match.
                            if (!projectCommentProvider.Filter(thread))
                            {
                                Threads.Remove(vmToUpdate);
                            }
                            else
                            {
                                vmToUpdate.Update(thread);
                            }
						}
                        else if (projectCommentProvider.Filter(thread))
                        {
                            vmToUpdate = ResolveCommentThread(thread, documentsInfo2);
                            if (vmToUpdate is not null)
                            {
                                Threads.Add(vmToUpdate);
                            }
                        }
					}

					break;
				case NotifyThreadChangedAction.Clear:
					Threads.Clear();
					break;
			}
            // The filter's user list is refreshed after every kind of change.
            FilterViewModel.UpdateUsers(projectCommentProvider);

        }

        private void ProjectCommentProvider_SelectedThreadChanged(object sender, SelectedThreadArgs e)
		{
		}

		/// <summary>
		/// This method is async void, so every failure inside the try is caught here instead of
		/// reaching the caller.
		/// </summary>
		private async void DoLoadCommentThreads(IProjectCommentServiceInternal commentProvider)
		{
			if (commentProvider?.ProjectInfo is null)
			{
                IsBusy = false;
                UpdateUIState();
                return;
			}

            try
            {
                var threads = await commentProvider.GetCommentThreads(false);
                FilterViewModel.UpdateUsers(commentProvider);

                // projectInfo may have been replaced by another LoadComments during the await; the
                // stale result is dropped, and IsBusy and the UI state are left for the newer load
                // to reset.
                if (!commentProvider.ProjectInfo.Equals(projectInfo))
                {
                    //if the projects were changed, Load must be called again.
                    return;
                }

                if (threads is not null && threads.Any())
                {
                    // The display setting is taken from the provider only when it returned
                    // threads.
                    ShowCommentsOnDocument = commentProvider.ShowCommentsOnDocument;
                    RaisePropertyChanged(nameof(FilterText));
                    UpdateCommentThreads(threads);
                }
                else
                {
                    // A null or empty result clears the list.
                    Threads.Clear();
                }
            }
            catch (Exception)
            {
                // Any failure clears the busy flag and refreshes state, keeping whatever list was
                // shown.
                IsBusy = false;
                UpdateUIState();
                return;
            }
            UpdateUIState();
            IsBusy = false;
		}

        private void OnSignIn()
        {
            dxpHelper.ShowSignInDialog();
        }

        private void OnSignUp()
        {
            dxpHelper.ShowSignUpDialog();
        }

		private void OnCreateWorkspace()
		{
			dxpHelper.ShowCreateWorkspaceDialog();
        }

        /// <summary>
        /// State and IsOneWorkspaceAvailable are computed on read, so bindings see new values only
        /// after these notifications.
        /// </summary>
        internal void UpdateUIState()
        {
            RaisePropertyChanged(nameof(State));
            RaisePropertyChanged(nameof(IsOneWorkspaceAvailable));
        }

        private void OnMakeAvailableOnline()
        {
            // The dialog gets the type computed by ActiveWorkspaceConnectionType.
            dxpHelper.ShowMakeAvailableOnlineDialog(ActiveWorkspaceConnectionType);
        }

        private void DeleteCommentThread()
        {
        }

        private void AddCommentThread()
        {
            // Placing the comment is left to the document service; the new thread arrives later
            // through the provider's Add event.
            commentDocumentService.DoPlaceComment();
        }

        public ICommand LearnMoreCommand { get; }
        public ICommand SignInCommand { get; }

        public ICommand SignUpCommand { get; }

        public ICommand CreateWorkspaceCommand { get; }

        public ICommand MakeAvailableOnlineCommand { get; }
        public ICommand AddCommentThreadCommand { get; }
        public ICommand SelectThreadCommand { get; }
        public ICommand DeleteCommentThreadCommand { get; }


        public FilterPopupViewModel FilterViewModel { get; }

        /// <summary>
        /// Requires a loaded provider, since the setter writes the value through to it.
        /// </summary>
        public bool ShowCommentsOnDocument
        {
            get => showCommentsOnDocument;
            set
            {
                Set(ref showCommentsOnDocument, value);
                projectCommentProvider.ShowCommentsOnDocument = showCommentsOnDocument;
            }
        }

        /// <summary>
        /// The summary text is whatever FilterViewModel.ToString() returns.
        /// </summary>
        public string FilterText => FilterViewModel.ToString();

        public bool IsBusy
        {
            get => isBusy;
            set => Set(ref isBusy, value);
        }
        

        #region CommentViewModels

        /// <summary>
        /// Reads the project from the comment service rather than the projectInfo field, so it
        /// reflects the service's current project even before a load finishes.
        /// </summary>
        public ConnectionState State
        {
            get
            {
                var projectInfo = CurrentProjectInfo;

                // The free-documents project counts as no project: e.g. a logged-in user on it
                // gets NoProjectSelected.
                if (projectInfo is null ||
                    projectInfo.ManagedProjectGUID?.Equals(dxpHelper.GetFreeDocumentsProjectID(), StringComparison.OrdinalIgnoreCase) == true)
                {
                    return IsLoggedIn
                        ? ConnectionState.NoProjectSelected
                        : ConnectionState.NoLoggedIn;
                }

                // Shared projects need only a portal login.
                if (projectInfo is not null && projectInfo.IsSharedWithMe)
                {
                    return IsLoggedIn ? ConnectionState.Connected : ConnectionState.NoLoggedIn;
                }

                // With a server GUID, Connected requires a server connection to that same server,
                // compared ignoring case; e.g. a project on "A" while connected to "B" falls
                // through.
                if (!string.IsNullOrEmpty(projectInfo?.ServerGUID))
                {
                    if (IsConnectedToServer && string.Equals(ConnectedVaultGuid, projectInfo.ServerGUID, StringComparison.OrdinalIgnoreCase))
                    {
                        return ConnectionState.Connected;
                    }
                    else
                    {
                        // When not logged in, a known cloud workspace asks for login, while a
                        // vault or unknown server reports NotConnectionToWorkspace.
                        if (!IsLoggedIn)
                        {
                            var connectionInfo = GetWorkspaceConnectionInfo(projectInfo.ServerGUID);
                            if (connectionInfo?.Type == WorkspaceConnectionType.Cloud)
                            {
                                return ConnectionState.NoLoggedIn;
                            }
                        }
                        return ConnectionState.NotConnectionToWorkspace;
                    }
                }
                else
                {
                    // A project without a server GUID counts as local whenever any server
                    // connection is active.
                    if (IsConnectedToServer)
                    {
                        return ConnectionState.LocalProject;
                    }

                    if (!IsLoggedIn)
                    {
                        return ConnectionState.NoLoggedIn;
                    }

                    // A logged-in user with zero workspace connections gets NoWorkspace, otherwise
                    // NotConnectionToWorkspace.
                    return CloudWorkspacesCount == 0 ? ConnectionState.NoWorkspace : ConnectionState.NotConnectionToWorkspace;
                }
            }
        }

        internal void UpdateCommentThreads(ICollection<CommentThread> threads)
        {
            // The list is cleared first, so a missing project or null input leaves it empty.
            Threads.Clear();

            if (projectInfo is null || threads is null)
            {
                return;
            }

            // Creation order sets only the insertion order; the view's sort descriptions decide
            // what is displayed.
            var commentThreadModels = threads.OrderBy(t => t.CreatedAt).ToList();
            var allDocumentsInfo = edpHelper.GetProjectDocumentsOrdered(projectInfo.ManagedProjectGUID);

            foreach (var model in commentThreadModels)
            {
                var vm = ResolveCommentThread(model, allDocumentsInfo);
                if (vm is not null)
                {
                    Threads.Add(vm);
                }
            }
        }

        /// <summary>
        /// Returns null for a thread whose document is not in the map, and callers skip such
        /// threads.
        /// </summary>
        private CommentThreadViewModel ResolveCommentThread(CommentThread model, IDictionary<string, Tuple<string, int>> documentsInfo)
        {
            CommentThreadViewModel result = null;
            var documentId = model.DocumentUniqueId;
            // A thread without a document id is a project-level comment and is placed in the
            // project comments group.
            var isFreeComment = string.IsNullOrEmpty(documentId);
            Tuple<string, int> documentInfo = null;
            // Free comments get the order one past the document count, e.g. 4 in a project with
            // three documents, so they sort after the documents.
            if (isFreeComment || documentsInfo.TryGetValue(documentId, out documentInfo))
            {
                result = container.Resolve<CommentThreadViewModel>(
                                        new PositionalParameter(0, model),
                                        new PositionalParameter(1, isFreeComment ? new Tuple<string, int>(Consts.ProjectCommentsGroupName, documentsInfo.Count + 1) : documentInfo),
                                        new PositionalParameter(2, projectCommentProvider)
                                    );
            }

            return result;
        }

        private void OnThreadSelected(object obj)
		{
			// Only command parameters that are thread view models are handled; the selection is
			// marked before the document service is told.
			if (obj is CommentThreadViewModel model)
			{
				OnThreadSelected(model);
				var projectId = commentServiceInternal.CurrentProject?.ManagedProjectGUID;
                if (string.IsNullOrEmpty(projectId))
                {
                    return;
                }

                // The project id comes from the comment service; without one the thread stays
                // selected in the panel only.
                commentDocumentService.SetActiveCommentThread(
                    projectId,
                    selectedThread.GetData(), true);
			}
		}
		
		/// <summary>
		/// Only toggles IsSelected flags; passing null clears the selection.
		/// </summary>
		private void OnThreadSelected(CommentThreadViewModel model)
		{
			if (selectedThread != null)
			{
				selectedThread.IsSelected = false;

            }
			selectedThread = model;
            if (selectedThread != null)
            {
                selectedThread.IsSelected = true;

            }

        }

		#endregion

		#region Work with API - Internal

		/// <summary>
		/// These members read the services on every access and hold no cached values.
		/// </summary>
		private bool IsLoggedIn => commentAppService.IsActivePortalConnection;
        private bool IsConnectedToServer => commentAppService.IsActiveServerConnection;
        /// <summary>
        /// A null workspace list counts as zero.
        /// </summary>
        private int CloudWorkspacesCount => commentAppService.WorkspaceConnections?.Count() ?? 0;
        private IProjectInfo CurrentProjectInfo => commentServiceInternal.CurrentProject;
        private string ConnectedVaultGuid => commentAppService.ConnectedVauldGuid;

        private IWorkspaceConnectionInfo GetWorkspaceConnectionInfo(string serverGuid)
        {
            // Matches the id ignoring case; gives null when the list is null or nothing matches.
            return commentAppService.WorkspaceConnections?.FirstOrDefault(ws => ws.Id.Equals(serverGuid, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        /// <summary>
        /// True when the project resolves to a workspace connection or exactly one connection is
        /// known.
        /// </summary>
        public bool IsOneWorkspaceAvailable => ProjectWorkspaceConnection != null || WorkspaceConnections?.Length == 1;
        public WorkspaceConnectionViewModel[] WorkspaceConnections => workspaceConnections ?? (workspaceConnections = GetWorkspaces());

        private WorkspaceConnectionViewModel[] GetWorkspaces()
        {
            return commentAppService.WorkspaceConnections?.Select(ws => new WorkspaceConnectionViewModel(dxpHelper, ws, commentAppService)).ToArray();
        }

        public WorkspaceConnectionViewModel ProjectWorkspaceConnection
        {
            get
            {
                // A new view model is built on every read.
                var serverGuid = projectInfo?.ServerGUID;
                if(!string.IsNullOrEmpty(serverGuid))
                {
                    var connectionInfo = GetWorkspaceConnectionInfo(serverGuid);
                    if (connectionInfo is not null)
                    {
                        return new WorkspaceConnectionViewModel(dxpHelper, connectionInfo, commentAppService);
                    }
                    // Without a known connection, the server is treated as Cloud when the helper
                    // reports a workspace and the project is not shared with the user, else as
                    // Vault.
                    var type = dxpHelper.GetIsWorkspace(serverGuid) && projectInfo?.IsSharedWithMe == false
                        ? WorkspaceConnectionType.Cloud
                        : WorkspaceConnectionType.Vault;
                    // Falls back to the focused project's vault HRID when the server has none.
                    var hrid = dxpHelper.GetWorkspaceHRID(serverGuid) ?? dxpHelper.GetFocusedProjectVaultHRID();
                    return new WorkspaceConnectionViewModel(dxpHelper, commentAppService, serverGuid, hrid, type);
                }
                return null;
            }
        }

        public WorkspaceConnectionType ActiveWorkspaceConnectionType
        {
            get
            {
                // If the current connection is not a workspace, Local is returned when its guid
                // matches a known workspace connection, otherwise Vault.
                if (!dxpHelper.IsCurrentConnectionWorkspace())
                {
                    return GetWorkspaceConnectionInfo(dxpHelper.GetConnectedWorkspaceGuid()) is null
                        ? WorkspaceConnectionType.Vault
                        : WorkspaceConnectionType.Local;
                }
                return WorkspaceConnectionType.Cloud;
            }
        }

        public bool IsWorkspace => dxpHelper.IsCurrentConnectionWorkspace();        
    }
}
