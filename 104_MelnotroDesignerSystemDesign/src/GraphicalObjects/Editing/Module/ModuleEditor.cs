/*
 * Resizes a module by dragging one of its four corner control points; it is chosen only in
 * ControlPointDrag mode. The start of the edit keeps a snapshot of the control points and starts a
 * ModuleDrawingTool, with its imports satisfied through MEF. Each mouse move rebuilds the
 * rectangle from the snapshot with the dragged corner moved, then asks the tool to resize.
 * Releasing the button commits the tool's commands, or cancels if there are collisions or the tool
 * reports the result invalid. Snap lookup is exposed only through HasSnapPointsAround.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Metadata;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Localization;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Module
{
    [Export(typeof(IDrawingItemEditor))]
    internal class ModuleEditor : DrawingItemEditor<ModuleDocumentItem>
    {
        [Import]
        IComponentCompositionService componentCompositionService;

        /// <summary>
        /// Index of the corner this session is dragging; null until the first usable mouse move
        /// fixes it.
        /// </summary>
        int? controlPointIndex;

        ModuleDrawingTool moduleDrawingTool;
        /// <summary>
        /// Control points at the start of the edit; each resize is computed from these, not from
        /// the previous move.
        /// </summary>
        ControlPointData[] savedControlPoints;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.EditingMode == DrawingItemEditingMode.ControlPointDrag;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            controlPointIndex = null;
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
            // A new tool for the model's page on each edit; it must get its imports before
            // StartEdit uses it.
            moduleDrawingTool = new ModuleDrawingTool(Model.Page);
            componentCompositionService.SatisfyImportsOnce(moduleDrawingTool);
            moduleDrawingTool.StartEdit(Model);
        }

        /// <summary>
        /// Passed to ExecuteInCurrentContext: on commit the tool adds its resize commands to the
        /// builder, and on cancel it reverts.
        /// </summary>
        private void ExecuteEndEditAction(CommandBuilder commandBuilder, bool cancel)
        {
            if (!cancel)
                moduleDrawingTool.CreateCommands(commandBuilder);
            else
                moduleDrawingTool.CancelTool();
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                var controlPoints = EditingItemRenderer.ControlPoints.ToArray();
                if (!cancel)
                {
                    var sameControlPoints = savedControlPoints.SequenceEqual(controlPoints);
                    // If no point moved, no commands are built; the finally block still
                    // invalidates, hides intersections and validates.
                    if (sameControlPoints)
                        return;
                }
                else
                {
                    moduleDrawingTool.CancelTool();
                }

                ExecuteInCurrentContext(ExecuteEndEditAction, cancel);
            }
            finally
            {
                Model.InvalidateVisual();
                HideIntersections();
                moduleDrawingTool.Validate();
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            return false;
        }

        /// <summary>
        /// Returns null when snapping is off. Otherwise it returns the nearest snap within
        /// SnappingDistance, skipping the module itself and keeping only TwoD snaps whose
        /// designation is turned on in the document options.
        /// </summary>
        DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
                return null;

            DrawingDocumentOptions options = Model.Document.DocumentOptions;

            IDrawingItemRenderer renderer;
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage,
                                                             Model.Document.DocumentOptions.SnappingDistance,
                                                             item => !ReferenceEquals(item, Model),
                                                             (i, s) => (s.SnapType == DrawingSnapType.TwoD) &&
                                                                (options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Endpoint ||
                                                                options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter ||
                                                                options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter),
                                                             out renderer);
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
                return false;

            if (hitTestResult.PointOnPage == ItemEditingData.MouseDraggingStartPointOnPage)
                return true;

            var mouseDraggingControlPointIndex = ItemEditingData.MouseDraggingControlPointIndex;
            // A move is ignored if no control point is being dragged, or if it belongs to a
            // different corner than the one already fixed for this session.
            if (!mouseDraggingControlPointIndex.HasValue || (controlPointIndex.HasValue && controlPointIndex.Value != mouseDraggingControlPointIndex.Value))
                return false;

            if (!controlPointIndex.HasValue)
                controlPointIndex = mouseDraggingControlPointIndex;

            var index = controlPointIndex.Value;
            var point = GetPointOnGrid(hitTestResult.PointOnPage, hitTestResult.Page.SheetProperties);

            var controlPointLocation = savedControlPoints[index].Location;
            // The delta is taken from the corner's saved location. For example, if corner 2 was
            // saved at (50,40) and the snapped pointer is at (70,60), the delta is (20,20), and
            // only corner 2 moves to (70,60).
            var deltaPoint = point - controlPointLocation;

            var newControlPoints = savedControlPoints.ToArray();
            newControlPoints[index] = OffsetControlPoint(newControlPoints[index], deltaPoint);

            // Builds four corner entries, so the snapshot must hold at least four points. Only the
            // dragged corner is marked Active, and the four are turned into a rectangle for the
            // tool.
            var cps = new[]
            {
                new ControlPointData { Index = 0, Location = newControlPoints[0].Location, Active = index == 0 },
                new ControlPointData { Index = 1, Location = newControlPoints[1].Location, Active = index == 1 },
                new ControlPointData { Index = 2, Location = newControlPoints[2].Location, Active = index == 2 },
                new ControlPointData { Index = 3, Location = newControlPoints[3].Location, Active = index == 3 }
            };

            // The move counts as handled only if the tool accepts the new rectangle.
            if (!moduleDrawingTool.Resize(cps.ToRect(), index))
                return false;

            return true;
        }

        public override bool RightMouseClickStopsEditing
        {
            get { return true; }
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            // Collisions or an invalid tool state cancel the resize and return true; a committed
            // resize returns false.
            if (HasCollisions(false) || !moduleDrawingTool.IsValid())
            {
                OnEndEdit(true);
                return true;
            }

            OnEndEdit(false);
            return false;
        }

        public override bool DocumentDeactivationStopsEditing
        {
            get { return false; }
        }

        public override bool NeedsMouseCapture
        {
            get { return false; }
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            // True when GetSnapPoint finds a snap near the hit point.
            return GetSnapPoint(hitTestResult) != null;
        }
    }
}
