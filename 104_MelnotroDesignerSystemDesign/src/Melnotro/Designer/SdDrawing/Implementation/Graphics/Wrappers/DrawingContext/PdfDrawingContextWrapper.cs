/*
 * Renders drawing primitives into a PdfSharp XGraphics, converting each coordinate, length and
 * offset from points to PDF units through the measurement units service. Pens, brushes and fonts
 * come from the graphic resources service. Text line breaking and measurement come from the text
 * caching service, which works in points, so values cross between the two unit systems in both
 * directions. Transform and clip pushes record the prior matrix or graphics state on two separate
 * stacks, and each pop restores the most recent entry. Glyphs are flattened to path geometry,
 * scaled and moved into the target rectangle, then converted to a PdfSharp path.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Implementation.Native;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;

using XBrush = PdfSharp.Drawing.XBrush;
using XFont = PdfSharp.Drawing.XFont;
using Bitmap = System.Drawing.Bitmap;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{

    using Math = System.Math;
    class PdfDrawingContextWrapper : DrawingContextWrapper
    {
        private IGraphicResourcesService graphicResourcesService;
        private IMeasurementUnitsService measurementUnitsService;
        private ITextCachingService textCachingService;

        /// <summary>
        /// Holds one saved graphics state per PushClip; PopClip restores from it in LIFO order.
        /// Popping with the stack empty throws InvalidOperationException.
        /// </summary>
        private Stack<XGraphicsState> clipStack = new Stack<XGraphicsState>();
        /// <summary>
        /// Holds the matrix that was current before each transform push. PopTransform puts it back,
        /// so pops must mirror pushes in reverse order.
        /// </summary>
        private Stack<PdfSharp.Drawing.XMatrix> transformStack = new Stack<PdfSharp.Drawing.XMatrix>();

        public PdfDrawingContextWrapper(
            XGraphics drawingContext, 
            IGraphicResourcesService graphicResourcesService, 
            ITextCachingService textCachingService, 
            IMeasurementUnitsService measurementUnitsService)
        {
            this.DrawingContext = drawingContext;
            this.graphicResourcesService = graphicResourcesService;
            this.textCachingService = textCachingService;
            this.measurementUnitsService = measurementUnitsService;
        }

        public XGraphics DrawingContext { get; private set; }

        #region Primitives

        public override void DrawArc(
            Rect rect,
            double startAngle,
            double sweepAngle,
            LineStyle lineStyle,
            FillStyle fillStyle)
        {
            // rs is the top-left corner in PDF units. re is the rectangle's width and height as a
            // vector, not a second corner.
            Vector rs = DrawerHelper.ToVector(measurementUnitsService.PointsToPdf(rect.TopLeft));
            Vector re = DrawerHelper.ToVector(measurementUnitsService.PointsToPdf(rect.BottomRight)) - rs;

            // The angles arrive in radians and PdfSharp takes degrees. For example, π/2 becomes
            // 90. They are negated below so the drawn arc runs the same way as the end points,
            // whose y uses cy - r·sin.
            float currentStartAngle = (float)(startAngle * 180 / Math.PI);
            float currentSweepAngle = (float)(sweepAngle * 180 / Math.PI);

            XPen pen = graphicResourcesService.GetPdfPen(lineStyle);
            // Without a fill style, only the outline of the arc is stroked.
            if(fillStyle == null)
            {
                DrawingContext.DrawArc(pen, rs.X, rs.Y, re.X, re.Y, -currentStartAngle, -currentSweepAngle);
            }
            else
            {
                XBrush brush = graphicResourcesService.GetPdfBrush(fillStyle);

                // The pie slice is built from the ellipse center and radii. Example: rs = (0, 0)
                // and re = (100, 50) give center (50, 25), r1 = 50 and r2 = 25. Start 0 with sweep
                // π/2 gives start (100, 25) and end (50, 0).
                Vector c00 = rs + re / 2;
                double cx = c00.X;
                double cy = c00.Y;
                double r1 = re.X / 2;
                double r2 = re.Y / 2;

                double start_x = cx + r1 * Math.Cos(startAngle);
                double start_y = cy - r2 * Math.Sin(startAngle);

                double end_x = cx + r1 * Math.Cos(startAngle + sweepAngle);
                double end_y = cy - r2 * Math.Sin(startAngle + sweepAngle);

                XGraphicsPath path = new XGraphicsPath();
                path.StartFigure();
                // The figure is the arc, a line from the arc end to the center, then a line back
                // to the arc start. Closing the figure gives a filled wedge.
                path.AddArc(rs.X, rs.Y, re.X, re.Y, -currentStartAngle, -currentSweepAngle);
                path.AddLine(end_x, end_y, cx, cy);
                path.AddLine(cx, cy, start_x, start_y);
                path.CloseFigure();
                DrawingContext.DrawPath(pen, brush, path);

                // Уберем заливку контура
                DrawingContext.DrawArc(pen, rs.X, rs.Y, re.X, re.Y, -currentStartAngle, -currentSweepAngle);
            }
        }

        public override void DrawBitmap(Rect rect, Bitmap bitmap)
        {
            // GetHbitmap creates a GDI handle. The finally block releases it even when the
            // conversion throws, so the handle does not outlive this call.
            IntPtr hbitmap = bitmap.GetHbitmap();
            BitmapSource bitmapSource;
            try
            {
                bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                    hbitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                NativeMethods.DeleteObject(hbitmap);
            }

            // The WPF bitmap source is turned into a PdfSharp image and stretched over the target
            // rectangle, whose corners are converted to PDF units.
            XImage image = PdfWpf.FromBitmapSource(bitmapSource);
            DrawingContext.DrawImage(
                image, 
                PdfWpf.ToXRect(
                    new Rect(
                        measurementUnitsService.PointsToPdf(rect.TopLeft), 
                        measurementUnitsService.PointsToPdf(rect.BottomRight)
                    )
                )
            );
        }

        public override void DrawGlyph(Rect rect, BaseGlyph glyph, LineStyle lineStyle, FillStyle fillStyle)
        {
            // The thickness of the passed line style is changed while the pen is built and then
            // restored.
            if(lineStyle == null)
            {
                throw new ArgumentNullException("lineStyle");
            }

            // The target rectangle is converted to PDF units before the geometry is fitted to it.
            Rect pdfRect = new Rect(
                measurementUnitsService.PointsToPdf(rect.TopLeft),
                measurementUnitsService.PointsToPdf(rect.BottomRight));

            //
            // prior to scaling thickness should be lowered, 
            // because scaling effectively makes thickness twice as 
            // high as should be
            //
            var originalThickness = lineStyle.Thickness;
            // Example: a thickness of 2 builds a pen of thickness 1. The caller's style is back at
            // 2 once the pen exists.
            lineStyle.Thickness /= 2;
            XPen pen = graphicResourcesService.GetPdfPen(lineStyle);
            lineStyle.Thickness = originalThickness;

            // The glyph is flattened to line segments. It is then scaled to the rectangle's size
            // and moved so that its bounds start at the rectangle's top-left corner.
            PathGeometry geometry = glyph.GlyphGeometry.GetFlattenedPathGeometry();
            PathGeometry scaledGeometry = GetScaledGeometry(geometry, pdfRect);
            XGraphicsPath path = PdfWpf.ToPath(GetTranslatedGeometry(pdfRect, scaledGeometry));

            DrawingContext.DrawGeometry(
                pen,
                fillStyle != null ? graphicResourcesService.GetPdfBrush(fillStyle) : null,
                path);
        }

        public override void DrawLine(Point p1, Point p2, LineStyle lineStyle)
        {
            // Each end point is converted separately. The pen comes from the line style unchanged.
            DrawingContext.DrawLine(
                graphicResourcesService.GetPdfPen(lineStyle),
                measurementUnitsService.PointsToPdf(p1).X,
                measurementUnitsService.PointsToPdf(p1).Y,
                measurementUnitsService.PointsToPdf(p2).X,
                measurementUnitsService.PointsToPdf(p2).Y);
        }

        public override void DrawRectangle(Rect rect, LineStyle lineStyle, FillStyle fillStyle)
        {
            // A null line or fill style yields a null pen or brush, so the rectangle is only
            // filled or only stroked.
            DrawingContext.DrawRectangle(
                    lineStyle == null ? null : graphicResourcesService.GetPdfPen(lineStyle),
                    fillStyle == null ? null : graphicResourcesService.GetPdfBrush(fillStyle),
                    
                    PdfWpf.ToXRect(
                        new Rect(
                            measurementUnitsService.PointsToPdf(rect.TopLeft), 
                            measurementUnitsService.PointsToPdf(rect.BottomRight)
                        )
                    )
                );
        }

        public override void DrawText(
            string text,
            Point location,
            FontStyle font,
            Color color,
            HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment verticalAlignment = VerticalAlignment.Top,
            double? maxTextWidth = null,
            double? maxTextHeight = null)
        {
            XFont xfont = graphicResourcesService.GetPdfFont(font);
            XBrush xcolor = graphicResourcesService.GetPdfBrush(color);
            // Line breaking comes from the text caching service in points. maxTextHeight is not
            // passed on here; it is applied line by line below.
            var ft = textCachingService.GetFormattedText(text, font, color, horizontalAlignment, maxTextWidth);

            Point currLocation = location;
            // Drawing starts one full text height above the given location. Each line then moves
            // down by its own height.
            currLocation.Y -= ft.Height;

            double middleHeight = 0;
            foreach(var line in ft.FormattedLines)
            {
                if( maxTextHeight.HasValue )
                {
                    if (middleHeight + line.Size.Height > maxTextHeight.Value)
                        return;
                }

                // Each line is cut from the original string by the start and length that the
                // formatter reported.
                string txt = text.Substring(line.TextStartIndex, line.TextLength);
                PdfSharp.Drawing.XRect rect = new PdfSharp.Drawing.XRect();
                rect.Location = PdfWpf.ToXPoint(measurementUnitsService.PointsToPdf(currLocation));

                // Without maxTextWidth the rectangle keeps zero width. With a width, the string
                // alignment is applied within it.
                if( maxTextWidth.HasValue )
                {
                    rect.Width = measurementUnitsService.PointsToPdf(maxTextWidth.Value);
                }

                DrawingContext.DrawString(
                    txt.TrimEnd(new char[] { '\r', '\n' }),
                    xfont, xcolor, rect,
                    new PdfSharp.Drawing.XStringFormat() { Alignment = HorizontalAlignmentToXStringAlignment(horizontalAlignment) },
                    MeasureStringCallback
                    );

                currLocation.Y += line.Size.Height;
                middleHeight += line.Size.Height;
            }
        }

        public override void DrawRoundedRectangle(Rect rect, Size radius, LineStyle lineStyle, FillStyle fillStyle)
        {
            // A null line or fill style yields a null pen or brush, as in DrawRectangle.
            DrawingContext.DrawRoundedRectangle(
                    lineStyle == null ? null : graphicResourcesService.GetPdfPen(lineStyle),
                    fillStyle == null ? null : graphicResourcesService.GetPdfBrush(fillStyle),
                    
                    new Rect(
                            measurementUnitsService.PointsToPdf(rect.TopLeft), 
                            measurementUnitsService.PointsToPdf(rect.BottomRight)
                        ),
                    new Size(
                        measurementUnitsService.PointsToPdf(radius.Width)*2, // XPdfSharp wants to know diameter      
                        measurementUnitsService.PointsToPdf(radius.Height)*2)
                );
        }

        public override void PushClip(StreamGeometryWrapper clip)
        {
            // Only PdfStreamGeometryWrapper is accepted. Any other wrapper type throws
            // InvalidCastException at this cast.
            XGraphicsPath path = ((PdfStreamGeometryWrapper)clip).Path;
            // The graphics state is saved before the intersection, so the clip only narrows and
            // PopClip can return to the prior region.
            this.clipStack.Push(DrawingContext.Save());
            DrawingContext.IntersectClip(path);
        }

        public override void PopClip()
        {
            DrawingContext.Restore(clipStack.Pop());
        }

        #endregion


        #region Transformations

        public override void PopTransform()
        {
            // Restores the matrix saved by the matching push, whatever kind of transform that push
            // applied.
            DrawingContext.SetTransform(transformStack.Pop());
        }

        public override void PushRotateTransform(double angleInDegrees, double centerX, double centerY)
        {
            transformStack.Push(this.DrawingContext.Transform);
            // The center is converted to PDF units; the angle in degrees passes unchanged.
            DrawingContext.RotateAtTransform(angleInDegrees, new XPoint(measurementUnitsService.PointsToPdf(centerX), measurementUnitsService.PointsToPdf(centerY)));
        }

        public override void PushScaleTransform(double x, double y)
        {
            transformStack.Push(this.DrawingContext.Transform);
            // Scale factors are unitless and are not converted.
            DrawingContext.ScaleTransform(x, y);
        }

        public override void PushTransform(Transform transform)
        {
            // Translate, rotate and scale transforms are routed to the dedicated pushes, which
            // record the current matrix and convert units themselves. Each branch returns so the
            // matrix is not pushed twice.
            TranslateTransform translateTransform = transform as TranslateTransform;
            if (translateTransform != null)
            {
                PushTranslateTransform(translateTransform.X, translateTransform.Y);
                return;
            }

            RotateTransform rotateTransform = transform as RotateTransform;
            if (rotateTransform != null)
            {
                PushRotateTransform(rotateTransform.Angle, rotateTransform.CenterX, rotateTransform.CenterY);
                return;
            }

            ScaleTransform scaleTransform = transform as ScaleTransform;
            if (scaleTransform != null)
            {
                PushScaleTransform(scaleTransform.ScaleX, scaleTransform.ScaleY);
                return;
            }
            
            // hope it's a simple matrix transformation...
            
            transformStack.Push(this.DrawingContext.Transform);
            System.Windows.Media.Matrix m = transform.Value;
            DrawingContext.MultiplyTransform(new XMatrix(m.M11, m.M12, m.M21, m.M22, 
                measurementUnitsService.PointsToPdf(m.OffsetX),
                measurementUnitsService.PointsToPdf(m.OffsetY)));
        }

        public override void PushTranslateTransform(double x, double y)
        {
            transformStack.Push(this.DrawingContext.Transform);
            // Both offsets are converted from points to PDF units before translating.
            DrawingContext.TranslateTransform(measurementUnitsService.PointsToPdf(x), measurementUnitsService.PointsToPdf(y));
        }
        #endregion

        /// <summary>
        /// Returns the factor that scales dimension1 to dimension2, and 1 when they differ by less
        /// than 0.001. For example 50 and 200 give 4, and 200 and 50 give 0.25.
        /// </summary>
        private static double GetGeometryDelta(double dimension1, double dimension2)
        {
            double result;

            if (Math.Abs(dimension1 - dimension2) < 0.001)
            {
                result = 1;
            }
            else
            {
                // A non-positive first dimension gives 0, which collapses that axis. When both
                // dimensions are within 0.001 of each other, for example both 0, the first branch
                // gives 1 instead.
                result = dimension1 > 0 ? dimension2 / dimension1 : 0;
            }

            return result;
        }

        /// <summary>
        /// Moves the geometry so that the top-left of its bounds lands on the rectangle's top-left
        /// corner. Example: scaled bounds at (10, 10) and a rectangle at (100, 40) give a shift of
        /// (90, 30).
        /// </summary>
        private static PathGeometry GetTranslatedGeometry(Rect pdfRect, PathGeometry scaledGeometry)
        {
            Rect scaledBounds = scaledGeometry.Bounds;
            double deltaX = pdfRect.X - scaledBounds.X;
            double deltaY = pdfRect.Y - scaledBounds.Y;
            scaledGeometry.Transform = new TranslateTransform(deltaX, deltaY);
            // Flattening again bakes the translation into a new geometry, so its bounds reflect
            // the move.
            return scaledGeometry.GetFlattenedPathGeometry();
        }

        /// <summary>
        /// Width and height are scaled independently, so the glyph's aspect ratio is not kept.
        /// Example: bounds 50 × 20 into a 200 × 40 rectangle scale by 4 and 2.
        /// </summary>
        private PathGeometry GetScaledGeometry(PathGeometry geometry, Rect rect)
        {
            double deltaX = GetGeometryDelta(geometry.Bounds.Width, rect.Width);
            double deltaY = GetGeometryDelta(geometry.Bounds.Height, rect.Height);
            geometry.Transform = new ScaleTransform(deltaX, deltaY);
            // Flattening bakes the scale into a new geometry whose bounds are the scaled bounds,
            // which GetTranslatedGeometry then reads.
            return geometry.GetFlattenedPathGeometry();
        }

        private XLineAlignment HorizontalAlignmentToXLineAlignment(HorizontalAlignment horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    return PdfSharp.Drawing.XLineAlignment.Near;
                case HorizontalAlignment.Right:
                    return PdfSharp.Drawing.XLineAlignment.Far;
                case HorizontalAlignment.Center:
                    return PdfSharp.Drawing.XLineAlignment.Center;
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Maps left, right and center to Near, Far and Center. Any other value throws a plain
        /// Exception.
        /// </summary>
        private XStringAlignment HorizontalAlignmentToXStringAlignment(HorizontalAlignment horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    return PdfSharp.Drawing.XStringAlignment.Near;
                case HorizontalAlignment.Right:
                    return PdfSharp.Drawing.XStringAlignment.Far;
                case HorizontalAlignment.Center:
                    return PdfSharp.Drawing.XStringAlignment.Center;
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Rebuilds a point-based FontStyle from the PdfSharp font: bold, italic, strikeout and
        /// underline become decoration flags, and the size goes from PDF units to points. It
        /// measures with black color, left alignment and no width limit, then converts the width
        /// and height back to PDF units.
        /// </summary>
        private XSize MeasureStringCallback(string text, XFont font)
        {
            FontDecorationFlags flags = 0;

            if (font.Bold)
                flags = flags | FontDecorationFlags.Bold;

            if (font.Italic)
                flags = flags | FontDecorationFlags.Italic;

            if (font.Strikeout)
                flags = flags | FontDecorationFlags.Strike;

            if (font.Underline)
                flags = flags | FontDecorationFlags.Underline;

            var fmText = textCachingService.GetFormattedText(
                text,
                new FontStyle()
                {
                    FamilyName = font.FontFamily.Name,
                    Decorations = flags,
                    Size = measurementUnitsService.PdfToPoints(font.Size)
                },
                System.Windows.Media.Colors.Black,
                HorizontalAlignment.Left,
                null);

            var result = new XSize(
                measurementUnitsService.PointsToPdf(fmText.Width),
                measurementUnitsService.PointsToPdf(fmText.Height));
            return result;
        }
    }
}
