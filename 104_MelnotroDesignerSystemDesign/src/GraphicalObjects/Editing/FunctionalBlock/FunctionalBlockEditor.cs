/*
 * Moves or resizes an existing functional block inside its parent module. An object drag moves the
 * whole block, and a control-point drag moves one corner. OnBeginEdit snapshots the renderer's
 * control points, and every mouse move rebuilds the geometry from that snapshot plus the total
 * offset from the drag start, so deltas never accumulate. Releasing the left button ends the
 * session: the live points are read, the renderer is reset to the snapshot, and only if they
 * differ is a ChangeDocumentItemControlPointsCommand built through ExecuteInCurrentContext.
 * Positions that would leave the parent module's rectangle are refused, so the block keeps its
 * last accepted geometry.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Specifications;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.FunctionalBlock
{
    [Export(typeof(IDrawingItemEditor))]
    internal class FunctionalBlockEditor : FunctionalBlockEditorBase
    {
        /// <summary>
        /// Control points as they were when editing began. DoDrag and DoResize work from copies of
        /// this array, and OnEndEdit restores the renderer from it.
        /// </summary>
        private ControlPointData[] savedControlPoints;

        /// <summary>
        /// Injected by MEF; DoResize uses it to update snap highlighting.
        /// </summary>
        [Import] private ISnapHighlightingService snapHighlightingService;

        public override bool DocumentDeactivationStopsEditing => false;

        public override bool NeedsMouseCapture => false;

        public override bool RightMouseClickStopsEditing => true;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.IsEditingMode(
                DrawingItemEditingMode.ControlPointDrag,
                DrawingItemEditingMode.ObjectDrag);
        }

        /// <summary>
        /// True when GetSnapPoint finds an allowed snap near the hit point.
        /// </summary>
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Taken after base.OnBeginEdit, which sets up Model and the editing data. ToArray
            // gives a separate array, so later edits to the renderer's list do not change it.
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
            // Drag and resize limits both come from this module's rectangle.
            Parent = (ModuleDocumentItem) Model.Parent;
        }

        private void CreateCommands(CommandBuilder commandBuilder, ControlPointData[] controlPointData)
        {
            commandBuilder.AddCommand(new ChangeDocumentItemControlPointsCommand(Model, controlPointData,
                EditingItemRenderer.PageRenderer));
        }

        public override void OnEndEdit(bool cancel)
        {
            // The live points must be read before the renderer is reset on the next line, or the
            // edit would be lost.
            var controlPointData = EditingItemRenderer.ControlPoints.ToArray();
            // The renderer returns to its original points, so any change reaches the document only
            // through the command.
            EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);

            if (!cancel)
            {
                // A click without movement produces points equal to the snapshot, and then no
                // command is made.
                if (savedControlPoints.SequenceEqual(controlPointData))
                {
                    return;
                }

                ExecuteInCurrentContext((commandBuilder, _) => CreateCommands(commandBuilder, controlPointData), cancel);
            }

            base.OnEndEdit(cancel);
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // Pressing the left button is not handled here; the session ends on release instead.
            return false;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            OnEndEdit(false);
            return false;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None,
                item => item.ItemType != DrawingDocumentItemType.FunctionalBlock);
            if (!IsCurrentPageSpec.And(GetSelectedModuleSpec(Parent)).IsSatisfiedBy(hitTestResult))
            {
                return false;
            }

            // A move back to the exact drag start point is accepted without changing the geometry.
            if (hitTestResult.PointOnPage == ItemEditingData.MouseDraggingStartPointOnPage)
            {
                return true;
            }

            // The editing mode picks between moving one corner and moving the whole block.
            return EditingData.EditingMode == DrawingItemEditingMode.ControlPointDrag
                ? DoResize(hitTestResult)
                : DoDrag(hitTestResult);
        }

        protected override FunctionalBlockDocumentItem GetModel(DrawingDocumentEditingData data)
        {
            return (FunctionalBlockDocumentItem) EditingItemRenderer.DrawingItem;
        }

        private bool DoDrag(DrawingHitTestResult hitTestResult)
        {
            // Both points are snapped the same way. Example: a start of (12,12) snapping to
            // (10,10) and a cursor at (33,21) snapping to (30,20) give an offset of (20,10), which
            // is applied to every saved corner.
            var currentLocation = GetPointOnGrid(hitTestResult.PointOnPage,
                hitTestResult.Page.SheetProperties);
            var startLocation = GetPointOnGrid(ItemEditingData.MouseDraggingStartPointOnPage,
                hitTestResult.Page.SheetProperties);
            var overallOffset = currentLocation - startLocation;

            var newControlPoints = savedControlPoints.ToArray();
            // If any shifted corner leaves the parent's rectangle, the whole move is refused and
            // the model keeps its last accepted position.
            for (var i = 0; i < newControlPoints.Length; i++)
            {
                newControlPoints[i] = OffsetControlPoint(newControlPoints[i], overallOffset);
                if (!Parent.Rect.Contains(newControlPoints[i].Location))
                {
                    return false;
                }
            }

            SetModelGeometry(newControlPoints.ToRect());
            return false;
        }

        private bool DoResize(DrawingHitTestResult hitTestResult)
        {
            var currentLocation = GetPointOnGrid(hitTestResult.PointOnPage,
                hitTestResult.Page.SheetProperties);
            // A resize is refused when the snapped cursor lies outside the parent module.
            var parentGeometry = Parent.Rect;
            if (!parentGeometry.Contains(currentLocation))
            {
                return false;
            }

            // Set by the editing infrastructure for control-point drags. It picks which saved
            // corner is moved.
            var activeControlPointIndex = ItemEditingData.MouseDraggingControlPointIndex.Value;
            var startLocation = savedControlPoints[activeControlPointIndex].Location;
            var overallOffset = currentLocation - startLocation;
            // Only the moved corner takes the offset. The others keep their saved places, so the
            // opposite corner stays fixed.
            snapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page, null);

            var newControlPoints = savedControlPoints.ToArray();
            newControlPoints[activeControlPointIndex] =
                OffsetControlPoint(newControlPoints[activeControlPointIndex], overallOffset);
            // The four points are rebuilt with their indexes and with Active marking the dragged
            // one. This relies on the block having exactly four control points.
            newControlPoints = new[]
            {
                new ControlPointData
                {
                    Index = 0,
                    Location = newControlPoints[0].Location,
                    Active = activeControlPointIndex == 0
                },
                new ControlPointData
                {
                    Index = 1,
                    Location = newControlPoints[1].Location,
                    Active = activeControlPointIndex == 1
                },
                new ControlPointData
                {
                    Index = 2,
                    Location = newControlPoints[2].Location,
                    Active = activeControlPointIndex == 2
                },
                new ControlPointData
                {
                    Index = 3,
                    Location = newControlPoints[3].Location,
                    Active = activeControlPointIndex == 3
                }
            };

            // ToRect turns the four corners back into a rectangle for SetModelGeometry.
            SetModelGeometry(newControlPoints.ToRect());
            return true;
        }
    }
}
