/*
 * Builds a new arc from successive mouse clicks, using a queue of point strategies picked by arc
 * type in OnBeginEdit. Centre, first end and second end are queued for Arc; first end, second end
 * and middle point for Arc3. OnMouseMove lets the current strategy follow the cursor. Each click
 * moves to the next strategy, and a click with the queue empty ends the creation. The model sits
 * on a page only as a preview. OnEndEdit takes it off and, unless cancelled, adds it back through
 * a command run by the document's command context.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Implementation;
using System.Windows.Input;


using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc
{
    [Export(typeof (IDrawingItemEditor))]
    internal class ArcDrawingItemCreator : ArcDrawingItemEditorBase
    {
        private const int PointCreationStrategiesCount = 3;

        /// <summary>
        /// After one arc is finished, the editing system starts creating another.
        /// </summary>
        public override bool RepeatCreationAfterThisFinishes => true;

        /// <summary>
        /// Strategies still to be used, in click order; filled anew by each OnBeginEdit.
        /// </summary>
        private Queue<IControlPointEditStrategy> pointsCreationOrder;
        /// <summary>
        /// Strategy that currently follows the cursor; null until the first mouse move or click
        /// takes one from the queue.
        /// </summary>
        private IControlPointEditStrategy currentPointCreator;
        /// <summary>
        /// Cursor that was showing before creation began, put back in OnEndEdit.
        /// </summary>
        private Cursor previousCursor;

        /// <summary>
        /// Used only in creation mode, for either arc item type.
        /// </summary>
        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   (data.HasItemType(DrawingDocumentItemType.Arc) ||
                    data.HasItemType(DrawingDocumentItemType.Arc3)) && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            currentPointCreator = null;
            // User defaults go onto the model before any point is placed, so the preview is drawn
            // with them.
            PrimitiveDefaultsService.SetUserDefaultsToPrimitive(Model);
            pointsCreationOrder = new Queue<IControlPointEditStrategy>();
            // Arc starts from the centre, so the first end point can take its radius and start
            // angle from it; Arc3 passes false because no centre is known yet.
            if (EditingData.HasItemType(DrawingDocumentItemType.Arc))
            {
                pointsCreationOrder.Enqueue(new CenterPointCreationStrategy());
                pointsCreationOrder.Enqueue(new FirstExtremePointCreationStrategy(true));
                pointsCreationOrder.Enqueue(new SecondExtremePointEditStrategy());
            }
            else
            {
                pointsCreationOrder.Enqueue(new FirstExtremePointCreationStrategy(false));
                pointsCreationOrder.Enqueue(new ExtremePointEditStrategy(2));
                pointsCreationOrder.Enqueue(new MiddlePointCreationStrategy());
            }
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        /// <summary>
        /// The preview model is always taken off its page first. The page is remembered so a
        /// committed arc can be added back through the command context rather than left as a direct
        /// page change.
        /// </summary>
        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;
                DrawingDocumentPage page = Model.Page;
                if (page != null)
                {
                    Model.Page.Remove(Model);
                }
                if (cancel)
                {
                    return;
                }
                // A model that never reached a page was never clicked onto one, so there is
                // nothing to add.
                if (page == null)
                {
                    return;
                }
                page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, Model,
                    AddOrRemoveOperation.Add));
            }
            finally
            {
                // Done in finally so the cursor and base cleanup are restored even if the add
                // command throws.
                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// A click outside the current page cancels creation. Otherwise it fixes the point the
        /// current strategy was tracking and makes the next queued strategy current, which then
        /// sets the point at the click position.
        /// </summary>
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }
            var point = GetSnapPoint(hitTestResult);

            // With all strategies used, this click finishes the arc.
            if (pointsCreationOrder.Count == 0)
            {
                OnEndEdit(false);
                return true;
            }
            // While two or more strategies remain, the arc is still on its first clicks, so the
            // model is put on the clicked page to show it as a preview.
            if (pointsCreationOrder.Count >= 2)
            {
                hitTestResult.Page.Add(Model);
            }
            currentPointCreator = pointsCreationOrder.Dequeue();
            var editingPoint = GetEditingPoint(hitTestResult.PointOnPage, point, hitTestResult.Page.SheetProperties);

            Model.BeginInitialize();
            currentPointCreator?.EditPoint(Model, editingPoint);
            Model.EndInitialize(true);
            return true;
        }

        /// <summary>
        /// Ignores the move when the cursor is off every page, or on a different page from the one
        /// the preview is on.
        /// </summary>
        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);
            if (hitTestResult.Page == null || hitTestResult.Page != Model.Page && Model.Page != null)
            {
                return false;
            }
            var point = GetSnapPoint(hitTestResult);

            HighlightSnaps(point);
            // The first move before any click takes the first strategy, so the first point tracks
            // the cursor before it is clicked.
            if (currentPointCreator == null)
            {
                currentPointCreator = pointsCreationOrder.Dequeue();
            }
            var editingPoint = GetEditingPoint(hitTestResult.PointOnPage, point, hitTestResult.Page.SheetProperties);

            Model.BeginInitialize();
            currentPointCreator.EditPoint(Model, editingPoint);
            Model.EndInitialize(true);
            return true;
        }
    }
}
