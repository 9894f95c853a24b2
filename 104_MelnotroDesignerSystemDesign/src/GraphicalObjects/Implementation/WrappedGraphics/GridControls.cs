// The page grid and grid cursor controls of the System Design editor's DocumentPageControl.
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Rendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.WrappedGraphics
{
    /// <summary>The fine grid (every grid step) or the coarse grid (every GridMultiplier steps).</summary>
    public enum DocumentPageGridControlMode
    {
        Micro,
        Macro
    }

    /// <summary>Draws the grid lines of a page inside its sheet margins.</summary>
    internal class DocumentPageGridControl : FrameworkElement
    {
        private readonly DocumentPageGridControlMode mode;
        private readonly DocumentPageControl pageControl;

        public DocumentPageGridControl(DocumentPageGridControlMode mode, DocumentPageControl pageControl)
        {
            this.mode = mode;
            this.pageControl = pageControl;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var page = pageControl.Page;
            var options = page?.Document?.DocumentOptions;
            if (options == null || !options.GridVisible)
                return;
            var step = mode == DocumentPageGridControlMode.Macro ? pageControl.GridSize * options.GridMultiplier : pageControl.GridSize;
            if (step <= 0)
                return;
            var margin = page.SheetProperties.Margin;
            var size = page.SheetProperties.Size;
            var area = new Rect(new Point(margin.Left, margin.Top),
                new Point(size.Width - margin.Right, size.Height - margin.Bottom));
            var color = options.GridColor;
            if (mode == DocumentPageGridControlMode.Micro)
                color.A = (byte)(color.A / 2);
            var pen = new Pen(new SolidColorBrush(color), mode == DocumentPageGridControlMode.Macro ? 0.5 : 0.25);
            pen.Freeze();
            for (var x = area.Left; x <= area.Right; x += step)
                drawingContext.DrawLine(pen, new Point(x, area.Top), new Point(x, area.Bottom));
            for (var y = area.Top; y <= area.Bottom; y += step)
                drawingContext.DrawLine(pen, new Point(area.Left, y), new Point(area.Right, y));
        }
    }

    /// <summary>A small cross at the grid point the cursor snaps to.</summary>
    internal class GridCursor : FrameworkElement
    {
        private readonly DocumentPageControl pageControl;

        public GridCursor(DocumentPageControl pageControl)
        {
            this.pageControl = pageControl;
            IsHitTestVisible = false;
        }

        public Point Location { get; set; }

        public bool Visible { get; set; }

        public double GridSize { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!Visible)
                return;
            var half = GridSize / 2;
            var pen = new Pen(new SolidColorBrush(pageControl.Page?.Document?.DocumentOptions?.GridColor ?? Colors.Gray), 0.5);
            pen.Freeze();
            drawingContext.DrawLine(pen, new Point(Location.X - half, Location.Y), new Point(Location.X + half, Location.Y));
            drawingContext.DrawLine(pen, new Point(Location.X, Location.Y - half), new Point(Location.X, Location.Y + half));
        }
    }
}
