/*
 * Ties comment threads to document handling. It raises events for drawing item placement, document
 * renaming and activation, and takes calls to set the active thread, place comments, add or remove
 * freehand on a thread, and handle document activation, document closing and project closing.
 */
namespace Melnotro.Comments.Contracts.Services
{
    using Melnotro.Comments.Contracts.Events;
    using System;
    using Model;

    public interface ICommentDocumentService
    {
        event EventHandler<DrawingItemPlaceProcessEventArgs> DrawingItemPlaceProcessEvent;
        /// <summary>
        /// C# lets only the declaring class raise an event, so this method lets outside callers
        /// trigger DrawingItemPlaceProcessEvent.
        /// </summary>
        void RaiseDrawingItemPlaceProcessEvent(DrawingItemPlaceProcessEventArgs args);
        event EventHandler<DocumentNameChangedEventArgs> DocumentNameChanged;
        event EventHandler<DocumentActivatedEventArgs> DocumentActivated;
        void SetActiveCommentThread(string managedProjectGuid, CommentThread thread, bool send);
        void ReleaseTemporaryThreadIfNeeded(string threadId);
        void DoPlaceComment();
        void DoAddFreehand(CommentThread thread);
        void RemoveFreehandFromThread(CommentThread thread);
        void HandleDocumentActivating(IDocumentInfo documentInfo);
        void HandleDocumentClosed(IDocumentInfo documentInfo);
        void HandleProjectClosing(IProjectInfo projectInfo);
    }
}
