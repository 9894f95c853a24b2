/*
 * Renders a circle document item on screen and into PDF, and exposes its editing geometry: two
 * control points, bounds, snap targets, a selection arc and alignment points. The constructor
 * computes the geometry once and then subscribes to the item's property changes and to the
 * document's option changes. Each notification goes through OnGeometryChanged, which rebuilds the
 * control points before the control location and can invalidate the visual. Screen and PDF output
 * share one private Render method over a DrawingContextWrapper. Dragged control points are written
 * back to the circle's Center and Radius, and Dispose removes both subscriptions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Common.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{
    internal class CircleDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Cached control points, rebuilt by UpdateControlPoints on every geometry change; index 0
        /// is the center and index 1 is the radius handle.
        /// </summary>
        private ControlPointData[] controlPoints;

        public CircleDrawingItemRenderer(CircleDocumentItem circle, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Circle = circle;
            // Computed before the handlers are attached, so the control points and control
            // location exist as soon as the renderer is built.
            OnGeometryChanged(true);
            Circle.PropertyChanged += Line_PropertyChanged;
            Circle.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }

        private void Document_DocumentOptionsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to the document's line style settings matters, and only when this
            // circle's line style refers to a dash-pattern or thickness preset by id; a style with
            // neither id is left as it is.
            if (e.PropertyName == nameof(Circle.Document.DocumentOptions.LineStyleSettings))
            {
                if (Circle.LineStyle.DashPatternPresetId != null || Circle.LineStyle.ThicknessPresetId != null)
                {
                    OnGeometryChanged(true);
                }
            }
        }

        public override DrawingDocumentItem DrawingItem => Circle;

        public CircleDocumentItem Circle { get; private set; }

        public override void OnGeometryChanged(bool invalidate)
        {
            // Control points are rebuilt first; the control location is then taken from the
            // bounds, which depend on the same Center and Radius.
            UpdateControlPoints();
            UpdateControlLocation();
            if (invalidate)
            {
                this.InvalidateVisual();
            }
        }

        private void Render(DrawingContextWrapper context)
        {
            var r = Circle.Radius;
            // Center minus (r, r): for center (10, 20) and r = 5 the square starts at (5, 15) and
            // is 10 by 10.
            var topLeft = Circle.Center + new Vector(-0.5, -0.5) * r * 2.0;
            var bounds = new Rect(topLeft, new Size(r * 2, r * 2));
            // A rounded rectangle whose corner radii equal the circle radius closes into a circle
            // inside the square bounds.
            context.DrawRoundedRectangle(PageRenderer.RectOnPageToCanvas(bounds), new Size(r, r),
                    Circle.LineStyle, Circle.FillStyle);
            // Drawn a second time with the selection-span styles, on top of the first stroke.
            context.DrawRoundedRectangle(
                PageRenderer.RectOnPageToCanvas(bounds),
                new Size(r, r),
                RenderingDefaults.SelectionSpanLineStyle,
                RenderingDefaults.SelectionSpanFillStyle
            );
        }

        /// <summary>
        /// Screen and PDF output both wrap their context and share the private Render, so both draw
        /// the same shapes.
        /// </summary>
        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        public override void RenderToPdf(PdfSharp.Drawing.XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        private void UpdateControlLocation()
        {
            var bounds = CalculateBoundsImpl();
            // The top-left of the bounding square, which is Center minus (r, r).
            ControlLocation = bounds.TopLeft;
        }

        private void Line_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change rebuilds the control points and location, but only Center,
            // Radius, LineStyle and FillStyle also trigger a redraw.
            bool invalidate = e.PropertyName == nameof(Circle.Center)
                            || e.PropertyName == nameof(Circle.Radius)
                            || e.PropertyName == nameof(Circle.LineStyle)
                            || e.PropertyName == nameof(Circle.FillStyle);
            OnGeometryChanged(invalidate);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Circle != null)
            {
                // Detaches both handlers attached in the constructor, so the circle and its
                // document no longer call into this renderer.
                Circle.PropertyChanged -= Line_PropertyChanged;
                Circle.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
            }
            base.Dispose(disposing);
        }

        private void UpdateControlPoints()
        {
            // Index 1 sits on the rightmost point of the circle, so dragging it sets the radius;
            // for center (10, 20) and r = 5 it is at (15, 20).
            controlPoints = new[]
            {
                new ControlPointData { Index = 0, Location = Circle.Center },
                new ControlPointData {Index = 1, Location = Circle.Center + new Vector(Circle.Radius, 0)}
            };
            OnControlPointsChanged();
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot replace entries in the cached one.
        /// </summary>
        public override ControlPointData[] ControlPoints => controlPoints.ToArray();

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Points are applied in array order, so when both arrive in one call with index 0
            // first, the radius is measured from the new center: center moved to (10, 0) and
            // handle at (13, 4) give radius 5. Other indices are ignored.
            foreach (var controlPoint in points)
            {
                if (controlPoint.Index == 0)
                {
                    Circle.Center = controlPoint.Location;
                }
                else if (controlPoint.Index == 1)
                {
                    Circle.Radius = (Circle.Center - controlPoint.Location).Length;
                }
            }
        }

        private Rect CalculateBoundsImpl()
        {
            var r = Circle.Radius;
            // Same square as Render: center (10, 20) and r = 5 give X 5, Y 15, width 10 and height
            // 10.
            return new Rect(Circle.Center.X - r, Circle.Center.Y - r, r * 2, r * 2);
        }

        public override Rect GetBounds()
        {
            return CalculateBoundsImpl();
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            var r = Circle.Radius;
            var center = Circle.Center;
            // The arc starts, passes and ends at the rightmost point, so its start, middle and end
            // points coincide.
            Vector initialRayDirection = new Vector(1, 0);
            Point startPoint = center + initialRayDirection * r;
            var arc = new DrawingSnapPrimitive()
            {
                Arc = new DrawingSnapPrimitiveArc()
                {
                    Center = center,
                    StartPoint = startPoint,
                    EndPoint = startPoint,
                    MiddlePoint = startPoint,
                    Radius = r
                },
                SnapType = DrawingSnapType.Arc,
                Id = "Circle"
            };

            return new DrawingItemSnapTargets(new DrawingSnapPrimitive[]
            {
                new DrawingSnapPrimitive()
                {
                    // A point target at the center, tagged as a circle center, placed next to the
                    // arc target for the outline.
                    Id = "Center",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.CircleCenter,
                    Points = new Point[]
                    {
                        Circle.Center
                    }
                },
                arc,
            });
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // Built like the snap arc, with start, middle and end at the rightmost point; it
                // is computed again on each read.
                Point first = Circle.Center + new Vector(Circle.Radius, 0);
                return new []
                {
                    new SelectionIndicatorPrimitive() {Type = SelectionIndicatorPrimitiveType.Arc, Arc = new SelectionIndicatorPrimitiveArc()
                    {
                        Center = Circle.Center,
                        StartPoint = first,
                        MiddlePoint = first,
                        EndPoint = first,
                        Radius = Circle.Radius,
                    }},
                };
            }
        }

        public override AlignmentPoint[] GetAlignmentPoints()
        {
            var bounds = GetBounds();
            // The four edge midpoints of the bounds in the order top, right, left, bottom, then
            // the center: center (10, 20) and r = 5 give (10, 15), (15, 20), (5, 20), (10, 25) and
            // (10, 20).
            return new[] {
                new AlignmentPoint()
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = new Point(bounds.Left + bounds.Width / 2, bounds.Top),
                },
                new AlignmentPoint()
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = new Point(bounds.Right, bounds.Top + bounds.Height / 2),
                },
                new AlignmentPoint()
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = new Point(bounds.Left, bounds.Top + bounds.Height / 2),
                },
                new AlignmentPoint()
                {
                    AlignmentType = AlignmentType.Edge,
                    Point = new Point(bounds.Left + bounds.Width / 2, bounds.Bottom),
                },
                new AlignmentPoint()
                {
                    AlignmentType = AlignmentType.Center,
                    Point = Circle.Center
                },
            };
        }
    }
}
