/*
 * Resolves callout anchors to page positions. An anchor is either a fixed point on the page, a
 * content point of a target item, or a snap on a target item; for snaps, one representative point
 * of the snap's geometry is chosen. In every case the anchor's SnapPointOffset is added, and for
 * snaps it is first converted per axis from item distances to page distances. TryBindAnchorToSnap
 * returns null instead of throwing when the target is missing.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Callouts;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Callouts
{

    using Math = System.Math;
    /// <summary>
    /// Exported through MEF as the ICalloutSnappingService, which the callout renderer imports.
    /// </summary>
    [Export(typeof(ICalloutSnappingService))]
    internal class CalloutSnappingService : ICalloutSnappingService
    {
        #region Imports

        [Import]
        private IMathService mathService;

        [Import]
        private IDrawingSnappingService drawingSnappingService;

        #endregion


        #region Implementation

        public Vector[] GetAnchorLocationOnPage(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor)
        {
            DrawingSnapPrimitive snap;
            
            return GetAnchorLocationOnPage(pageRenderer, anchor, out snap);
        }

        /// <summary>
        /// Valid only for snap anchors; returns null if the target item is no longer on the page or
        /// has no snap with that id.
        /// </summary>
        public DrawingSnapBindingResult TryBindAnchorToSnap(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor)
        {
            if (anchor.AnchorType != CalloutAnchorType.Snap) throw new Exception();

            var snapTargetItem = pageRenderer.Page.Items.FirstOrDefault(x => x.Id == anchor.SnapTargetItemId);

            if (snapTargetItem == null) return null;

            var targetRenderer = pageRenderer.GetItemRenderer(snapTargetItem);

            var snap = targetRenderer.GetSnapById(anchor.SnapId);

            if (snap == null) return null;

            return new DrawingSnapBindingResult() {Snap = snap, TargetRenderer = targetRenderer} ;
        }

        /// <summary>
        /// snap is set only for snap anchors and stays null for the other anchor types; the result
        /// always has exactly one element.
        /// </summary>
        public Vector[] GetAnchorLocationOnPage(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor, out DrawingSnapPrimitive snap)
        {
            snap = null;
            Point location = new Point();
            
            var anchorOffset = anchor.SnapPointOffset;

            if (anchor.AnchorType == CalloutAnchorType.PointOnPage)
            {
                location = anchor.PointOnPage;
            }
            else
            {
                // Resolved for both content-point and snap anchors; GetSnapTargetRenderer throws
                // if the target item is absent.
                var snapTargetRenderer = GetSnapTargetRenderer(pageRenderer, anchor);

                if (anchor.AnchorType == CalloutAnchorType.ContentPoint)
                {
                    location = anchor.ContentPoint;
                }
                else if (anchor.AnchorType == CalloutAnchorType.Snap)
                {

                    snap = snapTargetRenderer.GetSnapById(anchor.SnapId);


                    // Each axis becomes Sign(v) × converted(v), so the sign is applied separately
                    // from the converted distance, and a zero component stays zero since Sign(0)
                    // is 0.
                    anchorOffset = new Vector(Math.Sign(anchorOffset.X) * snapTargetRenderer.ItemContentDistanceToPage(anchorOffset.X), Math.Sign(anchorOffset.Y) * snapTargetRenderer.ItemContentDistanceToPage(anchorOffset.Y));

                    // Point snaps use their first point, component-bounds rectangles their center,
                    // lines their midpoint and arcs their center. Any other snap leaves the
                    // location at the origin, so only the offset remains.
                    if (snap.SnapType == DrawingSnapType.Point)
                    {
                        location = snap.Points[0];
                    }

                    else if (snap.SnapType == DrawingSnapType.Rectangle && snap.SnapDesignation == DrawingSnapDesignation.ComponentBounds)
                    {
                        location = mathService.GetRectangleCenter(new Rect(snap.Points[0], snap.Points[1]));
                    }
                    else if (snap.SnapType == DrawingSnapType.Line)
                    {
                        location = mathService.GetLineMiddlePoint(snap.Points[0], snap.Points[1]);
                    }
                    else if(snap.SnapType == DrawingSnapType.Arc)
                    {
                        location = snap.Arc.Center;
                    }
                    
                }
                else
                {
                    throw new Exception();
                }
            }

            return new[] { (Vector)(location + anchorOffset) };
        }

        /// <summary>
        /// Unlike TryBindAnchorToSnap, First throws when no item has the anchor's target id.
        /// </summary>
        public IDrawingItemRenderer GetSnapTargetRenderer(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor)
        {
            var snapTargetItem = pageRenderer.Page.Items.First(x => x.Id == anchor.SnapTargetItemId);
            var snapTargetRenderer = pageRenderer.GetItemRenderer(snapTargetItem);
            return snapTargetRenderer;
        }

        /// <summary>
        /// Only snap anchors yield a designator, looked up by snap id; every other anchor type
        /// returns null.
        /// </summary>
        public string GetSnapTargetComponentDesigator(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor)
        {
            if (anchor.AnchorType == CalloutAnchorType.Snap)
            {
                string designator = drawingSnappingService.GetGroupInstanceIdBySnapId(anchor.SnapId);
                return designator;
            }
            return null;
        }

       
        #endregion
    }
}
