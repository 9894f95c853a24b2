/*
 * Draws the selection overlay for one drawing item renderer: dashed outlines and arcs that mark
 * the selected item, plus small filled squares at each visible control point. The renderer is set
 * through ItemRenderer, whose setter moves the ControlLocationChanged and ControlPointsChanged
 * subscriptions from the old renderer to the new one. A location change only shifts the control
 * through a negative translate transform, while a control point change makes OnRender run again.
 * OnRender reads the zoom level from PageControl and maps every page point to canvas through it,
 * so PageControl must be set for anything to be drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SystemDesign.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items
{
    internal class DrawingItemSelectionControl : FrameworkElement
    {
        /// <summary>
        /// Draws selection arcs straight onto the wrapped drawing context instead of adding them to
        /// the shared outline geometry.
        /// </summary>
        [Import]
        private IArcRenderingHelper arcRenderingHelper;

        /// <summary>
        /// Passed to DrawingContextWrapper.Create so the wrapper handed to the arc helper can be
        /// built.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

        /// <summary>
        /// Turns line styles and colors into the pens and brushes given to DrawGeometry.
        /// </summary>
        [Import]
        private IGraphicResourcesService graphicResourcesService;

        private IDrawingItemRenderer itemRenderer;

        public IDrawingItemRenderer ItemRenderer
        {
            get
            {
                return this.itemRenderer;
            }

            set
            {
                // Assigning the same renderer again returns here, so its handlers are never
                // attached twice.
                if (itemRenderer == value)
                {
                    return;
                }

                // The old renderer is detached first, so once it is replaced its events no longer
                // move or repaint this control.
                if (itemRenderer != null)
                {
                    itemRenderer.ControlLocationChanged -= this.ItemRenderer_ControlLocationChanged;
                    itemRenderer.ControlPointsChanged -= this.ItemRenderer_ControlPointsChanged;
                }

                itemRenderer = value;

                // Transform and visual are refreshed even when the new value is null, which clears
                // the transform and leaves OnRender with nothing to draw.
                this.UpdateTransform();
                this.InvalidateVisual();

                if (itemRenderer != null)
                {
                    itemRenderer.ControlLocationChanged += this.ItemRenderer_ControlLocationChanged;
                    itemRenderer.ControlPointsChanged += this.ItemRenderer_ControlPointsChanged;
                }
            }
        }

        public DocumentPageControl PageControl { get; set; }


        /// <summary>
        /// Builds two geometries, outlines first and control point squares second, and draws each
        /// with a single DrawGeometry call, so the squares sit on top of the outlines; arcs are
        /// drawn during the outline loop through the helper and so end up beneath both.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                if (ItemRenderer == null)
                {
                    return;
                }

                // The wrapper over the WPF context is used only by the arc helper; polygons and
                // control points go straight to drawingContext.
                var renderingContext = DrawingContextWrapper.Create(
                    new RenderingContext { ScreenDrawingContext = drawingContext }, this.componentCompositionService
                );

                var zoomLevel = this.PageControl.ParentDocumentControl.ZoomLevel;

                DocumentPageControl pageRenderer = this.PageControl;

                // Draw the selection indicator
                {
                    const int dashSize = 3;

                    // Thickness falls as zoom rises: at zoom 2 it is 0.75, at zoom 0.5 it is 3.
                    var selectionIndicatorLineStyle = new LineStyle
                    {
                        Color = Colors.Blue,
                        Thickness = 1.5 / zoomLevel,
                        DashPattern = new double[] { dashSize, dashSize }
                    };

                    // All polygon indicators go into this one geometry and are stroked together by
                    // the single DrawGeometry call below.
                    var selectionIndicatorGeometry = new StreamGeometry();

                    using (var geometryContext = selectionIndicatorGeometry.Open()) 
                    {
                        foreach (var selectionIndicatorPrimitive in ItemRenderer.SelectionIndicators)
                        {
                            switch (selectionIndicatorPrimitive.Type)
                            {
                                case SelectionIndicatorPrimitiveType.Polygon:
                                    {
                                        // A figure needs a start point and at least one segment,
                                        // so primitives with zero or one point add nothing.
                                        if (selectionIndicatorPrimitive.Points.Length < 2)
                                        {
                                            break;
                                        }

                                        // isClosed is false, so the outline stays open unless the
                                        // primitive repeats its first point at the end.
                                        geometryContext.BeginFigure(
                                            pageRenderer.PointOnPageToCanvas(
                                                selectionIndicatorPrimitive.Points.First()
                                            ), isFilled: false, isClosed: false
                                        );

                                        geometryContext.PolyLineTo(
                                            selectionIndicatorPrimitive.Points.Skip(1).Select(
                                                x => pageRenderer.PointOnPageToCanvas(x)
                                            ).ToArray(), true, false
                                        );

                                        // Because the geometry is stroked once at the end, a
                                        // custom style here sets the pen for every polygon in the
                                        // geometry, not just this one, and arcs that follow are
                                        // drawn with it too; with several custom styles the last
                                        // one seen wins.
                                        if (selectionIndicatorPrimitive.CustomLineStyle != null)
                                        {
                                            selectionIndicatorLineStyle = selectionIndicatorPrimitive.CustomLineStyle;
                                        }
                                        
                                        break;
                                    }

                                case SelectionIndicatorPrimitiveType.Arc:
                                    {
                                        // Center, radius and the three arc points come from the
                                        // primitive; only the points are mapped to canvas, and the
                                        // radius is passed unchanged.
                                        this.arcRenderingHelper.DrawArc(
                                            renderingContext,
                                            selectionIndicatorLineStyle,
                                            pageRenderer.PointOnPageToCanvas(selectionIndicatorPrimitive.Arc.Center),
                                            selectionIndicatorPrimitive.Arc.Radius,
                                            pageRenderer.PointOnPageToCanvas(selectionIndicatorPrimitive.Arc.StartPoint),
                                            pageRenderer.PointOnPageToCanvas(selectionIndicatorPrimitive.Arc.MiddlePoint),
                                            pageRenderer.PointOnPageToCanvas(selectionIndicatorPrimitive.Arc.EndPoint)
                                        );

                                        break;
                                    }
                            }
                        }
                    }

                    drawingContext.DrawGeometry(
                        null, this.graphicResourcesService.GetPen(selectionIndicatorLineStyle), selectionIndicatorGeometry
                    );
                }

                // Draw the control points
                {
                    // The half side of each square is 3 divided by zoom, in page units: at zoom 2
                    // each square reaches 1.5 either side of the point on both axes, so it is 3
                    // units wide.
                    const int resizeMarkerPointRadius = 3;

                    var pointRadiusInCanvas = resizeMarkerPointRadius / zoomLevel;

                    List<ControlPointData> visibleControlPoints = null;

                    // Hidden control points are filtered out here and get no marker.
                    visibleControlPoints = this.itemRenderer.ControlPoints.Where(cp => !cp.IsHidden).ToList();

                    var controlPointGeometry = new StreamGeometry();

                    using (var geometryContext = controlPointGeometry.Open())
                    {
                        foreach (ControlPointData controlPoint in visibleControlPoints)
                        {
                            Point cpPoint = controlPoint.Location;

                            // Each square starts at the corner with the smaller X and Y, runs
                            // through the other three corners, and isClosed joins the last corner
                            // back to the start.
                            geometryContext.BeginFigure(
                                pageRenderer.PointOnPageToCanvas(
                                    new Point(
                                        cpPoint.X - pointRadiusInCanvas, cpPoint.Y - pointRadiusInCanvas
                                    )
                                ), isFilled: true, isClosed: true
                            );

                            geometryContext.PolyLineTo(
                                new[]
                                {
                                    pageRenderer.PointOnPageToCanvas(
                                        new Point(
                                            cpPoint.X + pointRadiusInCanvas, cpPoint.Y - pointRadiusInCanvas
                                        )
                                    ),

                                    pageRenderer.PointOnPageToCanvas(
                                        new Point(
                                            cpPoint.X + pointRadiusInCanvas, cpPoint.Y + pointRadiusInCanvas
                                        )
                                    ),

                                    pageRenderer.PointOnPageToCanvas(
                                        new Point(
                                            cpPoint.X - pointRadiusInCanvas, cpPoint.Y + pointRadiusInCanvas
                                        )
                                    ),
                                },
                                isStroked: true, isSmoothJoin: false
                            );
                        }
                    }

                    // Squares are filled light blue and outlined in blue with a round-capped pen
                    // of 0.5 / zoom.
                    drawingContext.DrawGeometry(
                        this.graphicResourcesService.GetBrush(Colors.LightBlue),
                        this.graphicResourcesService.GetPen(
                            Colors.Blue, 0.5 / zoomLevel, null, PenLineCap.Round, PenLineCap.Round
                        ),
                        controlPointGeometry
                    );
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// A location change only needs the translate transform refreshed; the shapes drawn are
        /// unchanged.
        /// </summary>
        private void ItemRenderer_ControlLocationChanged(object sender, EventArgs e)
        {
            this.UpdateTransform();
        }

        /// <summary>
        /// New control points change the squares and outlines, so OnRender must run again.
        /// </summary>
        private void ItemRenderer_ControlPointsChanged(object sender, EventArgs e)
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// Updates the transform.
        /// </summary>
        private void UpdateTransform()
        {
            // Without a renderer the transform is cleared rather than left at the old offset.
            if (this.itemRenderer == null)
            {
                this.RenderTransform = null;
                return;
            }

            // Translating by the negative ControlLocation: a location of (10, 20) shifts
            // everything drawn by (-10, -20).
            this.RenderTransform = new TranslateTransform(-this.itemRenderer.ControlLocation.X, -this.itemRenderer.ControlLocation.Y);
        }
    }
}
