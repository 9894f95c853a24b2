using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.ObjectPropertyAccession;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    /// <summary>
    /// Base class for interactive drawing item editors.
    /// </summary>
    public abstract class InteractiveDrawingItemEditorBase : DrawingItemEditorBase, IDrawingItemInteractiveEditor
    {
        /// <summary>
        /// Gets or sets collision service.
        /// </summary>
        [Import] protected ICollisionService CollisionService { get; set; }

        /// <summary>
        /// Gets or sets grid snapping service.
        /// </summary>
        [Import] protected IGridSnappingSevice GridSnappingSevice { get; set; }

        /// <summary>
        /// Gets or sets primitive alignment service.
        /// </summary>
        [Import] protected IPrimitiveAlignmentService PrimitiveAlignmentService { get; set; }

        /// <summary>
        /// Gets or sets snap highlighting service.
        /// </summary>
        [Import] protected ISnapHighlightingService SnapHighlightingService { get; set; }

        /// <summary>
        /// Gets or sets primitive defaults service.
        /// </summary>
        [Import] protected IPrimitiveDefaultsService PrimitiveDefaultsService { get; set; }

        /// <summary>
        /// Gets or sets property accessor provider.
        /// </summary>
        [Import] protected IPropertyAccessorProvider PropertyAccessorProvider { get; set; }

        /// <summary>
        /// Set only by BeginEditing and EndEditing; HasEditingStarted reports it unless a derived
        /// editor overrides that property.
        /// </summary>
        private bool hasEditingStarted;

        #region IDrawingItemEditor members

        /// <inheritdoc />
        public virtual bool DocumentDeactivationStopsEditing => true;

        /// <inheritdoc />
        public virtual bool EscapePressStopsEditing => true;

        /// <inheritdoc />
        public virtual bool HasEditingStarted => hasEditingStarted;

        /// <inheritdoc />
        public virtual bool NeedGridCursor => true;

        /// <inheritdoc />
        public virtual bool NeedsMouseCapture => true;

        /// <inheritdoc />
        public virtual bool RepeatCreationAfterThisFinishes => false;

        /// <inheritdoc />
        public virtual bool RightMouseClickStopsEditing => false;

        /// <inheritdoc />
        public virtual bool HasCollisions(bool ignoreChildren = false) =>
            EditingData.EditingItems.Any(data => HasCollisions(data.Item, ignoreChildren));

        /// <inheritdoc />
        public virtual bool HasSnapPointsAround(DrawingHitTestResult hitTestResult) => false;

        /// <inheritdoc />
        public virtual void OnDocumentDeactivated() { }

        /// <inheritdoc />
        public virtual bool OnKeyDown(Key key, Point cursorLocationInWindow) => false;

        /// <inheritdoc />
        public virtual bool OnKeyUp(Key key, Point cursorLocationInWindow) => false;

        /// <inheritdoc />
        public abstract bool OnLeftMouseButtonDown(Point cursorLocationInWindow);

        /// <inheritdoc />
        public virtual bool OnLeftMouseButtonUp(Point cursorLocationInWindow) => false;

        /// <inheritdoc />
        public abstract bool OnMouseMove(Point cursorLocationInWindow);

        /// <inheritdoc />
        public virtual bool OnMouseWheel(int delta, Point cursorLocationInWindow) => false;

        /// <inheritdoc />
        public virtual bool OnRightMouseButtonDown(Point cursorLocationInWindow) => false;

        /// <inheritdoc />
        public virtual bool OnRightMouseButtonUp(Point cursorLocationInWindow) => true;

        #endregion

        /// <summary>
        /// Begins editing.
        /// </summary>
        protected void BeginEditing()
        {
            hasEditingStarted = true;
        }

        /// <summary>
        /// Ends editing.
        /// </summary>
        protected void EndEditing()
        {
            hasEditingStarted = false;
        }

        /// <summary>
        /// Gets the creation point snapped.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="snap">
        /// The snap.
        /// </param>
        /// <param name="sheetProperties">
        /// The sheet properties.
        /// </param>
        /// <param name="mouseDelta">
        /// Te vector of mouse delta.
        /// </param>
        /// <returns>
        /// The snapped point.
        /// </returns>
        protected Point GetCreationPointSnapped(Point point, DrawingSnapPrimitive snap, PageProperties sheetProperties, Vector mouseDelta)
        {
            // With no snap under the cursor the point falls back to the grid, and to the raw point
            // when grid snapping is off. The mouseDelta argument is never read here.
            if (snap == null)
            {
                DrawingDocumentOptions options = EditingData.DocumentOptions;

                return GridSnappingSevice.SnappingToGridEnabled(options)
                    ? GridSnappingSevice.GetPointOnGrid(point, options.GridSize, sheetProperties)
                    : point;
            }

            // A snap takes priority over the grid; its top-left corner is used as the snapped
            // location without further grid rounding.
            return snap.Bounds.TopLeft;
        }

        /// <summary>
        /// Gets the editing point from the specified raw cursor point and the snap under the cursor.
        /// </summary>
        /// <param name="point">
        /// The raw cursor point.
        /// </param>
        /// <param name="snap">
        /// The snap.
        /// </param>
        /// <param name="sheetProperties">
        /// The sheet properties.
        /// </param>
        /// <returns>
        /// The point.
        /// </returns>
        protected Point GetEditingPoint(Point point, DrawingSnapPrimitive snap, PageProperties sheetProperties)
        {
            // Same rule as GetCreationPointSnapped: a snap wins, otherwise the grid is used when
            // enabled, otherwise the raw cursor point is returned unchanged.
            if (snap == null)
            {
                DrawingDocumentOptions options = EditingData.DocumentOptions;

                return GridSnappingSevice.SnappingToGridEnabled(options) ? 
                    GridSnappingSevice.GetPointOnGrid(point, options.GridSize, sheetProperties) : 
                    point;
            }

            return snap.Bounds.TopLeft;
        }

        /// <summary>
        /// Gets the point snapped to grid.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="sheetProperties">
        /// The sheet properties.
        /// </param>
        /// <returns>
        /// The snapped point.
        /// </returns>
        protected Point GetPointOnGrid(Point point, PageProperties sheetProperties)
        {
            // Rounds to the grid even when grid snapping is switched off in the document options,
            // unlike the snapping helpers above.
            return GridSnappingSevice.GetPointOnGrid(point, EditingData.DocumentOptions.GridSize, sheetProperties);
        }

        /// <summary>
        /// Checks the collisions for the specified other editors and not the current one.
        /// </summary>
        /// <param name="editors">
        /// Items to check.
        /// </param>
        /// <returns>
        /// Does any item have collisions.
        /// </returns>
        protected bool HasCollisions(IEnumerable<InteractiveDrawingItemEditorBase> editors)
        {
            // Null entries are skipped, so callers may pass editors that were never created. An
            // empty sequence yields false.
            foreach (var editor in editors.Where(e => e != null))
            {
                // Stops at the first editor reporting a collision, so later editors are not
                // queried.
                if (editor.HasCollisions())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether a specified item has collisions.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <param name="ignoreChildren">
        /// Whether ignore search for collisions amoung children.
        /// </param>
        /// <returns>
        /// Whether the item has collisions.
        /// </returns>
        protected bool HasCollisions(DrawingDocumentItem item, bool ignoreChildren = false) => CollisionService.HasCollisions(item, ignoreChildren);

        /// <summary>
        /// Hide the intersection of glossings.
        /// </summary>
        protected void HideIntersections()
        {
            // Clears intersections on every editing item; items without a renderer, or with no
            // intersections, are left untouched.
            foreach (DrawingItemEditingData editingData in EditingData.EditingItems)
            {
                if (editingData.Renderer?.Intersections != null)
                {
                    editingData.Renderer.Intersections = null;
                }
            }
        }

        /// <summary>
        /// Snaps the point.
        /// </summary>
        /// <param name="point">
        /// The original point.
        /// </param>
        /// <param name="snap">
        /// The point that has just been snapped.
        /// </param>
        /// <param name="page">
        /// The page.
        /// </param>
        /// <param name="checkPrimitiveFunction">
        /// The function to check the primitive is needed to be snappped to.
        /// </param>
        /// <returns>
        /// The resulting point.
        /// </returns>
        protected Point SnapPoint(Point point, DrawingSnapPrimitive snap, DrawingDocumentPage page, Func<DrawingDocumentItem, bool> checkPrimitiveFunction = null)
        {
            // Behaves the same as GetEditingPoint using the page's sheet properties;
            // checkPrimitiveFunction is not consulted here, so page must be non-null only when
            // snap is null.
            if (snap == null)
            {
                DrawingDocumentOptions documentOptions = EditingData.DocumentOptions;

                return GridSnappingSevice.SnappingToGridEnabled(documentOptions) ? 
                    GridSnappingSevice.GetPointOnGrid(point, documentOptions.GridSize, page.SheetProperties) : 
                    point;
            }

            return snap.Bounds.TopLeft;
        }
    }
}
