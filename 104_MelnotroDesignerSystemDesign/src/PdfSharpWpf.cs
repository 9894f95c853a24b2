// The PDF writer's calls that take WPF geometry types (the PDF export was written for a WPF build of PDFsharp;
// PDFsharp 6.2.4 core is what is served): conversions and the overloads the PDF drawing context calls.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    static class DrawerHelper
    {
        public static Vector ToVector(Point point)
        {
            return new Vector(point.X, point.Y);
        }
    }

    static class PdfWpf
    {
        public static XRect ToXRect(Rect rect)
        {
            return new XRect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static XPoint ToXPoint(Point point)
        {
            return new XPoint(point.X, point.Y);
        }

        /// <summary>The bitmap goes to PDFsharp as PNG, which keeps transparency.</summary>
        public static XImage FromBitmapSource(BitmapSource bitmapSource)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        /// <summary>Builds a path from a flattened geometry: every figure becomes a polyline.</summary>
        public static XGraphicsPath ToPath(PathGeometry geometry)
        {
            var path = new XGraphicsPath();
            path.FillMode = geometry.FillRule == FillRule.Nonzero ? XFillMode.Winding : XFillMode.Alternate;
            foreach (PathFigure figure in geometry.Figures)
            {
                var points = new System.Collections.Generic.List<XPoint> { ToXPoint(figure.StartPoint) };
                foreach (PathSegment segment in figure.Segments)
                {
                    if (segment is LineSegment line)
                        points.Add(ToXPoint(line.Point));
                    else if (segment is PolyLineSegment poly)
                        foreach (Point p in poly.Points)
                            points.Add(ToXPoint(p));
                }
                path.StartFigure();
                path.AddLines(points.ToArray());
                if (figure.IsClosed)
                    path.CloseFigure();
            }
            return path;
        }

        public static void DrawGeometry(this XGraphics graphics, XPen pen, XBrush brush, XGraphicsPath path)
        {
            if (brush == null)
                graphics.DrawPath(pen, path);
            else
                graphics.DrawPath(pen, brush, path);
        }

        public static void DrawRoundedRectangle(this XGraphics graphics, XPen pen, XBrush brush, Rect rect, Size ellipseSize)
        {
            graphics.DrawRoundedRectangle(pen, brush, ToXRect(rect), new XSize(ellipseSize.Width, ellipseSize.Height));
        }

        /// <summary>PDFsharp 6 measures strings itself; the measuring callback is not taken.</summary>
        public static void DrawString(this XGraphics graphics, string text, XFont font, XBrush brush, XRect rect, XStringFormat format, Func<string, XFont, XSize> measure)
        {
            graphics.DrawString(text, font, brush, rect, format);
        }

        /// <summary>XGraphics.Transform is read-only in PDFsharp 6: the current matrix is replaced by multiplying with
        /// its inverse and the wanted matrix.</summary>
        public static void SetTransform(this XGraphics graphics, XMatrix matrix)
        {
            XMatrix inverse = graphics.Transform;
            inverse.Invert();
            graphics.MultiplyTransform(matrix * inverse, XMatrixOrder.Prepend);
        }
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text
{
    /// <summary>A hatched fill: lines of the given spacing and thickness over a back colour, turned by the rotation.</summary>
    public class XHatchBrush : XBrush
    {
        public XHatchBrush(double spacing, double lineThickness, XColor foreColor, XColor backColor, XHatchMode hatchMode, double rotation)
        {
            Spacing = spacing;
            LineThickness = lineThickness;
            ForeColor = foreColor;
            BackColor = backColor;
            HatchMode = hatchMode;
            Rotation = rotation;
        }

        public double Spacing { get; }
        public double LineThickness { get; }
        public XColor ForeColor { get; }
        public XColor BackColor { get; }
        public XHatchMode HatchMode { get; }
        public double Rotation { get; }
    }
}
