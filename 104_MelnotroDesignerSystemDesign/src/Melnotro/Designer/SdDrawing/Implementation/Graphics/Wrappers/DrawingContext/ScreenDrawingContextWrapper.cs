// The drawing context wrapper over a WPF DrawingContext (screen rendering), created by DrawingContextWrapper.Create.
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Bitmap = System.Drawing.Bitmap;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    /// <summary>Draws on a WPF DrawingContext in its own (canvas) units; angles of arcs in radians, counter-clockwise.</summary>
    public class ScreenDrawingContextWrapper : DrawingContextWrapper
    {
        private readonly IGraphicResourcesService graphicResourcesService;
        private readonly ITextCachingService textCachingService;

        public ScreenDrawingContextWrapper(System.Windows.Media.DrawingContext drawingContext, IGraphicResourcesService graphicResourcesService,
            ITextCachingService textCachingService)
        {
            DrawingContext = drawingContext;
            this.graphicResourcesService = graphicResourcesService;
            this.textCachingService = textCachingService;
        }

        public System.Windows.Media.DrawingContext DrawingContext { get; }

        public override void PushTransform(Transform transform) => DrawingContext.PushTransform(transform);

        public override void PushRotateTransform(double angleInDegrees, double centerX, double centerY)
            => DrawingContext.PushTransform(new RotateTransform(angleInDegrees, centerX, centerY));

        public override void PushTranslateTransform(double x, double y) => DrawingContext.PushTransform(new TranslateTransform(x, y));

        public override void PushScaleTransform(double x, double y) => DrawingContext.PushTransform(new ScaleTransform(x, y));

        public override void PopTransform() => DrawingContext.Pop();

        public override void PushClip(StreamGeometryWrapper clip)
            => DrawingContext.PushClip(((ScreenStreamGeometryWrapper)clip).Geometry);

        public override void PopClip() => DrawingContext.Pop();

        public override void DrawArc(Rect rect, double startAngle, double sweepAngle, LineStyle lineStyle, FillStyle fillStyle)
        {
            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            var rx = rect.Width / 2;
            var ry = rect.Height / 2;
            Point PointAt(double angle) => new Point(center.X + rx * System.Math.Cos(angle), center.Y - ry * System.Math.Sin(angle));

            var start = PointAt(startAngle);
            var end = PointAt(startAngle + sweepAngle);
            var arc = new ArcSegment(end, new Size(rx, ry), 0, System.Math.Abs(sweepAngle) > System.Math.PI,
                sweepAngle > 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true);
            var figure = new PathFigure { StartPoint = start, IsFilled = fillStyle != null };
            figure.Segments.Add(arc);
            if (fillStyle != null)
            {
                figure.Segments.Add(new LineSegment(center, false));
                figure.IsClosed = true;
            }
            var geometry = new PathGeometry(new[] { figure });
            DrawingContext.DrawGeometry(fillStyle == null ? null : graphicResourcesService.GetBrush(fillStyle),
                lineStyle == null ? null : graphicResourcesService.GetPen(lineStyle), geometry);
        }

        public override void DrawLine(Point p1, Point p2, LineStyle lineStyle)
            => DrawingContext.DrawLine(graphicResourcesService.GetPen(lineStyle), p1, p2);

        public override void DrawRectangle(Rect rect, LineStyle lineStyle, FillStyle fillStyle)
            => DrawingContext.DrawRectangle(fillStyle == null ? null : graphicResourcesService.GetBrush(fillStyle),
                lineStyle == null ? null : graphicResourcesService.GetPen(lineStyle), rect);

        public override void DrawRoundedRectangle(Rect rect, Size radius, LineStyle lineStyle, FillStyle fillStyle)
            => DrawingContext.DrawRoundedRectangle(fillStyle == null ? null : graphicResourcesService.GetBrush(fillStyle),
                lineStyle == null ? null : graphicResourcesService.GetPen(lineStyle), rect, radius.Width, radius.Height);

        public override void DrawBitmap(Rect rect, Bitmap bitmap)
        {
            if (bitmap == null)
                return;
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                DrawingContext.DrawImage(image, rect);
            }
        }

        /// <summary>Draws the glyph geometry scaled and moved onto the rectangle.</summary>
        public override void DrawGlyph(Rect rect, BaseGlyph glyph, LineStyle lineStyle, FillStyle fillStyle)
        {
            var geometry = glyph.GlyphGeometry.Clone();
            var bounds = geometry.Bounds;
            if (bounds.IsEmpty || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            var transform = new TransformGroup();
            transform.Children.Add(new TranslateTransform(-bounds.X, -bounds.Y));
            transform.Children.Add(new ScaleTransform(rect.Width / bounds.Width, rect.Height / bounds.Height));
            transform.Children.Add(new TranslateTransform(rect.X, rect.Y));
            geometry.Transform = transform;
            DrawingContext.DrawGeometry(fillStyle == null ? null : graphicResourcesService.GetBrush(fillStyle),
                lineStyle == null ? null : graphicResourcesService.GetPen(lineStyle), geometry);
        }

        /// <summary>
        /// Draws the text line by line upward from the location (its bottom), aligned within the maximum width; lines
        /// that would pass the maximum height are left out.
        /// </summary>
        public override void DrawText(string text, Point location, FontStyle font, Color color,
            HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment verticalAlignment = VerticalAlignment.Top,
            double? maxTextWidth = null, double? maxTextHeight = null)
        {
            if (string.IsNullOrEmpty(text))
                return;
            var ft = textCachingService.GetFormattedText(text, font, color, horizontalAlignment, maxTextWidth);
            var typeface = graphicResourcesService.GetTypeface(font);
            var brush = graphicResourcesService.GetBrush(color);
            var y = location.Y - ft.Height;
            double usedHeight = 0;
            foreach (var line in ft.FormattedLines)
            {
                if (maxTextHeight.HasValue && usedHeight + line.Size.Height > maxTextHeight.Value)
                    return;
                var lineText = text.Substring(line.TextStartIndex, line.TextLength).TrimEnd('\r', '\n');
                var width = maxTextWidth ?? 0;
                var factor = horizontalAlignment == HorizontalAlignment.Center ? 0.5 : horizontalAlignment == HorizontalAlignment.Right ? 1 : 0;
                var x = location.X + (width - line.Size.Width) * factor;
                var formatted = new FormattedText(lineText, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                    font?.Size > 0 ? font.Size : 10, brush);
                DrawingContext.DrawText(formatted, new Point(x, y));
                y += line.Size.Height;
                usedHeight += line.Size.Height;
            }
        }
    }
}
