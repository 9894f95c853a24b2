using System;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.ServerModule.DocumentComments;

namespace Melnotro.Comments.ServerModule.Adapters
{
    /// <summary>
    /// Joins comment threads and open documents: keeps the documents open with comments, tells the
    /// project's comments which document is active, and asks the active document view to place
    /// comments and freehand drawings (the placing itself is the document's).
    /// </summary>
    internal class CommentDocumentService : ICommentDocumentService
    {
        private readonly ICommentServiceInternal commentService;
        private readonly IDxpHelper dxpHelper;
        private readonly CommentDocumentObserver observer;

        public CommentDocumentService(ICommentServiceInternal commentService, IDxpHelper dxpHelper)
        {
            this.commentService = commentService;
            this.dxpHelper = dxpHelper;
            observer = new CommentDocumentObserver(commentService);
        }

        public event EventHandler<DrawingItemPlaceProcessEventArgs> DrawingItemPlaceProcessEvent;
        public event EventHandler<DocumentNameChangedEventArgs> DocumentNameChanged;
        public event EventHandler<DocumentActivatedEventArgs> DocumentActivated;

        public void RaiseDrawingItemPlaceProcessEvent(DrawingItemPlaceProcessEventArgs args) => DrawingItemPlaceProcessEvent?.Invoke(this, args);

        public void SetActiveCommentThread(string managedProjectGuid, CommentThread thread, bool showPopup)
        {
            var provider = commentService.GetProvider(managedProjectGuid);
            if (provider == null)
                return;

            provider.SelectedThread = thread;
            if (showPopup && thread != null)
                dxpHelper.SendCommandToCurrentView("ShowCommentThread", "ThreadId=" + thread.Guid);
        }

        /// <summary>A thread placed but never posted (new) is dropped from its project's comments.</summary>
        public void ReleaseTemporaryThreadIfNeeded(string threadId)
        {
            if (string.IsNullOrEmpty(threadId))
                return;

            var provider = commentService.GetProvider(commentService.CurrentProject);
            var thread = provider?.GetCommentThread(threadId);
            if (thread?.IsNew == true)
                provider.OnDeleteCommentThread(thread);
        }

        public void DoPlaceComment() => dxpHelper.SendCommandToCurrentView("PlaceComment", string.Empty);

        public void DoAddFreehand(CommentThread thread) => dxpHelper.SendCommandToCurrentView("PlaceCommentFreehand", "ThreadId=" + thread?.Guid);

        public void RemoveFreehandFromThread(CommentThread thread) => dxpHelper.SendCommandToCurrentView("RemoveCommentFreehand", "ThreadId=" + thread?.Guid);

        public void HandleDocumentActivating(IDocumentInfo documentInfo)
        {
            if (documentInfo.Project != null)
            {
                observer.GetDocumentStates(documentInfo, true);
                commentService.GetProvider(documentInfo.Project)?.SetActiveDocumentID(documentInfo.DocumentUniqueId);
            }

            DocumentActivated?.Invoke(this, new DocumentActivatedEventArgs(documentInfo.DocumentUniqueId));
        }

        public void HandleDocumentClosed(IDocumentInfo documentInfo)
        {
            if (documentInfo.Project != null)
                observer.UnregisterDocument(documentInfo);
        }

        /// <summary>A closing project's documents and comments are forgotten.</summary>
        public void HandleProjectClosing(IProjectInfo projectInfo)
        {
            if (projectInfo == null)
                return;

            observer.UnregisterProject(projectInfo);
            commentService.DestroyProvider(projectInfo);
        }
    }
}
