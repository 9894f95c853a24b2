/*
 * Data object that exposes a comment drawing item's color and line size to the property grid.
 * Reads and writes go straight to the carrier. Removal, undo and redo are sent through the
 * carrier's command executor. When there is no executor, each Can method returns false and each
 * action does nothing.
 */
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
    internal abstract class CommentDrawingItemDataObject<T> : BaseCommentsDataObject<T> where T : ICommentDrawingItemCarrier
    {
        public CommentDrawingItemDataObject(T parentObject)
            : base(parentObject)
        {
        }

        public uint Color
        {
            get => ParentObject.GetColor();
            set => ParentObject.SetColor(value);
        }

        public TDrawingLineSize LineSize
        {
            get => ParentObject.GetLineSize();
            set => ParentObject.SetLineSize(value);
        }

        /// <summary>
        /// Fetched from the parent on each access, so a replaced executor is picked up.
        /// </summary>
        protected ICommentCarrierCommandExecutor CommandExecutor => this.ParentObject?.GetCommandExecutor();

        public bool CanRemoveDrawingItems()
        {
            return this.CommandExecutor?.CanExecuteCommand(ECommentContextAction.RemoveDrawingItems, null) ?? false;
        }

        public void RemoveDrawingItems()
        {
            this.CommandExecutor?.ExecuteCommand(ECommentContextAction.RemoveDrawingItems, null);
        }

        public bool CanUndo()
        {
            return this.CommandExecutor?.CanExecuteCommand(ECommentContextAction.Undo, null) ?? false;
        }

        public void Undo()
        {
            this.CommandExecutor?.ExecuteCommand(ECommentContextAction.Undo, null);
        }

        public bool CanRedo()
        {
            return this.CommandExecutor?.CanExecuteCommand(ECommentContextAction.Redo, null) ?? false;
        }

        public void Redo()
        {
            this.CommandExecutor?.ExecuteCommand(ECommentContextAction.Redo, null);
        }
    }
}
