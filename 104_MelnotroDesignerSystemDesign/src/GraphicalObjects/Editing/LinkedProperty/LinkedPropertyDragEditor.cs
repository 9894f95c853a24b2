/*
 * Lets the user drag a linked property label on its page by changing its offset from the point it
 * belongs to. OnBeginEdit records Offset, Order and Autoposition and starts a DelayBehaviour when
 * the item has one. While that behaviour is active, mouse moves do nothing. At the end the dragged
 * state is captured and the model is reset to the recorded state. If the two differ, property
 * commands and a visual refresh are run as one MultiCommand, so the document changes only through
 * its command context.
 */
using System.ComponentModel.Composition;
using System.Windows;

using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.LinkedProperty
{
    [Export(typeof(IDrawingItemEditor))]
    internal class LinkedPropertyDragEditor: DrawingItemEditor<LinkedPropertyDocumentItem>
    {
        /// <summary>
        /// Optional behaviour from the model; while IsActive is true, dragging is held back.
        /// </summary>
        private DelayBehaviour behaviour;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.EditingMode == DrawingItemEditingMode.ObjectDrag;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            behaviour = Model.GetBehaviour<DelayBehaviour>();
            behaviour?.Start();

            // These three properties are tracked, captured from the model now, and restored on
            // end.
            SavedState.Trace((LinkedPropertyDocumentItem item) => item.Offset);
            SavedState.Trace((LinkedPropertyDocumentItem item) => item.Order);
            SavedState.Trace((LinkedPropertyDocumentItem item) => item.Autoposition);
            SavedState.Store(Model);
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // The dragged state is captured before the model is reset to the saved one.
                var newState = SavedState.Clone();
                newState.Store(Model);

                // The saved values are reapplied inside BeginInitialize/EndInitialize.
                Model.BeginInitialize();
                SavedState.ApplyTo(Model);
                Model.EndInitialize(false);
                

                EditingData.UI.Editing.HighlightedItems = null;
                // The model now holds the saved state, so this test compares the dragged state
                // with the original. Cancelling or not moving leaves no command.
                if (cancel || newState.EqualsWith(Model))
                {
                    return;
                }

                var command = new MultiCommand();
                // Commands that move the model from its saved state to newState, followed by a
                // visual invalidation of the item.
                command.AddCommands(PropertyCommandService.GetCommands(Model, newState));
                command.AddCommand(new InvalidateVisualCommand(this, Model));
                Model.Document.CommandContext.Execute(command);
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);
            // A press off the current page or on empty space cancels the drag; a press on any item
            // commits it.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) || hitTestResult.DrawingItem == null)
            {
                OnEndEdit(true);
                return true;
            }
            OnEndEdit(false);
            return true;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);
            // Releasing off the current page cancels; releasing anywhere on it commits.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }
            OnEndEdit(false);
            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            if (behaviour?.IsActive ?? false)
            {
                return false;
            }

            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, null);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                return false;
            }

            // The label's offset becomes the cursor's page position minus ObservablePoint, so the
            // label follows the cursor.
            Model.Offset = hitTestResult.PointOnPage - Model.ObservablePoint;
            // Autoposition is turned off so the new offset stays in place.
            Model.DisableAutoposition();
            return true;
        }

        /// <summary>
        /// This editor never offers snap points.
        /// </summary>
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return false;
        }

        public override bool RepeatCreationAfterThisFinishes => false;
    }
}
