/*
 * Shared base for arc creation and arc editing. Editing stops on a right click and needs mouse
 * capture and the grid cursor. GetSnapPoint asks the page renderer for the nearest snap, and
 * HighlightSnaps shows that snap on the editing page.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc
{
    [Export(typeof (IDrawingItemEditor))]
    public abstract class ArcDrawingItemEditorBase : DrawingItemEditor<ArcDocumentItem>
    {
        public override bool RightMouseClickStopsEditing => true;

        public override bool NeedGridCursor => true;

        public override bool NeedsMouseCapture => true;

        /// <summary>
        /// Returns null when snapping is off. Otherwise returns the closest snap within
        /// SnappingDistance of the hit point. The edited arc itself is left out so it does not snap
        /// to its own points. Vertex snaps count only with SnapToVertices, and circle centre snaps
        /// only with SnapToCircleCenters.
        /// </summary>
        protected DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }
            var options = Model.Document.DocumentOptions;
            IDrawingItemRenderer snapRenderer;
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage,
                Model.Document.DocumentOptions.SnappingDistance,
                (DrawingDocumentItem item) => item != Model,
                (DrawingDocumentItem item, DrawingSnapPrimitive snap) =>
                    (options.SnapToVertices && snap.SnapType == DrawingSnapType.Vertex) ||
                    (options.SnapToCircleCenters && snap.SnapDesignation == DrawingSnapDesignation.CircleCenter),
                out snapRenderer);
        }

        /// <summary>
        /// A null snap passes null, which hands the highlighting service no snaps to show.
        /// </summary>
        protected void HighlightSnaps(DrawingSnapPrimitive snap)
        {
            if (EditingPage != null)
            {
                SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, EditingPage,
                    snap != null ? new[] { snap } : null);
            }
        }
    }
}
