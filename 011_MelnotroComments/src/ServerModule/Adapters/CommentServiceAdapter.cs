using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.Adapters
{
    /// <summary>
    /// The comment service the module hands to other servers (GetCommentService): a commented
    /// document's requests go to the comment dialogs, with the threads of the current project.
    /// </summary>
    internal class CommentServiceAdapter : ICommentService
    {
        private readonly ICommentServiceInternal commentService;
        private readonly ICommentUIService commentUIService;

        public CommentServiceAdapter(ICommentServiceInternal commentService, ICommentUIService commentUIService)
        {
            this.commentService = commentService;
            this.commentUIService = commentUIService;
        }

        /// <summary>The placed comment becomes a new thread of the current project, on the same document and area.</summary>
        public void ShowCreateThreadDialog(ICommentThreadGraphical argThread, int argX, int argY)
        {
            var thread = CommentThreadGraphical.CreateNew();
            thread.EntityId = commentService.CurrentProject?.ManagedProjectGUID;
            thread.DocumentUniqueId = argThread.GetDocumentUniqueId();
            thread.ObjectUniqueId = argThread.GetObjectUniqueId();
            thread.AreaLeft = argThread.GetAreaLeft();
            thread.AreaTop = argThread.GetAreaTop();
            thread.AreaRight = argThread.GetAreaRight();
            thread.AreaBottom = argThread.GetAreaBottom();
            thread.TextLeft = argThread.GetTextLeft();
            thread.TextTop = argThread.GetTextTop();
            thread.TextRight = argThread.GetTextRight();
            thread.TextBottom = argThread.GetTextBottom();
            commentUIService.ShowCreateThreadDialog(thread, argX, argY);
        }

        /// <summary>A thread the current project does not hold shows nothing.</summary>
        public void ShowCommentDialog(string argThreadId, int argX, int argY)
        {
            var thread = commentService.GetProvider(commentService.CurrentProject)?.GetCommentThread(argThreadId);
            if (thread != null)
                commentUIService.ShowCommentDialog(thread, argX, argY);
        }

        public void MoveActiveDialog(int argX, int argY) => commentUIService.MoveActiveDialog(argX, argY);

        public void CloseActiveDialog() => commentUIService.CloseActiveDialog();
    }
}
