/*
 * Draws a functional block as a rectangle with its own line and fill style, then outlines the same
 * rectangle again in the selection-span style; screen and PDF share one drawing path. The renderer
 * keeps four corner control points and places the control location at the top-left corner.
 * OnGeometryChanged rebuilds both, at construction and after any item property change that is not
 * among the observable properties; those listed properties only trigger a repaint. A document
 * option change triggers a rebuild only when LineStyleSettings changes and the block's line style
 * uses a dash or thickness preset. Dispose removes both subscriptions.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    internal sealed class FunctionalBlockItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Cache of the corner points; the ControlPoints getter rebuilds it when it is null or
        /// empty.
        /// </summary>
        private ControlPointData[] controlPoints;

        private FunctionalBlockDocumentItem FunctionalBlock { get; }

        public override DrawingDocumentItem DrawingItem => FunctionalBlock;

        public FunctionalBlockItemRenderer(FunctionalBlockDocumentItem functionalBlock, IDrawingPageRenderer pageRenderer) 
            : base(pageRenderer)
        {
            FunctionalBlock = functionalBlock;

            FillObservableProperties(FunctionalBlock);

            OnGeometryChanged(true);
            FunctionalBlock.PropertyChanged += OnPropertyChanged;
            FunctionalBlock.Document.DocumentOptionsChanged += OnDocumentOptionsChanged;
        }

        private void OnDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only line-style settings matter; a style without presets keeps its own values, so it
            // needs no update.
            if (e.PropertyName == nameof(FunctionalBlock.Document.LineStyleSettings))
            {
                if (FunctionalBlock.LineStyle.DashPatternPresetId.HasValue || FunctionalBlock.LineStyle.ThicknessPresetId.HasValue)
                {
                    // Update always when default presets is using.
                    OnGeometryChanged(true);
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ObservableProperties is filled by FillObservableProperties in the constructor. Those
            // properties need only a repaint, while any other property may change the geometry.
            if (ObservableProperties != null && ObservableProperties.Contains(e.PropertyName))
            {
                InvalidateVisual();
                return;
            }

            OnGeometryChanged(true);
        }

        public override Rect GetBounds()
        {
            return FunctionalBlock.GetBounds();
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
            var rect = PageRenderer.RectOnPageToCanvas(FunctionalBlock.GetBounds());
            context.DrawRectangle(rect, FunctionalBlock.LineStyle, FunctionalBlock.FillStyle);         
            // The second pass draws over the first with the selection-span style and no fill
            // argument.
            context.DrawRectangle(rect, RenderingDefaults.SelectionSpanLineStyle);
        }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                if (controlPoints.IsNullOrEmpty())
                {
                    UpdateControlPoints();
                }
                return controlPoints;
            }
        }

        private void UpdateControlPoints()
        {
            var bounds = FunctionalBlock.GetBounds();
            // Indices 0–3 run clockwise from the top-left corner, in page coordinates.
            controlPoints = new[]
            {
                new ControlPointData { Index = 0, Location = bounds.TopLeft },
                new ControlPointData { Index = 1, Location = bounds.TopRight },
                new ControlPointData { Index = 2, Location = bounds.BottomRight },
                new ControlPointData { Index = 3, Location = bounds.BottomLeft }
            };

            // Notifies listeners only after the new array has replaced the old one.
            OnControlPointsChanged();
        }

        private void UpdateControlLocation()
        {
            var bounds = FunctionalBlock.GetBounds();
            ControlLocation = bounds.TopLeft;
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Only a full set of four points triggers InvalidateChildren; the locations themselves
            // are not stored here.
            if (points.Length == 4)
            {
                FunctionalBlock.InvalidateChildren();
            }
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                var geometryRect = FunctionalBlock.GetBounds();
                
                return new[]
                {
                    new SelectionIndicatorPrimitive
                    {
                        // Repeating TopLeft at the end closes the outline into a five-point
                        // polygon, in page coordinates.
                        Points = new[]
                        {
                            geometryRect.TopLeft,
                            geometryRect.TopRight,
                            geometryRect.BottomRight,
                            geometryRect.BottomLeft,
                            geometryRect.TopLeft
                        }
                    }
                };
            }
        }

        public override void OnGeometryChanged(bool invalidate)
        {
            // Control points and the control location are rebuilt on every call; only the repaint
            // depends on invalidate.
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
            {
                InvalidateVisual();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // FunctionalBlock is checked for null before its events are unsubscribed.
            if (disposing && FunctionalBlock != null)
            {
                FunctionalBlock.PropertyChanged -= OnPropertyChanged;
                FunctionalBlock.Document.DocumentOptionsChanged -= OnDocumentOptionsChanged;
            }
        }
    }
}
