/*
 * Keeps a per-project, in-memory cache of comment threads keyed by thread Guid, loads it from a
 * remote comment repository on demand, and raises change events as threads and comments are
 * created, updated or deleted. Most remote operations first obtain a session id from the project
 * settings and quietly return when there is none. Writes that change the cache then call the
 * matching On... method, which updates the cache and raises ThreadChanged. The same On... methods
 * apply changes reported from elsewhere, and the ...FromRepositoryAsync methods fetch a single
 * thread or comment and apply it on the WPF dispatcher. Reads go through GetCommentThreads, which
 * lazily loads threads and the user's filter settings, then narrows the cache to the project's
 * current documents and the active filter.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.DataProvider.Serialization;
using Melnotro.Comments.Helpers;
using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
using Melnotro.Comments.Utils;
using Autofac;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Melnotro.Comments.DataProvider
{
    class ProjectCommentServiceInternal : IProjectCommentServiceInternal
    {
        private readonly IProjectInfo project;
        private readonly IDxpHelper dxpHelper;
        private readonly IEdpHelper edpHelper;
        private readonly IProjectSettings settings;
        /// <summary>
        /// Admits one loader at a time in GetCommentThreads; created with a count of one.
        /// </summary>
        private readonly SemaphoreSlim semaphore;
        /// <summary>
        /// Keyed by thread Guid with case-insensitive comparison, so "AB12" and "ab12" address the
        /// same entry. Holds threads for every document the server returns, including documents not
        /// currently in the project; project membership is applied when reading.
        /// </summary>
        private readonly ConcurrentDictionary<string, CommentThread> commentThreads;
        private readonly IComponentContext componentContext;
        /// <summary>
        /// Set only after a successful thread load; cleared by Reset and by a forced reload.
        /// </summary>
        private bool isCommentThreadLoaded;
        /// <summary>
        /// Created lazily and read only through GetOrCreateRepository; Reset sets it back to null.
        /// </summary>
        private ICommentRepository repository;
        private CommentThread selectedThread;
        /// <summary>
        /// Stays false while no session id is available, so the settings are requested again on the
        /// next load.
        /// </summary>
        private bool isFilterSettingsLoaded = false;

        private bool showCommentsOnDocument = true;
        /// <summary>
        /// Compared against thread document ids when the current-document-only filter is on; set by
        /// SetActiveDocumentID.
        /// </summary>
        private string activeDocumentUniqueId = string.Empty;

        public ProjectCommentServiceInternal(IProjectInfo project, IProjectSettings settings, IDxpHelper dxpHelper, IEdpHelper edpHelper, IComponentContext componentContext)
        {
            this.project = project;
            this.dxpHelper = dxpHelper;
            this.edpHelper = edpHelper;
            this.settings = settings;
            this.componentContext = componentContext;
            this.isCommentThreadLoaded = false;
            this.semaphore = new SemaphoreSlim(1, 1);
            this.commentThreads = new ConcurrentDictionary<string, CommentThread>(StringComparer.OrdinalIgnoreCase);
            this.CommentsFilter = new UserSettings();
            // Every change to a user setting is forwarded through CommentsFilter_FilterChanged.
            this.CommentsFilter.UserSettingChanged += CommentsFilter_FilterChanged;
        }

        private ICollection<CommentThread> Threads
        {
            get { return this.commentThreads.Values; }
        }

        /// <summary>
        /// Re-raises the setting change as FilterChanged. When the setting asks to be saved and the
        /// 2.0 feature set is available, it then sends the setting to the repository as a single
        /// DTO. Without a session id the event is still raised, but nothing is stored remotely.
        /// </summary>
        private void CommentsFilter_FilterChanged(object sender, UserSettingChangedEventArgs e)
        {
            FilterChanged?.Invoke(this, new FilterChangedEventArgs((UserSettings)sender, e.SettingName));

            if (e.SaveOnServer && this.IsComments20FeatureSupported)
            {
                var sessionId = settings.GetSessionId(project);
                if (string.IsNullOrEmpty(sessionId))
                    return;

                var dtoUserSetting = UserSettingsHelper.GetUserSettingDto(e.SettingName, e.Value);
                Repository.UpdateUserSetting(sessionId, project.ManagedProjectGUID, new DTOUserSetting[] { dtoUserSetting });
            }
        }

        public IProjectInfo ProjectInfo
        {
            get { return this.project; }
        }

        public event EventHandler<NotifyThreadChangedEventArgs> ThreadChanged;
        public event EventHandler<SelectedThreadArgs> SelectedThreadChanged;
        public event EventHandler<ShowCommentsOnDocumentEventArgs> ShowCommentsOnDocumentChanged;
        public event EventHandler<FilterChangedEventArgs> FilterChanged;

        /// <summary>
        /// Returns the cached repository or resolves a new one from the container, passing the
        /// service URL as the first constructor argument. When the project has no URL it returns
        /// null and caches nothing, so a later call tries again.
        /// </summary>
        private ICommentRepository GetOrCreateRepository()
        {
            if (this.repository != null)
            {
                return this.repository;
            }

            var url = this.settings.GetCommentServiceUrl(this.project);
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            this.repository = componentContext.Resolve<ICommentRepository>(new PositionalParameter(0, url));
            return this.repository;
        }

        private ICommentRepository Repository
        {
            get { return this.GetOrCreateRepository(); }
        }

        /// <summary>
        /// Returns threads for documents currently in the project that pass Filter, or null when no
        /// repository can be created. Threads and filter settings are loaded at most once unless
        /// force is set, and both loads run in parallel under the semaphore. The flags are checked
        /// again inside the lock, so a caller that waited behind a load skips whatever is already
        /// done.
        /// </summary>
        public async Task<ICollection<CommentThread>> GetCommentThreads(bool force = false)
        {
            if (this.Repository == null)
            {
                return null;
            }
            if (force)
            {
                // Forcing only clears the flag. Cached threads are then overwritten by Guid, and
                // entries absent from the new list stay in the cache.
                this.isCommentThreadLoaded = false;
            }
            if (!this.isCommentThreadLoaded || !isFilterSettingsLoaded)
            {
                await this.semaphore.WaitAsync();
                try
                {
                    var tasks = new List<Task>();

                    if (!isFilterSettingsLoaded)
                    {
                        tasks.Add(Task.Run(new Func<Task>(LoadCommentsFilterSettings)));
                    }

                    if (!this.isCommentThreadLoaded)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            CommentThread[] list = await this.DoGetCommentThreads();
                            // A null list (no session id or no server data) leaves the flag false,
                            // so the next call retries the load.
                            if (list != null)
                            {
                                foreach (CommentThread thread in list)
                                {
                                    this.commentThreads[thread.Guid] = thread;
                                }
                                this.isCommentThreadLoaded = true;
                            }
                        }));
                    }

                    await Task.WhenAll(tasks);
                }
                finally
                {
                    this.semaphore.Release();
                }
            }

            // Project membership is re-read on every call, so threads on documents removed from
            // the project drop out of the result without being evicted from the cache.
            var documents = edpHelper.GetProjectDocumentsIDs(ProjectInfo.ManagedProjectGUID);

            // Document ids match case-insensitively: a thread on "DOC1" is returned for a project
            // listing "doc1", provided Filter also accepts it.
            return this.Threads.Where(t => documents.Contains(t.DocumentUniqueId, StringComparer.OrdinalIgnoreCase) && Filter(t)).ToList();
        }

        /// <summary>
        /// Uses the same load and filtering as the overload above, narrowed to one document;
        /// returns null when no repository exists.
        /// </summary>
        public async Task<ICollection<CommentThread>> GetCommentThreads(string documentUniqueId, bool force = false)
        {
            var all = await this.GetCommentThreads(force);
            return all?.Where(t => string.Equals(t.DocumentUniqueId, documentUniqueId, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        public CommentThread SelectedThread
        {
            get { return this.selectedThread; }
            // Raises SelectedThreadChanged on every assignment, even when the same thread is set
            // again.
            set
            {
                this.selectedThread = value;
                this.RaiseSelectedThreadChanged(new SelectedThreadArgs(this.selectedThread));
            }
        }

        /// <summary>
        /// Drops the repository, the loaded flag and all cached threads, then raises a Reset
        /// change. Filter settings stay marked as loaded and are not requested again.
        /// </summary>
        public void Reset()
        {
            this.repository = null;
            this.isCommentThreadLoaded = false;
            this.commentThreads.Clear();
            this.RaiseThreadChanged(new NotifyThreadChangedEventArgs(NotifyThreadChangedAction.Reset));
        }

        public bool IsLoaded
        {
            get { return this.isCommentThreadLoaded; }
        }

        public bool ShowCommentsOnDocument
        {
            get { return this.showCommentsOnDocument; }
            // Only a real change raises ShowCommentsOnDocumentChanged.
            set
            {
                if (this.showCommentsOnDocument == value)
                {
                    return;
                }

                this.showCommentsOnDocument = value;
                this.RaiseShowCommentsOnDocumentChanged();
            }
        }

        public UserSettings CommentsFilter { get; }

        public bool FilterEnabled { get => CommentsFilter.IsFilterEnabled; set => CommentsFilter.IsFilterEnabled = value; }

        /// <summary>
        /// Fetches all threads of the project from the server and converts them, ordered by
        /// creation time. Returns null without a session id or when the server returns null.
        /// </summary>
        public async Task<CommentThread[]> DoGetCommentThreads()
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return null;
            }
            var dtoThreads = await this.Repository.GetCommentThreadsAsync(sessionId, this.project.ManagedProjectGUID, null);
            return ConvertCommentThreads(dtoThreads);
        }

        private CommentThread[] ConvertCommentThreads(List<DTOCommentThread> dtoThreads)
        {
            if (dtoThreads == null)
            {
                return null;
            }
            return dtoThreads.Select(this.ConvertCommentThread).OrderBy(t => t.CreatedAt).ToArray();
        }

        private CommentThread ConvertCommentThread(DTOCommentThread dtoThread) => CommentsFactory.CreateThread(dtoThread);

        protected virtual void RaiseThreadChanged(NotifyThreadChangedEventArgs args) => this.ThreadChanged?.Invoke(this, args);

        protected virtual void RaiseSelectedThreadChanged(SelectedThreadArgs args) => this.SelectedThreadChanged?.Invoke(this, args);

        private void RaiseShowCommentsOnDocumentChanged() => this.ShowCommentsOnDocumentChanged?.Invoke(this, new ShowCommentsOnDocumentEventArgs(showCommentsOnDocument));

        public CommentThread GetCommentThread(string threadId)
        {
            this.commentThreads.TryGetValue(threadId, out CommentThread t);
            return t;
        }

        /// <summary>
        /// Sends the thread to the server, then swaps the locally built instance for the one the
        /// server returned. The local one is removed by its Guid, which raises a remove event if it
        /// was cached, and the returned one is added through OnCreateCommentThread. Returns null
        /// without a session id.
        /// </summary>
        public async Task<CommentThread> CreateCommentThreadAsync(CommentThread thread)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return null;
            }

            var newDtoThread = CommentsFactory.CreateDtoCommentThread(thread);
            var dtoThread = await Repository.CreateCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, newDtoThread);
            OnDeleteCommentThread(thread);
            var nativeThread = CommentsFactory.CreateThread(dtoThread);
            OnCreateCommentThread(nativeThread);
            return nativeThread;
        }

        /// <summary>
        /// Sends a JSON patch that always replaces Data and Type. AssignedTo and Drawing are
        /// included only with the 2.0 feature set, with null sent as an empty string. The local
        /// cache isn't changed here.
        /// </summary>
        public async Task UpdateCommentThreadAsync(CommentThread thread)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            var newDtoThread = CommentsFactory.CreateDtoCommentThread(thread);
            var patchDocument = new DTOJsonPatchDocument();
            patchDocument.ReplaceProperty("/Data", newDtoThread.Data);
            if (IsComments20FeatureSupported)
            {
                patchDocument.ReplaceProperty("/AssignedTo", newDtoThread.AssignedTo ?? "");
                patchDocument.ReplaceProperty("/Drawing", newDtoThread.Drawing ?? "");
            }
            // The Type value is looked up by the thread's Kind in the shared kind-to-string table.
            patchDocument.ReplaceProperty("/Properties/Type", Rt_Comments.Interfaces.Consts.cCommentThreadKindStrings[thread.Kind]);
            await Repository.UpdateCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, thread.Guid, patchDocument);
        }

        /// <summary>
        /// Under the 2.0 feature set a null mentions sequence becomes an empty array; otherwise
        /// mentions are sent as null. After the update, the comment is read back from the server so
        /// the cached copy holds the server's version.
        /// </summary>
        public async Task UpdateCommentAsync(Comment comment, IEnumerable<Mention> mentions)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            IEnumerable<DTOMentionOperation> mentionUpdates = null;
            if (IsComments20FeatureSupported)
            {
                mentionUpdates = mentions?.Select(m => CommentsFactory.CreateMentionOperation(m)) ?? Enumerable.Empty<DTOMentionOperation>();
            }
            await Repository.UpdateCommentAsync(sessionId, this.project.ManagedProjectGUID, comment.ThreadId, comment.Guid, comment.Text, mentionUpdates?.ToArray());

            await UpdateCommentFromRepositoryAsync(comment.ThreadId, comment.Guid);
        }

        public async Task DeleteCommentAsync(Comment comment)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            // Removes the comment remotely, then locally. The local step deletes the whole thread
            // from the cache if this was its last comment.
            await this.Repository.DeleteCommentAsync(sessionId, this.project.ManagedProjectGUID, comment.ThreadId, comment.Guid);
            OnDeleteComment(comment.ThreadId, comment.Guid);
        }

        public async Task DeleteCommentThreadAsync(CommentThread thread)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }
            // The cached thread is removed only after the server call completes; if the call
            // throws, the cache is untouched.
            await this.Repository.DeleteCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, thread.Guid);
            this.OnDeleteCommentThread(thread);
        }

        /// <summary>
        /// Adds the thread unless its Guid is already cached, in which case nothing happens. The
        /// thread is cached even when its document isn't in the project, but the Add event is
        /// raised only for project documents.
        /// </summary>
        public void OnCreateCommentThread(CommentThread thread)
        {
            if (this.commentThreads.TryAdd(thread.Guid, thread)
                && this.edpHelper.GetProjectDocumentsIDs(this.ProjectInfo.ManagedProjectGUID).Contains(thread.DocumentUniqueId, StringComparer.OrdinalIgnoreCase))
            {
                this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateAddChanged(new[] { thread }));
            }
        }

        /// <summary>
        /// Copies into the existing cached instance rather than replacing it, so holders of that
        /// instance see the new values. Threads not in the cache are ignored.
        /// </summary>
        public void OnUpdateCommentThread(CommentThread sourceThread)
        {
            if (this.commentThreads.TryGetValue(sourceThread.Guid, out CommentThread localThread))
            {
                localThread.CopyFrom(sourceThread);
                this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateUpdateChanged(new[] { localThread }, null));
            }
        }

        /// <summary>
        /// The out argument reassigns the parameter to the removed cached instance, so the event
        /// carries the object listeners already know. A Guid that isn't cached raises nothing.
        /// </summary>
        public void OnDeleteCommentThread(CommentThread thread)
        {
            if (this.commentThreads.TryRemove(thread.Guid, out thread))
            {
                this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateRemoveChanged(new[] { thread }));
            }
        }

        /// <summary>
        /// Appends the comment to the cached thread when it is known and raises an update only for
        /// project documents. An unknown thread gets the comment added and is then registered as a
        /// new thread.
        /// </summary>
        public void OnCreateComment(CommentThread thread, Comment newComment)
        {
            if (this.commentThreads.TryGetValue(thread.Guid, out CommentThread localThread))
            {
                localThread.AddComment(newComment);
                if (this.edpHelper.GetProjectDocumentsIDs(this.ProjectInfo.ManagedProjectGUID).Contains(thread.DocumentUniqueId, StringComparer.OrdinalIgnoreCase))
                {
                    this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateUpdateChanged(new[] { localThread }, null));
                }
            }
            else
            {
                thread.AddComment(newComment);
                this.OnCreateCommentThread(thread);
            }
        }

        /// <summary>
        /// Re-reads one comment from the server and replaces it in the cached thread; nothing is
        /// fetched when the thread isn't cached. The event is raised through the WPF dispatcher,
        /// which runs it on the UI thread.
        /// </summary>
        public async Task UpdateCommentFromRepositoryAsync(string threadGuid, string commentGuid)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            if (this.commentThreads.TryGetValue(threadGuid, out CommentThread updThread))
            {
                var dtoComment = await this.Repository.GetCommentAsync(sessionId, this.project.ManagedProjectGUID, threadGuid, commentGuid);
                var comment = CommentsFactory.CreateComment(dtoComment, threadGuid);
                updThread.UpdateComment(comment);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateUpdateChanged(new[] { updThread }, null));
                }));
            }
        }

        public void OnDeleteComment(string threadGuid, string commentGuid)
        {
            // When the thread Guid is empty or not cached, the owning thread is found by scanning
            // all cached threads for the comment.
            if (string.IsNullOrEmpty(threadGuid) || !commentThreads.TryGetValue(threadGuid, out CommentThread thread))
            {
                thread = Threads.FirstOrDefault(t => t.HasComment(commentGuid));
            }
            if (thread != null)
            {
                thread.RemoveComment(commentGuid);
                // Removing the last comment deletes the thread from the cache and raises a remove
                // event instead of an update.
                if (!thread.Comments.Any())
                {
                    this.OnDeleteCommentThread(thread);
                }
                else
                {
                    this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateUpdateChanged(new[] { thread }, null));
                }
            }
        }

        /// <summary>
        /// The new comment is added to the cache only if its thread is cached. Mentions are handled
        /// the same way as in UpdateCommentAsync.
        /// </summary>
        public async Task CreateCommentAsync(string threadGuid, string commentText, IEnumerable<Mention> mentions)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }
            IEnumerable<DTOMentionOperation> mentionOperations = null;
            if (IsComments20FeatureSupported)
            {
                mentionOperations = mentions?.Select(m => CommentsFactory.CreateMentionOperation(m)) ?? Enumerable.Empty<DTOMentionOperation>();
            }
            var dtoComment = await this.Repository.AddCommentAsync(sessionId, this.project.ManagedProjectGUID, threadGuid, commentText, mentionOperations?.ToArray());
            if (this.commentThreads.TryGetValue(threadGuid, out CommentThread nativeThread))
            {
                Comment comment = CommentsFactory.CreateComment(dtoComment, threadGuid);
                this.OnCreateComment(nativeThread, comment);
            }
        }

        /// <summary>
        /// Applies a comment created elsewhere. For a cached thread it fetches only that comment;
        /// otherwise it fetches the whole thread as the server holds it and registers it. Cache
        /// changes and events run on the UI thread through the dispatcher.
        /// </summary>
        public async Task AddCommentFromRepositoryAsync(string threadGuid, string commentGuid)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            if (this.commentThreads.TryGetValue(threadGuid, out CommentThread thread))
            {
                var dtoComment = await this.Repository.GetCommentAsync(sessionId, this.project.ManagedProjectGUID, threadGuid, commentGuid);
                var comment = CommentsFactory.CreateComment(dtoComment, threadGuid);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { this.OnCreateComment(thread, comment); }));
            }
            else
            {
                var dtoThread = await this.Repository.GetCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, threadGuid);
                thread = this.ConvertCommentThread(dtoThread);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { this.OnCreateCommentThread(thread); }));
            }
        }

        /// <summary>
        /// Fetches the thread from the server and merges it into the cached instance on the UI
        /// thread. If the thread isn't cached, OnUpdateCommentThread ignores it.
        /// </summary>
        public async Task UpdateCommentThreadFromReposytoryAsync(string threadGuid)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }
            var dtoThread = await this.Repository.GetCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, threadGuid);
            var thread = this.ConvertCommentThread(dtoThread);
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { this.OnUpdateCommentThread(thread); }));
        }

        /// <summary>
        /// Patches only the status, sent as the enum's name; the cache isn't updated here.
        /// </summary>
        public async Task UpdateCommentThreadStatusAsync(CommentThread thread)
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }
            var patchDocument = new DTOJsonPatchDocument();
            patchDocument.ReplaceProperty("/Status", thread.Status.ToString());
            await Repository.UpdateCommentThreadAsync(sessionId, this.project.ManagedProjectGUID, thread.Guid, patchDocument);
        }

        /// <summary>
        /// Collects distinct non-empty user ids from all cached threads, including threads on
        /// documents outside the project. Returns an empty sequence until threads have been loaded.
        /// </summary>
        public IEnumerable<string> GetUserIDs()
        {
            if (!this.isCommentThreadLoaded)
            {
                return Enumerable.Empty<string>();
            }

            var set = new HashSet<string>();
            foreach (var thread in this.Threads)
            {
                set.UnionWith(GetThreadUsers(thread));
            }
            return set.Where(u => !string.IsNullOrEmpty(u));
        }

        /// <summary>
        /// Gathers the creator, modifier and assignee of the thread and of each comment, plus every
        /// mention Guid. The set removes duplicates, and empty or null ids are dropped at the end.
        /// </summary>
        private IEnumerable<string> GetThreadUsers(CommentThread thread)
        {
            if (thread == null)
            {
                return Enumerable.Empty<string>();
            }
            var result = new HashSet<string>() { thread.CreatedBy, thread.ModifiedBy, thread.AssignedTo };
            if (thread.Comments?.Any() == true)
            {
                foreach (var comment in thread.Comments)
                {
                    result.Add(comment.CreatedByGuid);
                    result.Add(comment.ModifiedByGuid);

                    if (comment.Mentions?.Any() == true)
                    {
                        result.UnionWith(comment.Mentions.Select(m => m.MentionGuid));
                    }
                }
            }
            return result.Where(i => !string.IsNullOrEmpty(i));
        }

        /// <summary>
        /// Without a session id it returns early and leaves the flag false, so the next
        /// GetCommentThreads call tries again. Without the 2.0 feature set it marks the settings
        /// loaded without contacting the server and keeps the defaults; an empty server reply also
        /// keeps them.
        /// </summary>
        private async Task LoadCommentsFilterSettings()
        {
            var sessionId = this.settings.GetSessionId(this.project);
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            if (IsComments20FeatureSupported)
            {
                var userSettings = await Repository.GetUserSettingsAsync(sessionId, project.ManagedProjectGUID);
                if (userSettings != null && userSettings.Any())
                {
                    UserSettingsHelper.ApplyUserSettings(this.CommentsFilter, userSettings);
                }
            }
           
            isFilterSettingsLoaded = true;
        }

        /// <summary>
        /// Accepts every thread when filtering is off. Otherwise each enabled criterion must pass:
        /// current document only, unresolved only, and a user criterion that needs at least one of
        /// the thread's users to be in the chosen set. For example, with UnresolvedOnly set, a
        /// Resolved thread is rejected before users are checked.
        /// </summary>
        public bool Filter(CommentThread thread)
        {
            if (!CommentsFilter.IsFilterEnabled)
                return true;

            if (CommentsFilter.CurrentDocumentOnly && !string.Equals(thread.DocumentUniqueId, activeDocumentUniqueId, StringComparison.OrdinalIgnoreCase))
                return false;

            if (CommentsFilter.UnresolvedOnly && thread.Status == CommentThreadStatus.Resolved)
                return false;

            if (CommentsFilter.UserFrom != UsersFilter.None)
            {
                string[] filteredUserIds = null;
                switch (CommentsFilter.UserFrom)
                {
                    case UsersFilter.Me:
                        // The current user may have more than one id, so the ids are taken as an
                        // array.
                        filteredUserIds = dxpHelper.GetLoggedinUserIDs();
                        break;
                    case UsersFilter.AnotherUser:
                        filteredUserIds = new string[] { CommentsFilter.UserFromID };
                        break;
                }

                return GetThreadUsers(thread).Intersect(filteredUserIds).Any();
            }
            
            return true;
        }

        public void SetActiveDocumentID(string documentUniqueId)
        {
            this.activeDocumentUniqueId = documentUniqueId;
        }

        public async Task<byte[]> GetDesignScreenshotAsync(string screenshotUrl)
        {
            if (IsComments20FeatureSupported)
                return await Repository.GetDesignScreenshotAsync(screenshotUrl);

            return null;
        }

        /// <summary>
        /// True for projects shared with the current user; otherwise decided by whether the vault
        /// supports the comments feature.
        /// </summary>
        public bool IsComments20FeatureSupported
        {
            get => ProjectInfo?.IsSharedWithMe == true || dxpHelper.IsVaultFeatureSupported(dxpHelper.CommentsFeatureName);
        }

        /// <summary>
        /// Threads on a newly added document are already cached, since loading keeps every thread,
        /// so they are announced as added without a server call. Does nothing before the first
        /// load.
        /// </summary>
        public void OnAddDocumentToProject(string documentId)
        {
            if (!isCommentThreadLoaded)
            {
                return;
            }

            var addedThreads = Threads.Where(t => CommonHelper.SameText(t.DocumentUniqueId, documentId)).ToArray();
            if (addedThreads.Any())
            {
                this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateAddChanged(addedThreads));
            }
        }

        /// <summary>
        /// Announces the document's threads as cleared but keeps them cached, so adding the
        /// document again can announce them again.
        /// </summary>
        public void OnRemoveDocumentFromProject(string documentId)
        {
            if (!isCommentThreadLoaded)
            {
                return;
            }

            var removedThreads = Threads.Where(t => CommonHelper.SameText(t.DocumentUniqueId, documentId)).ToArray();
            if (removedThreads.Any())
            {
                this.RaiseThreadChanged(NotifyThreadChangedEventArgs.CreateDocumentClearedArgs(documentId, removedThreads));
            }
        }
    }
}
