/*
 * Deletes one connection or connection point only after the user confirms through the item's group
 * confirmation behaviour. CanEdit blocks items already answered negatively, OnBeginEdit asks and
 * cancels on refusal, and OnEndEdit resets the group before the base class builds the deletion or
 * skips it.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System.ComponentModel.Composition;
    using System.Linq;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;

    [Export(typeof(IDrawingItemEditor))]
    public class ConnectionDeletingEditor : DrawingItemDeletionEditor<DrawingDocumentItem>
    {
        private GroupConfirmBehaviour editingConfirmBehaviour;

        public ConnectionDeletingEditor()
            : base(DrawingDocumentItemType.Connection, DrawingDocumentItemType.ConnectionPoint)
        {
        }

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            if (!base.CanEdit(data))
            {
                return false;
            }

            // A missing item or an item without the behaviour leaves the field null, and the check
            // below then lets the request through.
            this.editingConfirmBehaviour = data.EditingItems.Select(i => i.Item).FirstOrDefault()?.GetBehaviour<GroupConfirmBehaviour>();

            // Accepted while a confirmation is still running; otherwise only an IsConfirmed equal
            // to false rejects the request.
            if (this.editingConfirmBehaviour != null && !this.editingConfirmBehaviour.IsConfirming)
            {
                if (this.editingConfirmBehaviour.IsConfirmed == false)
                {
                    return false;
                }
            }

            return true;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            var connection = (ConnectionDocumentItemBase)this.EditingItem;

            this.editingConfirmBehaviour = connection.GetBehaviour<GroupConfirmBehaviour>();
            // A false answer ends the edit as cancelled at once, so the base OnEndEdit returns
            // before building any command.
            if (this.editingConfirmBehaviour.ExecuteConfirmation(data.UI.Actions) == false)
            {
                this.OnEndEdit(true);
            }
        }

        public override void OnEndEdit(bool cancel)
        {
            // The group is reset before the base call, so it is cleared whether the deletion ran
            // or was cancelled.
            this.editingConfirmBehaviour.ResetGroup();

            base.OnEndEdit(cancel);
        }

        protected override void CreateCommands(
            SystemDesign.Commands.GraphicalCommands.CommandBuilders.CommandBuilder commandBuilder,
            bool cancel)
        {
            // Replaces the base child and item removal with a single DeleteConnectionPart call.
            var connection = (ConnectionDocumentItemBase)this.EditingItem;
            commandBuilder.DeleteConnectionPart(connection, null);
        }
    }
}
