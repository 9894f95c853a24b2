/*
 * Tool context that describes where the pointer is: its position on the page, the page and items
 * under it, and whether it lies outside the document. It accepts a bare point, a single hit-test
 * result or an array of results, each routed to its own Update.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    public class MouseDrawingToolContext : DrawingToolContextBase
    {
        public MouseDrawingToolContext()
        {
            // Each source type gets its own handler; a bare Point is taken as a position inside
            // the page.
            RegisterSourceHandler<DrawingHitTestResult>(Update);
            RegisterSourceHandler<DrawingHitTestResult[]>(Update);
            RegisterSourceHandler<Point>(Update);
        }

        public bool IsInsidePage { get; private set; }

        public bool IsOutsideDocument { get; private set; }

        public DrawingDocumentItem[] ItemsOver { get; private set; }

        public DrawingDocumentPage PageOver { get; private set; }

        public Point Position { get; private set; }

        public DrawingDocumentItem TopItemOver { get; private set; }

        private void Update(Point point)
        {
            // Only the position and the flags change here; PageOver, TopItemOver and ItemsOver
            // keep their previous values.
            Position = point;
            IsInsidePage = true;
            IsOutsideDocument = false;
        }

        private void Update(DrawingHitTestResult hitTest)
        {
            // A null hit means outside the document, with Position at the origin.
            Position = hitTest?.PointOnPage ?? new Point();
            PageOver = hitTest?.Page;
            TopItemOver = hitTest?.DrawingItem;
            IsOutsideDocument = hitTest == null;
            IsInsidePage = hitTest?.Page != null;
        }

        private void Update(DrawingHitTestResult[] hitTests)
        {
            // The first result is treated as the top one; an empty array gives the same values as
            // a null hit, with ItemsOver an empty array.
            var hit = hitTests.FirstOrDefault();
            Position = hit?.PointOnPage ?? new Point();
            PageOver = hit?.Page;
            TopItemOver = hit?.DrawingItem;
            IsOutsideDocument = hit == null;
            IsInsidePage = hit?.Page != null;
            // Results without a drawing item are dropped from ItemsOver.
            ItemsOver = hitTests?.Where(i => i.DrawingItem != null).Select(i => i.DrawingItem).ToArray();
        }
    }
}
