/*
 * Page-level renderer contract. It searches the page's items for the closest snap to a window
 * point, hands out the renderer for a given item and exposes its composition service. It also
 * forwards mouse moves, shows or hides the grid cursor, and converts points and rects between page
 * and canvas space. It is IDisposable.
 */
using Melnotro.Infrastructure.Composition;
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public interface IDrawingPageRenderer : IDisposable
    {
        /// <summary>
        /// itemFilter screens items and snapFilter screens each item's snaps, receiving both the
        /// item and the candidate snap.
        /// </summary>
        Snaps.DrawingSnapPrimitive GetClosestSnap(Point windowPoint, double snapDistance, Func<DrawingDocumentItem, bool> itemFilter, Func<DrawingDocumentItem, Snaps.DrawingSnapPrimitive, bool> snapFilter);

        /// <summary>
        /// Runs the same search as the overload above and also reports a renderer through
        /// hitItemRenderer.
        /// </summary>
        Snaps.DrawingSnapPrimitive GetClosestSnap(Point windowPoint, double snapDistance, Func<DrawingDocumentItem, bool> itemFilter, Func<DrawingDocumentItem, Snaps.DrawingSnapPrimitive, bool> snapFilter, out IDrawingItemRenderer hitItemRenderer);
     
        IDrawingDocumentRenderer    ParentDocumentControl { get; }
        FrameworkElement            Control { get; }
        DrawingDocumentPage         Page { get; }

        IDrawingItemRenderer        GetItemRenderer(DrawingDocumentItem item);

        IComponentCompositionService    GetCompositionService ();

        //Mouse events
        void OnMouseMove ( object sender, MouseEventArgs e );

        //Grid
        void ShowGridCursor();
        void HideGridCursor();
        /// <summary>
        /// Page-to-canvas and canvas-to-page conversions come in pairs, for points here and for
        /// rects below.
        /// </summary>
        Point PointOnPageToCanvas(Point canvas);
        Point PointOnCanvasToPage(Point page);

        Rect RectOnPageToCanvas(Rect canvas);
        Rect RectOnCanvasToPage(Rect page);
    }
}
