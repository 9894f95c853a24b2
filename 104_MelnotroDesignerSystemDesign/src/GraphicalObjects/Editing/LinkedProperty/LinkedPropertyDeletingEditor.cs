/*
 * Registers a deletion editor for linked-property drawing items. When such an item is deleted,
 * this editor adds only the command built by HideLinkedPropertyCommand for the edited item to the
 * deletion command set.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.LinkedProperty
{
    using System.ComponentModel.Composition;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingItemEditors;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;

    [Export(typeof(IDrawingItemEditor))]
    public class LinkedPropertyDeletingEditor
        : DrawingItemDeletionEditor<LinkedPropertyDocumentItem>
    {
        /// <summary>
        /// The base constructor receives the item types this editor handles, which here is only
        /// LinkedProperty.
        /// </summary>
        public LinkedPropertyDeletingEditor()
            : base(new[] { DrawingDocumentItemType.LinkedProperty })
        {
        }

        protected override void CreateCommands(
            CommandBuilder commandBuilder,
            bool cancel)
        {
            // The cancel flag is ignored, so the same command is queued whether or not the
            // deletion was cancelled.
            commandBuilder.HideLinkedPropertyCommand(this.EditingItem);
        }
    }
}
