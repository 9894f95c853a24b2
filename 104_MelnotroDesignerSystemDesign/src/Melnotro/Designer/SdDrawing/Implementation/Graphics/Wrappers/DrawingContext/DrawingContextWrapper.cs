/*
 * Builds the drawing back end for one render pass and declares the primitive operations that every
 * back end implements. Create picks a screen or PDF wrapper depending on which context the
 * RenderingContext carries. CreateInPageCoords wraps that result in an adapter that maps page
 * positions to canvas positions before forwarding each call. The three services the back ends need
 * are resolved on the first Create call and then kept in static fields that are shared by every
 * wrapper created afterwards.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using System;
using System.Windows;
using System.Windows.Media;

using Bitmap = System.Drawing.Bitmap;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    public abstract class DrawingContextWrapper
    {
        /// <summary>
        /// Static, so it is shared by every wrapper in the process; it is resolved once and never
        /// replaced.
        /// </summary>
        private static IGraphicResourcesService graphicResourcesService;
        private static ITextCachingService textCachingService;
        private static IMeasurementUnitsService measurementUnitsService;

        /// <summary>
        /// Builds the real back end through Create, then wraps it. SatisfyImportsOnce fills the
        /// adapter's imported text caching field, which its DrawText needs.
        /// </summary>
        public static PageCoordsAdapterDrawingContextWrapper CreateInPageCoords(RenderingContext context, IDrawingPageRenderer pageRenderer, IComponentCompositionService componentCompositionService)
        {
            var wrapper = new PageCoordsAdapterDrawingContextWrapper(Create(context, componentCompositionService), pageRenderer);
            componentCompositionService.SatisfyImportsOnce(wrapper);
            return wrapper;
        }


        /// <summary>
        /// The screen context is checked before the PDF context. If both are set, the screen
        /// wrapper wins.
        /// </summary>
        public static DrawingContextWrapper Create(RenderingContext context, IComponentCompositionService componentCompositionService)
        {
            // Each service is resolved only while its field is still null. On later calls the
            // componentCompositionService argument is not consulted for services that were already
            // resolved.
            if (graphicResourcesService == null)
            {
                graphicResourcesService = componentCompositionService.Resolve<IGraphicResourcesService>();
            }
            
            if (textCachingService == null)
            {
                textCachingService = componentCompositionService.Resolve<ITextCachingService>();
            }

            if (measurementUnitsService == null)
            {
                measurementUnitsService = componentCompositionService.Resolve<IMeasurementUnitsService>();
            }

            DrawingContextWrapper result;
            
            if(context.ScreenDrawingContext != null)
            {
                // The screen wrapper receives no measurement units service. Only the PDF wrapper
                // converts point values.
                result = new ScreenDrawingContextWrapper(context.ScreenDrawingContext,
                    graphicResourcesService,
                    textCachingService);
            }
            else if(context.PdfDrawingContext != null)
            {
                result = new PdfDrawingContextWrapper(context.PdfDrawingContext,
                    graphicResourcesService,
                    textCachingService,
                    measurementUnitsService);
            }
            else
            {
                // A RenderingContext with neither a screen nor a PDF context ends the call with a
                // plain Exception.
                throw new Exception();
            }

            // Only Create assigns this property. An adapter built in CreateInPageCoords keeps it
            // null, and the context stays reachable through its RealContext.
            result.RenderingContext = context;

            return result;
        }

        public RenderingContext RenderingContext { get; private set; }

        public abstract void PushTransform(Transform transform);
        
        /// <summary>
        /// Rotates about the origin by calling the virtual three-argument overload. A subclass's
        /// handling of the center point therefore applies here too; the page adapter, for example,
        /// maps (0,0) to the canvas.
        /// </summary>
        public void PushRotateTransform(double angleInDegrees)
        {
            PushRotateTransform(angleInDegrees, 0, 0);
        }

        public abstract void PushRotateTransform(double angleInDegrees, double centerX, double centerY);

        public abstract void PushTranslateTransform(double x, double y);
        public abstract void PushScaleTransform(double x, double y);
        public abstract void PopTransform();
        public abstract void PushClip(StreamGeometryWrapper clip);
        public abstract void PopClip();

        public abstract void DrawArc(Rect rect,
            double startAngle,
            double sweepAngle,
            LineStyle lineStyle,
            FillStyle fillStyle);

        public abstract void DrawLine(Point p1, Point p2,
            LineStyle lineStyle);

        /// <summary>
        /// When a caller holds the base type, fillStyle defaults to null and only the outline is
        /// requested.
        /// </summary>
        public abstract void DrawRectangle(Rect rect,
            LineStyle lineStyle,
            FillStyle fillStyle = null);

        public abstract void DrawRoundedRectangle(Rect rect,
            Size radius,
            LineStyle lineStyle,
            FillStyle fillStyle);

        public abstract void DrawBitmap(Rect rect,
            Bitmap bitmap);

        public abstract void DrawGlyph(Rect rect,
            BaseGlyph glyph,
            LineStyle lineStyle,
            FillStyle fillStyle);

        /// <summary>
        /// Alignment defaults to left and top. The optional limits are null when the text is not
        /// constrained in width or height.
        /// </summary>
        public abstract void DrawText(string text,
            Point location,
            FontStyle font,
            Color color,
            HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment verticalAlignment = VerticalAlignment.Top,
            double? maxTextWidth = null,
            double? maxTextHeight = null);
    }
}
