/*
 * Lets callers draw in page coordinates by mapping every position through IDrawingPageRenderer and
 * forwarding the call to an inner DrawingContextWrapper. Points and rectangles go through
 * PointOnPageToCanvas and RectOnPageToCanvas. Radii, angles, scale factors, styles, bitmaps and
 * clip geometry pass through unchanged. Translate and rotate are rebuilt as WPF transforms from
 * mapped values and sent through PushTransform, so every push and pop lands on the inner context's
 * own stacks. Text placement needs the formatted height from the imported text caching service,
 * which CreateInPageCoords fills.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;

using Bitmap = System.Drawing.Bitmap;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    public class PageCoordsAdapterDrawingContextWrapper : DrawingContextWrapper
    {
        /// <summary>
        /// The constructor does not fill the imported textCachingService. Imports must be
        /// satisfied, as CreateInPageCoords does, before DrawText is called.
        /// </summary>
        public PageCoordsAdapterDrawingContextWrapper(
            DrawingContextWrapper realContext, 
            IDrawingPageRenderer pageRenderer)
        {
            this.RealContext = realContext;
            this.PageRenderer = pageRenderer;
        }

        public DrawingContextWrapper RealContext { get; private set; }
        public IDrawingPageRenderer PageRenderer { get; private set; }

        /// <summary>
        /// Filled by composition rather than by the constructor. It stays null until imports are
        /// satisfied.
        /// </summary>
        [Import]
        Interfaces.Graphics.ITextCachingService textCachingService;

        #region Transformations

        /// <summary>
        /// Only the offset goes through the page mapping; a translation is treated as a vector, so
        /// any origin shift in that mapping is removed from it.
        /// </summary>
        public override void PushTranslateTransform(double x, double y)
        {
            // Example: if the mapping were canvas = page * 2 + (10, 10), an offset of (3, 4) would
            // give (16, 18) - (10, 10) = (6, 8).
            var p = PageRenderer.PointOnPageToCanvas(new Point(x, y)) - PageRenderer.PointOnPageToCanvas(new Point(0, 0));
            this.PushTransform(new TranslateTransform(p.X, p.Y));
        }

        public override void PushScaleTransform(double x, double y)
        {
            // Scale factors are ratios, so they are forwarded without page mapping.
            this.PushTransform(new ScaleTransform(x, y));
        }

        public override void PushRotateTransform(double angleInDegrees,
            double centerX,
            double centerY)
        {
            // Only the rotation center is mapped; the angle is passed unchanged.
            var p = PageRenderer.PointOnPageToCanvas(new Point(centerX, centerY));
            this.PushTransform(new RotateTransform(angleInDegrees, p.X, p.Y));
        }

        public override void PushTransform(Transform transform)
        {
            // Every push made by this adapter ends up here, so the matching PopTransform pops the
            // inner context's stack.
            this.RealContext.PushTransform(transform);
        }

        public override void PopTransform()
        {
            this.RealContext.PopTransform();
        }

        #endregion

        public override void DrawArc(
            Rect rect,
            double startAngle,
            double sweepAngle,
            LineStyle lineStyle,
            FillStyle fillStyle)
        {
            // Only the bounding rectangle is mapped. Start and sweep angles pass through
            // unchanged.
            RealContext.DrawArc(
                PageRenderer.RectOnPageToCanvas(rect),
                startAngle,
                sweepAngle,
                lineStyle,
                fillStyle);
        }

        public override void DrawLine(Point p1, Point p2, LineStyle lineStyle)
        {
            RealContext.DrawLine(
                PageRenderer.PointOnPageToCanvas(p1),
                PageRenderer.PointOnPageToCanvas(p2),
                lineStyle);
        }

        public override void DrawRectangle(Rect rect, LineStyle lineStyle, FillStyle fillStyle)
        {
            RealContext.DrawRectangle(
                PageRenderer.RectOnPageToCanvas(rect),
                lineStyle,
                fillStyle);
        }

        public override void DrawGlyph(Rect rect, BaseGlyph glyph, LineStyle lineStyle, FillStyle fillStyle)
        {
            RealContext.DrawGlyph(
                PageRenderer.RectOnPageToCanvas(rect),
                glyph,
                lineStyle,
                fillStyle);
        }

        public override void DrawText(string text, Point location, FontStyle font, Color color, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left, VerticalAlignment verticalAlignment = VerticalAlignment.Top, double? maxTextWidth = null, double? maxTextHeight = null)
        {
            // The text is formatted with the same arguments as the draw call, including
            // maxTextHeight, only to learn its total height.
            var ft = textCachingService.GetFormattedText(text, font, color, horizontalAlignment, maxTextWidth, maxTextHeight);

            // The location is moved up by the full text height in page units before mapping. For
            // example, y = 100 with a height of 24 becomes y = 76, and the inner wrapper receives
            // that point mapped to the canvas.
            RealContext.DrawText(
                text,
                PageRenderer.PointOnPageToCanvas(new Point(location.X, location.Y) - new Vector(0, ft.Height)),
                font,
                color,
                horizontalAlignment,
                verticalAlignment,
                maxTextWidth,
                maxTextHeight);
        }

        public override void DrawRoundedRectangle(Rect rect, Size radius, LineStyle lineStyle, FillStyle fillStyle)
        {
            // The rectangle is mapped, but the radius is forwarded in its original units.
            RealContext.DrawRoundedRectangle(PageRenderer.RectOnPageToCanvas(rect), radius, lineStyle, fillStyle);
        }

        public override void DrawBitmap(Rect rect, Bitmap bitmap)
        {
            RealContext.DrawBitmap(PageRenderer.RectOnPageToCanvas(rect), bitmap);
        }

        public override void PushClip(Implementation.Graphics.Wrappers.StreamGeometry.StreamGeometryWrapper clip)
        {
            // The clip geometry is forwarded without page mapping.
            RealContext.PushClip(clip);
        }

        public override void PopClip()
        {
            RealContext.PopClip();
        }
    }

}
