/*
 * Builds a new line from two left clicks. The first click adds the line to the clicked page with
 * both ends at the same point. Mouse moves then drag the end point, and the second click fixes the
 * end and commits. OnBeginEdit resets the click counter, applies user defaults and sets a
 * crosshair cursor. OnEndEdit always detaches the preview, restores the cursor and, unless
 * cancelled, re-adds the line through an add command. Snapping accepts vertices, line centers and
 * circle centers on other items, each gated by its own document option.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Line
{
    [Export(typeof(IDrawingItemEditor))]
    internal class LineDrawingItemCreator: DrawingItemEditor<LineDocumentItem>
    {
        #region fields
        /// <summary>
        /// Clicks taken so far: 0 before the start point is placed, 1 while the end point follows
        /// the mouse.
        /// </summary>
        private int currentPointIndex;
        /// <summary>
        /// Cursor shown before editing began, put back in OnEndEdit.
        /// </summary>
        private Cursor previousCursor;
        #endregion fields

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   data.HasItemType(DrawingDocumentItemType.Line) &&
                   data.IsEditingMode(DrawingItemEditingMode.Creation);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            currentPointIndex = 0;
            PrimitiveDefaultsService.SetUserDefaultsToPrimitive(Model);
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // Clears snap highlighting left by OnMouseMove.
                EditingData.UI.Editing.HighlightedItems = null;
                DrawingDocumentPage currentPage = Model.Page;
                if (currentPage != null)
                {
                    // The preview is removed without a command, so the add command below is the
                    // only recorded change; on cancel the line is simply gone.
                    Model.Page.Remove(Model);
                }

                if (cancel)
                {
                    return;
                }

                // currentPage was captured before the removal; it is null if no first click
                // happened, and then nothing is added.
                currentPage?.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(currentPage, Model, AddOrRemoveOperation.Add));
            }
            catch (Exception)
            {                
                throw;
            }
            finally
            {
                // The cursor is restored and base.OnEndEdit is called even after the early return
                // for cancel or if the command throws.
                if (cancel)
                {
                    EndEditing();
                }
                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);                                
            }                       
        }

        public override bool HasEditingStarted => currentPointIndex > 0;
        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {            
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow);
            // A click off the current page cancels the creation at either stage.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);
            if (currentPointIndex == 0)
            {
                // The line is added to the page before its renderer is fetched, so the preview can
                // be drawn.
                hitTestResult.Page.Add(Model);
                ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);                   
                Model.StartPoint = SnapPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page); 
                // Both ends start at the click point, giving a zero-length line until the mouse
                // moves.
                Model.EndPoint = Model.StartPoint;                                 
                currentPointIndex++;
            }
            else
            {
                Model.EndPoint = GetSecondPoint(hitTestResult.PointOnPage, snap);
                OnEndEdit(false);
            }            
            return true;
        }

        private Point GetSecondPoint(Point pointOnPage, DrawingSnapPrimitive snap)
        {
            // Without a snap, the end point is the editing point computed from the page's sheet
            // properties; with a snap, it is the snap's top-left corner exactly. The start point
            // goes through SnapPoint instead.
            if (snap == null)
            {                
                return GetEditingPoint(pointOnPage, null, Model.Page.SheetProperties);
            }
            return snap.Bounds.TopLeft;                  
        }

        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = Model.Document.DocumentOptions;            
            // Snaps on the line itself are skipped. A snap must be point-based and be a vertex,
            // line center or circle center whose own option is enabled.
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, options.SnappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) => s.SnapType == DrawingSnapType.PointBased &&
                          ((options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Vertex) ||
                           (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter) ||
                           (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter)), out _);
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow);
            // Before the first click Model.Page is null, so any page is accepted; afterwards,
            // moves over other pages are ignored.
            if (hitTestResult.Page == null ||
                (!ReferenceEquals(hitTestResult.Page, Model.Page) && Model.Page != null))
            {
                return false;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);
            // Only one snap is highlighted at a time; with no snap, the highlighted items are
            // cleared.
            if (snap != null)
            {
                SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page, snap);
            }
            else
            {
                EditingData.UI.Editing.HighlightedItems = null;
            }
            // The end point follows the cursor only after the start is placed, and only then does
            // the method return true.
            if (currentPointIndex == 1)
            {                
                Model.EndPoint = GetSecondPoint(hitTestResult.PointOnPage, snap);
                return true;
            }
            return false;   
        }

        public override bool RepeatCreationAfterThisFinishes => true;
    }
}
