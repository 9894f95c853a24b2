/*
 * Deletes a single drawing item whose type is one of those given to the constructor. OnBeginEdit
 * captures the item, and OnEndEdit clears the selection and runs the removal commands in one
 * transaction unless the edit was cancelled.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System.Linq;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Infrastructure.Commands.Types;

    public abstract class DrawingItemDeletionEditor<T> : DrawingItemEditorBase where T : DrawingDocumentItem
    {
        private readonly DrawingDocumentItemType[] itemType;

        protected T EditingItem { get; private set; }

        /// <summary>
        /// The accepted item types; CanEdit matches the editing data against any of them.
        /// </summary>
        public DrawingItemDeletionEditor(params DrawingDocumentItemType[] itemType)
        {
            this.itemType = itemType;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            // FirstOrDefault yields null when there are no editing items, and casting null to T
            // leaves EditingItem null.
            this.EditingItem = (T)this.EditingData.EditingItems.Select(i => i.Item).FirstOrDefault();
        }

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return data.EditingItems.Length == 1 &&
                   data.EditingMode == DrawingItemEditingMode.Deleting &&
                   data.HasItemType(this.itemType);
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // The early return still passes through the finally block, so the base class
                // raises EditEnded and clears its state on cancel too.
                if (cancel)
                {
                    return;
                }

                this.UnselectItems();
                this.ExecuteInCurrentContext(this.CreateCommands, cancel);
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        protected virtual void CreateCommands(CommandBuilder commandBuilder, bool cancel)
        {
            // Host items have their children removed first, so the item's own Delete command runs
            // after them in the same command set.
            if (this.EditingItem is ItemsHostDrawingDocumentItem)
            {
                commandBuilder.RemoveAllChilds(this.EditingItem as ItemsHostDrawingDocumentItem);
            }

            commandBuilder.RemoveItem(this.EditingItem, ModifyAction.Delete);
        }
    }
}
