/*
 * Builds a new circle from two left clicks. The first click adds the item to the clicked page and
 * fixes its center. Mouse moves then stretch the radius to the cursor, and the second click fixes
 * the radius and commits the circle. OnBeginEdit resets the click counter, applies user defaults
 * and switches to a crosshair cursor. OnEndEdit always detaches the preview item and restores the
 * cursor, and only when the edit is not cancelled does it re-add the item through an add command
 * on the document's command context.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Circle
{
    [Export(typeof(IDrawingItemEditor))]
    internal class CircleDrawingItemCreator : DrawingItemEditor<CircleDocumentItem>
    {
        #region import_fields        
        [Import]
        private ISnapHighlightingService snapHighlightingService;
        [Import]
        private IPrimitiveDefaultsService primitiveDefaultsService;
        #endregion        
        #region fields
        /// <summary>
        /// Clicks taken so far: 0 before the center is placed, 1 while the radius follows the
        /// mouse; HasEditingStarted is derived from it.
        /// </summary>
        private int currentPointIndex;
        /// <summary>
        /// Cursor in use before editing began, put back in OnEndEdit.
        /// </summary>
        private Cursor previousCursor;
        #endregion fields

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   data.HasItemType(DrawingDocumentItemType.Circle) &&
                   data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            currentPointIndex = 0;
            // Defaults are applied before the item is added to any page on the first click.
            primitiveDefaultsService.SetUserDefaultsToPrimitive(Model);
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // Clears the snap highlighting that OnMouseMove may have left behind.
                EditingData.UI.Editing.HighlightedItems = null;

                DrawingDocumentPage currentPage = Model.Page;
                if (currentPage != null)
                {
                    // The preview is removed directly, without a command, so the only recorded
                    // change is the add command below; on cancel the circle simply disappears.
                    Model.Page.Remove(Model);
                }

                if (cancel)
                {
                    return;
                }

                // currentPage was read before the removal, so it still names the page the circle
                // was drawn on; if no first click happened it is null and nothing is added.
                currentPage?.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(currentPage, Model, AddOrRemoveOperation.Add));             
            }
            finally
            {
                // The finally block restores the cursor and calls base.OnEndEdit even after the
                // early return for cancel or if the command throws.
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
            // A click off the current page cancels the creation, whether or not the center was
            // already placed.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);
            if (currentPointIndex == 0)
            {                  
                // The item is added to the page first so that the page renderer can return an item
                // renderer for it to draw the preview.
                hitTestResult.Page.Add(Model);
                ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);                                                
                Model.Center = SnapPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page);
                Model.Radius = Model.Radius;   

                currentPointIndex++;
            }
            else
            {
                Point mousePointOnPage = GetEditingPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page.SheetProperties);                
                // The radius is the distance from the center to the editing point; for example,
                // center (10,10) and point (13,14) give a radius of 5.
                Model.Radius = (mousePointOnPage - Model.Center).Length;                
                OnEndEdit(false);
            }
            return true;
        }        
        #region mouse_move
        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = Model.Document.DocumentOptions;
            // Snaps on the circle itself are skipped. A snap is accepted only if it is point-based
            // and designated a circle center, and only when SnapToVertices and SnapToCircleCenters
            // are both on.
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, Model.Document.DocumentOptions.SnappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) => options.SnapToVertices && s.SnapType == DrawingSnapType.PointBased && 
                options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter, out _);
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
            // Passing null when there is no snap leaves no snap highlighted.
            snapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page, snap != null ? new[] { snap } : null);

            // The radius follows the cursor only once the center is set, and only then does the
            // method return true.
            if (currentPointIndex == 1)
            {
                Point mousePointOnPage = GetEditingPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page.SheetProperties);
                Model.Radius = (mousePointOnPage - Model.Center).Length;                
                return true;
            }
            return false;
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }
        #endregion mouse_move

        public override bool RepeatCreationAfterThisFinishes => true;
    }
}
