/*
 * Moves a whole module by dragging; it is chosen only in ObjectDrag mode. The start of the edit
 * keeps a snapshot of the module's control points and begins a drag behaviour for attached
 * connections. Each mouse move shifts every snapshot point by the grid-snapped pointer offset and
 * drags the module's entries along. At the end, the module is put back at the snapshot and the
 * move is reapplied as a command. That command runs in one transaction with the connection
 * changes, so they undo together.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces.Plugins.HitTest;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Metadata;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Localization;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Module
{
    [Export(typeof(IDrawingItemEditor))]
    internal class ModuleDragEditor : DrawingItemEditor<ModuleDocumentItem>
    {
        [Import]
        IComponentCompositionService compositionService;

        /// <summary>
        /// Control point positions from the start of the drag; moves are always computed from
        /// these, so offsets never accumulate.
        /// </summary>
        ControlPointData[] savedControlPoints;
        MultiConnectionGroupDragBehaviour connectionGroupsDragBehavior;

        public override bool RightMouseClickStopsEditing
        {
            get { return true; }
        }

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.EditingMode == DrawingItemEditingMode.ObjectDrag;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Copy to an array so later renderer updates do not change the snapshot.
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
            connectionGroupsDragBehavior = MultiConnectionGroupDragBehaviour.BeginEdit(compositionService);
        }

        public override void OnEndEdit(bool cancel)
        {
            var controlPoints = EditingItemRenderer.ControlPoints.ToArray();
            // Compares the final points with the snapshot element by element to tell whether
            // anything actually moved.
            bool sameControlPoints = savedControlPoints.SequenceEqual(controlPoints);

            if (!sameControlPoints)
                EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);

            var commandContext = EditingItemRenderer.DrawingItem.Page.Document.CommandContext;
            commandContext.BeginTransaction();
            try
            {
                // Connection updates are ended inside the transaction, so they are committed or
                // rolled back together with the module move.
                connectionGroupsDragBehavior.EndEdit(cancel);

                if (!cancel)
                {
                    // Nothing moved, so only the connection work is committed; the finally block
                    // still runs.
                    if (sameControlPoints)
                    {
                        commandContext.CommitTransaction();
                        return;
                    }

                    commandContext.Execute(new ChangeDocumentItemControlPointsCommand(EditingItem, controlPoints, EditingData.UI.GetPageRenderer(EditingItemRenderer.DrawingItem.Page)));
                }

                commandContext.CommitTransaction();
            }
            catch
            {
                commandContext.RollbackTransaction();
                throw;
            }
            finally
            {
                connectionGroupsDragBehavior.Invalidate();
                HideIntersections();
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // A left-button press during a drag cancels it.
            OnEndEdit(true);
            return false;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
                return false;

            // When the pointer has not left the drag start point, nothing is recomputed but the
            // event still counts as handled.
            if (hitTestResult.PointOnPage == ItemEditingData.MouseDraggingStartPointOnPage)
                return true;

            // Module entry items on this module are dragged with it so their connections follow.
            connectionGroupsDragBehavior.BeginDragChildren<ModuleEntryDocumentItem>(Model, false);

            var pointOnGrid = GetPointOnGrid(hitTestResult.PointOnPage, hitTestResult.Page.SheetProperties);
            var startPointOnGrid = GetPointOnGrid(ItemEditingData.MouseDraggingStartPointOnPage, hitTestResult.Page.SheetProperties);
            // The current point is snapped again using the document grid size. If snapping gives
            // start (100,100) and current (130,120), the offset is (30,20).
            pointOnGrid = GridSnappingSevice.GetPointOnGrid(pointOnGrid, EditingData.UI.DrawingDocument.DocumentOptions.GridSize,
                                                                         EditingItemRenderer.DrawingItem.Page.SheetProperties);

            var offset = pointOnGrid - startPointOnGrid;
            var newControlPoints = savedControlPoints.ToArray();
            // Every control point is shifted by the same offset from its saved position, which
            // moves the module without resizing it.
            for (int i = 0; i < newControlPoints.Length; i++)
                newControlPoints[i] = OffsetControlPoint(newControlPoints[i], offset);

            EditingItemRenderer.ApplyControlPointLocations(newControlPoints);

            connectionGroupsDragBehavior.EndDrag();

            return true;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);

            // Dropping off the current page, onto a collision or with connection errors cancels
            // the drag; otherwise it is committed.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) ||
                HasCollisions(false) || connectionGroupsDragBehavior.HasErrors)
            {
                OnEndEdit(true);
                return false;
            }

            OnEndEdit(false);
            return false;
        }
    }
}
