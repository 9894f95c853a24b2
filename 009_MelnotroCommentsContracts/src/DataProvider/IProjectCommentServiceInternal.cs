/*
 * Declares the per-project comment service contract built on CommentThread and Comment models. It
 * holds the project info, the selected thread, filter and document visibility state, and loading
 * flags, and it raises events when the threads, the selection, the filter or document visibility
 * change. It has two kinds of entry point for changes. The async Create, Update and Delete methods
 * take model objects. The synchronous On methods and the FromRepositoryAsync methods take thread
 * models or thread and comment guids.
 */
namespace Melnotro.Comments.Contracts.DataProvider
{
    using Melnotro.Comments.Contracts.Events;
    using Model;
    using Services;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IProjectCommentServiceInternal
    {
        event EventHandler<NotifyThreadChangedEventArgs> ThreadChanged;
        event EventHandler<SelectedThreadArgs> SelectedThreadChanged;
        event EventHandler<ShowCommentsOnDocumentEventArgs> ShowCommentsOnDocumentChanged;
        event EventHandler<FilterChangedEventArgs> FilterChanged;
        IProjectInfo ProjectInfo { get; }
        /// <summary>
        /// Both overloads take a force flag that defaults to false, and the second limits the
        /// result to one document's unique id.
        /// </summary>
        Task<ICollection<CommentThread>> GetCommentThreads(bool force = false);
        Task<ICollection<CommentThread>> GetCommentThreads(string documentUniqueId, bool force = false);
        /// <summary>
        /// Unlike the listing overloads, this lookup is synchronous and takes only a thread id.
        /// </summary>
        CommentThread GetCommentThread(string threadId);
        CommentThread SelectedThread { get; set; }
        void Reset();
        bool IsLoaded { get; }
        bool IsComments20FeatureSupported { get; }
        UserSettings CommentsFilter { get; }
        /// <summary>Whether the comments filter is on (CommentsFilter.IsFilterEnabled).</summary>
        bool FilterEnabled { get; set; }

        void OnAddDocumentToProject(string documentId);
        void OnRemoveDocumentFromProject(string documentId);
        bool ShowCommentsOnDocument { get; set; }

        Task<CommentThread> CreateCommentThreadAsync(CommentThread thread);
        Task UpdateCommentThreadAsync(CommentThread thread);
        Task DeleteCommentThreadAsync(CommentThread thread);
        /// <summary>
        /// Takes a thread guid and raw text instead of a Comment, and its task returns no comment.
        /// </summary>
        Task CreateCommentAsync(string threadGuid, string commentText, IEnumerable<Mention> mentions);
        Task UpdateCommentAsync(Comment comment, IEnumerable<Mention> mentions);
        Task DeleteCommentAsync(Comment comment);

        void OnCreateCommentThread(CommentThread thread);
        void OnUpdateCommentThread(CommentThread changedThread);
        void OnDeleteCommentThread(CommentThread deletedThread);

        void OnCreateComment(CommentThread thread, Comment newComment);
        void OnDeleteComment(string threadGuid, string commentGuid);

        Task AddCommentFromRepositoryAsync(string threadGuid, string commentGuid);
        Task UpdateCommentFromRepositoryAsync(string threadGuid, string commentGuid);
        Task UpdateCommentThreadFromReposytoryAsync(string threadGuid);
        Task UpdateCommentThreadStatusAsync(CommentThread thread);
        IEnumerable<string> GetUserIDs();
        void SetActiveDocumentID(string documentUniqueId);
        Task<Byte[]> GetDesignScreenshotAsync(string screenshotUrl);
        /// <summary>
        /// Takes one thread and answers with a bool, so callers can test threads one at a time.
        /// </summary>
        bool Filter(CommentThread thread);
    }
}
