/*
 * Draws the dashed blue rectangle of a selection frame: setting FrameRectangle to a new value
 * invalidates the visual, and OnRender maps that page rectangle to canvas through PageControl and
 * draws it through a DrawingContextWrapper.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items
{
    /// <summary>
    /// A class that draws a selection frame tool control.
    /// </summary>
    internal class SelectionFrameToolControl : FrameworkElement
    {
        [Import]
        private IComponentCompositionService componentCompositionService;

        public SelectionFrameToolControl(DocumentPageControl pageControl)
        {
            this.PageControl = pageControl;
        }

        public DocumentPageControl PageControl { get; private set; }

        private Rect frameRectangle;

        public Rect FrameRectangle
        {
            get
            {
                return frameRectangle;
            }

            set
            {
                // Equal rectangles return early, so assigning an unchanged value triggers no
                // redraw.
                if (frameRectangle == value)
                {
                    return;
                }

                frameRectangle = value;
                this.InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                var renderingContext = DrawingContextWrapper.Create(
                  new RenderingContext { ScreenDrawingContext = drawingContext }, this.componentCompositionService);

                var zoomLevel = this.PageControl.ParentDocumentControl.ZoomLevel;

                const int dashSize = 3;

                // Thickness is 1 divided by zoom, so at zoom 4 it is 0.25, and the dash pattern
                // alternates 3 and 3.
                var selectionIndicatorLineStyle = new LineStyle
                {
                    Color = Colors.Blue,
                    Thickness = 1 / zoomLevel,
                    DashPattern = new double[] { dashSize, dashSize }
                };

                // The frame is stored in page coordinates and converted with RectOnPageToCanvas
                // only at draw time.
                renderingContext.DrawRectangle(this.PageControl.RectOnPageToCanvas(FrameRectangle), selectionIndicatorLineStyle, null);
            }
            catch (Exception)
            {
            }
        }
    }
}
