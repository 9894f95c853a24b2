// Path geometry built for a drawing context (screen or PDF) and the screen drawing context.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry
{
    /// <summary>
    /// A path (figures of lines and arcs, ellipses) drawn into the context it was created for. Points are in the
    /// context's coordinates; the in-page variant takes page coordinates and maps them to the page canvas.
    /// </summary>
    public abstract class StreamGeometryWrapper
    {
        private readonly Func<Point, Point> map;

        protected StreamGeometryWrapper(DrawingContextWrapper context, Func<Point, Point> map)
        {
            Context = context;
            this.map = map ?? (p => p);
        }

        protected DrawingContextWrapper Context { get; }

        public static StreamGeometryWrapper Create(DrawingContextWrapper context, IComponentCompositionService componentCompositionService)
            => Create(context, null, componentCompositionService);

        public static StreamGeometryWrapper CreateInPageCoords(DrawingContextWrapper context, IDrawingPageRenderer pageRenderer, IComponentCompositionService componentCompositionService)
            => Create(context, pageRenderer.PointOnPageToCanvas, componentCompositionService);

        private static StreamGeometryWrapper Create(DrawingContextWrapper context, Func<Point, Point> map, IComponentCompositionService componentCompositionService)
        {
            var real = context;
            while (real is PageCoordsAdapterDrawingContextWrapper adapter)
                real = adapter.RealContext;
            if (real is PdfDrawingContextWrapper)
                return new PdfStreamGeometryWrapper(real, map, componentCompositionService.Resolve<IMeasurementUnitsService>(),
                    componentCompositionService.Resolve<IGraphicResourcesService>());
            return new ScreenStreamGeometryWrapper(real, map, componentCompositionService.Resolve<IGraphicResourcesService>());
        }

        protected Point Map(Point point) => map(point);

        public abstract void BeginFigure(Point startPoint, bool isFilled, bool isClosed);

        public abstract void LineTo(Point point, bool isStroked, bool isSmoothJoin);

        public abstract void ArcTo(Point point, double radius, bool isLargeArc, SweepDirection sweepDirection, bool isStroked);

        public abstract void AddEllipse(Point center, Size radius, bool isFilled);

        /// <summary>Draws the path with the line style (no outline when null) and fill (none when null).</summary>
        public abstract void Draw(LineStyle lineStyle, FillStyle fillStyle);
    }

    /// <summary>The path as a WPF geometry, drawn on the screen drawing context.</summary>
    public class ScreenStreamGeometryWrapper : StreamGeometryWrapper
    {
        private readonly IGraphicResourcesService graphicResourcesService;
        private readonly PathGeometry geometry = new PathGeometry();
        private PathFigure figure;

        public ScreenStreamGeometryWrapper(DrawingContextWrapper context, Func<Point, Point> map, IGraphicResourcesService graphicResourcesService)
            : base(context, map)
        {
            this.graphicResourcesService = graphicResourcesService;
        }

        public System.Windows.Media.Geometry Geometry => geometry;

        public override void BeginFigure(Point startPoint, bool isFilled, bool isClosed)
        {
            figure = new PathFigure { StartPoint = Map(startPoint), IsFilled = isFilled, IsClosed = isClosed };
            geometry.Figures.Add(figure);
        }

        public override void LineTo(Point point, bool isStroked, bool isSmoothJoin)
        {
            Figure.Segments.Add(new LineSegment(Map(point), isStroked) { IsSmoothJoin = isSmoothJoin });
        }

        public override void ArcTo(Point point, double radius, bool isLargeArc, SweepDirection sweepDirection, bool isStroked)
        {
            Figure.Segments.Add(new ArcSegment(Map(point), new Size(radius, radius), 0, isLargeArc, sweepDirection, isStroked));
        }

        public override void AddEllipse(Point center, Size radius, bool isFilled)
        {
            var c = Map(center);
            var ellipse = new EllipseGeometry(c, radius.Width, radius.Height);
            var path = PathGeometry.CreateFromGeometry(ellipse);
            foreach (var f in path.Figures)
            {
                f.IsFilled = isFilled;
                geometry.Figures.Add(f.Clone());
            }
        }

        public override void Draw(LineStyle lineStyle, FillStyle fillStyle)
        {
            var screen = Context as ScreenDrawingContextWrapper;
            screen?.DrawingContext.DrawGeometry(
                fillStyle == null ? null : graphicResourcesService.GetBrush(fillStyle),
                lineStyle == null ? null : graphicResourcesService.GetPen(lineStyle),
                geometry);
        }

        private PathFigure Figure
        {
            get
            {
                if (figure == null)
                    BeginFigure(new Point(), false, false);
                return figure;
            }
        }
    }

    /// <summary>The path as a PDF graphics path (points converted to PDF units), drawn on the PDF page.</summary>
    public class PdfStreamGeometryWrapper : StreamGeometryWrapper
    {
        private readonly IMeasurementUnitsService measurementUnitsService;
        private readonly IGraphicResourcesService graphicResourcesService;
        private Point current;
        private bool closeFigure;

        public PdfStreamGeometryWrapper(DrawingContextWrapper context, Func<Point, Point> map, IMeasurementUnitsService measurementUnitsService,
            IGraphicResourcesService graphicResourcesService)
            : base(context, map)
        {
            this.measurementUnitsService = measurementUnitsService;
            this.graphicResourcesService = graphicResourcesService;
        }

        public XGraphicsPath Path { get; } = new XGraphicsPath();

        public override void BeginFigure(Point startPoint, bool isFilled, bool isClosed)
        {
            EndFigure();
            Path.StartFigure();
            current = ToPdf(startPoint);
            closeFigure = isClosed;
        }

        public override void LineTo(Point point, bool isStroked, bool isSmoothJoin)
        {
            var next = ToPdf(point);
            Path.AddLine(current.X, current.Y, next.X, next.Y);
            current = next;
        }

        public override void ArcTo(Point point, double radius, bool isLargeArc, SweepDirection sweepDirection, bool isStroked)
        {
            var next = ToPdf(point);
            var r = measurementUnitsService.PointsToPdf(radius);
            Path.AddArc(new XPoint(current.X, current.Y), new XPoint(next.X, next.Y), new XSize(r, r), 0, isLargeArc,
                sweepDirection == SweepDirection.Clockwise ? XSweepDirection.Clockwise : XSweepDirection.Counterclockwise);
            current = next;
        }

        public override void AddEllipse(Point center, Size radius, bool isFilled)
        {
            EndFigure();
            var c = ToPdf(center);
            var rx = measurementUnitsService.PointsToPdf(radius.Width);
            var ry = measurementUnitsService.PointsToPdf(radius.Height);
            Path.AddEllipse(c.X - rx, c.Y - ry, 2 * rx, 2 * ry);
        }

        public override void Draw(LineStyle lineStyle, FillStyle fillStyle)
        {
            EndFigure();
            var pdf = Context as PdfDrawingContextWrapper;
            if (pdf == null)
                return;
            var pen = lineStyle == null ? null : graphicResourcesService.GetPdfPen(lineStyle);
            var brush = fillStyle == null ? null : graphicResourcesService.GetPdfBrush(fillStyle);
            if (pen != null && brush != null)
                pdf.DrawingContext.DrawPath(pen, brush, Path);
            else if (brush != null)
                pdf.DrawingContext.DrawPath(brush, Path);
            else if (pen != null)
                pdf.DrawingContext.DrawPath(pen, Path);
        }

        private void EndFigure()
        {
            if (closeFigure)
                Path.CloseFigure();
            closeFigure = false;
        }

        private Point ToPdf(Point point) => measurementUnitsService.PointsToPdf(Map(point));
    }
}
