using System.ComponentModel;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    /// <summary>
    /// Draws a module as its rectangle in the module's line and fill styles, with four corner control points
    /// (0 top-left, clockwise). Entries and linked properties are items of their own with their own renderers.
    /// </summary>
    internal sealed class ModuleDrawingItemRenderer : DrawingItemRendererBase
    {
        private ControlPointData[] controlPoints;

        private ModuleDocumentItem Module { get; }

        public override DrawingDocumentItem DrawingItem => Module;

        public ModuleDrawingItemRenderer(ModuleDocumentItem module, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Module = module;
            OnGeometryChanged(true);
            Module.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnGeometryChanged(true);
        }

        public override Rect GetBounds()
        {
            return Module.Rect;
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        private void Render(DrawingContextWrapper context)
        {
            context.DrawRectangle(PageRenderer.RectOnPageToCanvas(Module.Rect), Module.LineStyle, Module.FillStyle);
        }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                if (controlPoints == null)
                    UpdateControlPoints();
                return controlPoints;
            }
        }

        private void UpdateControlPoints()
        {
            var bounds = Module.Rect;
            controlPoints = new[]
            {
                new ControlPointData { Index = 0, Location = bounds.TopLeft },
                new ControlPointData { Index = 1, Location = bounds.TopRight },
                new ControlPointData { Index = 2, Location = bounds.BottomRight },
                new ControlPointData { Index = 3, Location = bounds.BottomLeft }
            };
            OnControlPointsChanged();
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                var r = Module.Rect;
                return new[]
                {
                    new SelectionIndicatorPrimitive { Points = new[] { r.TopLeft, r.TopRight, r.BottomRight, r.BottomLeft, r.TopLeft } }
                };
            }
        }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            ControlLocation = Module.Rect.TopLeft;
            if (invalidate)
                InvalidateVisual();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && Module != null)
                Module.PropertyChanged -= OnPropertyChanged;
        }
    }
}
