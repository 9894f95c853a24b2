/*
 * Keeps a table of comment state for each open document, grouped by project, and passes events
 * from each project's comment provider on to its own listeners. A document is registered lazily
 * through GetDocumentStates. The first document of a project fetches that project's provider from
 * the comment service, stores it beside a new CommentedDocuments table and subscribes to its three
 * events. Removing a project's last document, or unregistering the project or everything,
 * unsubscribes the provider and drops the entry. CommentedDocumentStates is the mutable holder
 * that callers read and write; the observer only creates and finds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Helpers;

namespace Melnotro.Comments.ServerModule.DocumentComments
{
    /// <summary>
    /// This class observers the documents opened with comments
    /// Register / Unregister happens when the document opens or closes
    /// It provides a state storage for the documents.
    /// </summary>
    internal class CommentDocumentObserver
    {
        private readonly ICommentServiceInternal commentService;
        /// <summary>
        /// Keyed by project: Item1 is the provider this observer subscribed to for that project,
        /// Item2 is its document table. Entries are added together with a subscription and removed
        /// together with an unsubscription.
        /// </summary>
        private readonly Dictionary<IProjectInfo, Tuple<IProjectCommentServiceInternal, CommentedDocuments>> documents = new Dictionary<IProjectInfo, Tuple<IProjectCommentServiceInternal, CommentedDocuments>>();

        public CommentDocumentObserver(ICommentServiceInternal commentService)
        {
            this.commentService = commentService;
        }

        private void SubscribeProvider(IProjectCommentServiceInternal provider)
        {
            provider.ThreadChanged += ThreadChangedHandler;
            provider.ShowCommentsOnDocumentChanged += ShowCommentsOnDocumentHandler;
            provider.FilterChanged += FilterChangedHandler;
        }

        private void UnsubscribeProvider(IProjectCommentServiceInternal provider)
        {
            provider.ThreadChanged -= ThreadChangedHandler;
            provider.ShowCommentsOnDocumentChanged -= ShowCommentsOnDocumentHandler;
            provider.FilterChanged -= FilterChangedHandler;
        }

        public event EventHandler<NotifyThreadChangedEventArgs> ThreadChangedEvent;
        /// <summary>
        /// The original sender is forwarded unchanged, so listeners see the provider as sender, not
        /// this observer.
        /// </summary>
        private void ThreadChangedHandler(object sender, NotifyThreadChangedEventArgs args)
        {
            ThreadChangedEvent?.Invoke(sender, args);
        }

        public event EventHandler<ShowCommentsOnDocumentEventArgs> ShowCommentsOnDocumentEvent;
        private void ShowCommentsOnDocumentHandler(object sender, ShowCommentsOnDocumentEventArgs args)
        {
            ShowCommentsOnDocumentEvent?.Invoke(sender, args);
        }

        public event EventHandler<FilterChangedEventArgs> FilterChangedEvent;
        private void FilterChangedHandler(object sender, FilterChangedEventArgs args)
        {
            FilterChangedEvent?.Invoke(sender, args);
        }

        // The idea is the following:
        // The provider are user-scoped; It can be shared between projects; Less provider objects - better
        // The structure are project's based, need to keep them separated, because we need to know the project scope (embedded-free files)
        private bool GetProviderDocuments(IProjectInfo projectInfo, out IProjectCommentServiceInternal provider, out CommentedDocuments projectDocuments)
        {
            if (documents.TryGetValue(projectInfo, out var projectItem))
            {
                provider = projectItem.Item1;
                projectDocuments = projectItem.Item2;
                return true;
            }

            // Both outputs are null when the project has no entry, so callers can test either one
            // or the return value.
            provider = null;
            projectDocuments = null;
            return false;
        }

        private IProjectCommentServiceInternal GetProjectProvider(IProjectInfo projectInfo)
        {
            return GetProviderDocuments(projectInfo, out var provider, out _) ? provider : null;
        }

        private CommentedDocuments GetProjectDocuments(IProjectInfo projectInfo)
        {
            return GetProviderDocuments(projectInfo, out _, out var projectDocuments) ? projectDocuments : null;
        }

        /// <summary>
        /// Only reached from GetDocumentStates after a lookup missed. For a known project it adds
        /// the document to the existing table; otherwise it creates the project entry first.
        /// </summary>
        private CommentedDocumentStates RegisterDocument(IDocumentInfo document)
        {
            var projectDocuments = GetProjectDocuments(document.Project);
            if (projectDocuments != null)
            {
                return projectDocuments.GetOrAdd(document);
            }
            
            // new project documents
            var provider = commentService.GetProvider(document.Project);
            projectDocuments = new CommentedDocuments();
            // The provider is requested from the service only when the project has no entry, so
            // one project is subscribed at most once per entry lifetime.
            documents.Add(document.Project, Tuple.Create(provider, projectDocuments));

            SubscribeProvider(provider);
            // Add rather than GetOrAdd is enough here, because the table was just created empty.
            return projectDocuments.Add(document);
        }

        public void UnregisterDocument(IDocumentInfo document)
        {
            // A document of an unknown project is ignored.
            if (GetProviderDocuments(document.Project,out var provider, out var projectDocs))
            {
                projectDocs.Remove(document);
                // When the last document closes, the provider is released and the project
                // forgotten; the next document of that project goes through the new-project path
                // again.
                if (projectDocs.IsEmpty)
                {
                    UnsubscribeProvider(provider);
                    documents.Remove(document.Project);
                }
            }
        }

        /// <summary>
        /// Drops the states of all of the project's documents at once, however many are still
        /// registered.
        /// </summary>
        public void UnregisterProject(IProjectInfo projectInfo)
        {
            if (documents.TryGetValue(projectInfo, out var item))
            {
                UnsubscribeProvider(item.Item1);
                documents.Remove(projectInfo);
            }
        }

        public void UnregisterAll()
        {
            // The providers are copied into an array before Clear, because the lazy Select would
            // otherwise read values that Clear has already removed.
            var providers = documents.Values.Select(x => x.Item1).ToArray();

            documents.Clear();
            foreach (var provider in providers)
            {
                UnsubscribeProvider(provider);
            }
        }
        
        /// <summary>
        /// With registerIfNotFound false, an unknown document yields null; with true, the result is
        /// never null.
        /// </summary>
        public CommentedDocumentStates GetDocumentStates(IDocumentInfo document, bool registerIfNotFound)
        {   
            var projDocs = GetProjectDocuments(document.Project);
            var result = projDocs?.Get(document);

            if (result == null && registerIfNotFound)
            {
                result = RegisterDocument(document);
            }

            return result;
        }

        /// <summary>
        /// Searches every project's table, matching the id with CommonHelper.SameText and the
        /// project with Equals. It returns the first match or null. A null or empty id returns null
        /// without searching.
        /// </summary>
        public CommentedDocumentStates FindDocumentStates(IProjectInfo projectInfo, string documentId)
        {
            if (string.IsNullOrEmpty(documentId))
            {
                return null;
            }

            return
                documents.Values.SelectMany(value => value.Item2.Documents)
                    .FirstOrDefault(
                        cd =>
                            CommonHelper.SameText(documentId, cd.DocumentInfo.DocumentUniqueId) &&
                            Equals(cd.DocumentInfo.Project, projectInfo));
        }

        public IEnumerable<CommentedDocumentStates> GetProjectDocumentsStates(IProjectInfo projectInfo)
        {
            // For an unknown project, returns an empty sequence. Otherwise it returns the table's
            // live Values collection, which must not be enumerated while documents of that project
            // are added or removed.
            return GetProjectDocuments(projectInfo)?.Documents ?? Enumerable.Empty<CommentedDocumentStates>();
        }
    }

    /// <summary>
    /// Holds one project's documents, keyed by IDocumentInfo equality.
    /// </summary>
    internal class CommentedDocuments
    {
        private readonly Dictionary<IDocumentInfo, CommentedDocumentStates> documents = new Dictionary<IDocumentInfo, CommentedDocumentStates>();
        
        public CommentedDocumentStates Add(IDocumentInfo document)
        {
            var value = new CommentedDocumentStates(document);
            // Dictionary.Add throws on a duplicate document, so callers reach this only through
            // GetOrAdd or on a freshly created table.
            documents.Add(document, value);
            return value;
        }

        public CommentedDocumentStates Get(IDocumentInfo document)
        {
            // A missing document leaves value null, which is what is returned.
            documents.TryGetValue(document, out var value);
            return value;
        }

        public CommentedDocumentStates GetOrAdd(IDocumentInfo document)
        {
            var value = Get(document);
            return value ?? Add(document);
        }

        public void Remove(IDocumentInfo document)
        {
            // Removing an absent document is a no-op.
            if (Contains(document))
            {
                documents.Remove(document);
            }
        }

        public bool Contains(IDocumentInfo document)
        {
            return documents.ContainsKey(document);
        }

        public bool IsEmpty => documents.Count == 0;

        public IEnumerable<CommentedDocumentStates> Documents => documents.Values;
    }

    /// <summary>
    /// Both state properties start as null until a caller assigns them.
    /// </summary>
    internal class CommentedDocumentStates
    {
        public CommentedDocumentStates(IDocumentInfo documentInfo)
        {
            DocumentInfo = documentInfo;
        }

        public IDocumentInfo DocumentInfo { get; }

        public LocalDocumentCommentsState LocalDocumentCommentsState { get; set; }

        public CommentsState CommentsState { get; set; }
        
    }
    
}
