/*
 * Draws a line document item on screen and into PDF, and exposes its two endpoints as control
 * points, snap targets, alignment points and a selection outline. The constructor computes control
 * points and control location once, then subscribes to the item's property changes and to the
 * document's option changes. Both handlers lead into OnGeometryChanged, which rebuilds the control
 * points, moves the control location to the bounds' top-left and invalidates the visual. Dispose
 * removes those same two subscriptions. Screen and PDF output share one private Render method
 * through DrawingContextWrapper.
 */
using System;
using System.Windows.Media;
using PdfSharp.Drawing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Common.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Point = System.Windows.Point;
using System.Windows;
using System.ComponentModel;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using System.Linq;
using Size = System.Windows.Size;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{
    internal class LineDrawingItemRenderer : DrawingItemRendererBase
    {
        IGraphicResourcesService graphicResourcesService;
        /// <summary>
        /// Rebuilt on each geometry change, with the start point under GeometryStart and the end
        /// point under GeometryEnd; ControlPoints hands out copies of it.
        /// </summary>
        ControlPointData[] controlPoints;

        public LineDrawingItemRenderer(LineDocumentItem line, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Line = line;

            // Runs before any handler is attached so that controlPoints is filled before the
            // ControlPoints getter or an event reads it; while it is null, ToArray in the getter
            // would throw.
            OnGeometryChanged(true);

            Line.PropertyChanged += Line_PropertyChanged;
            Line.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }

        void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the LineStyleSettings option triggers a redraw, and only when the line style
            // refers to a dash-pattern or thickness preset; lines with neither preset ignore it.
            if (e.PropertyName == "LineStyleSettings")
                if (Line.LineStyle.DashPatternPresetId != null || Line.LineStyle.ThicknessPresetId != null)
                    OnGeometryChanged(true);
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return Line; }
        }

        public LineDocumentItem Line { get; private set; }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
                InvalidateVisual();
        }

        public Interfaces.Graphics.IGraphicResourcesService GraphicResourcesService
        {
            // Resolved on first access and cached; if TryResolve yields null, the field stays null
            // and the next access tries again.
            get { return graphicResourcesService ?? (graphicResourcesService = CompositionService.TryResolve<Interfaces.Graphics.IGraphicResourcesService>()); }
        }

        void Render(DrawingContextWrapper context)
        {
            context.DrawLine(PageRenderer.PointOnPageToCanvas(Line.StartPoint), PageRenderer.PointOnPageToCanvas(Line.EndPoint), Line.LineStyle);
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
            // After the styled line, a transparent 6-wide round-capped pen strokes the same
            // segment on screen only; it paints nothing visible but widens the area the visual
            // covers, since WPF hit-tests transparent strokes.
            var pen = GraphicResourcesService.GetPen(Colors.Transparent, 6, null, PenLineCap.Round, PenLineCap.Round);
            drawingContext.DrawLine(pen, PageRenderer.PointOnPageToCanvas(Line.StartPoint), PageRenderer.PointOnPageToCanvas(Line.EndPoint));
        }

        public override void RenderToPdf(XGraphics context)
        {
            // PDF output gets only the styled line, without the transparent screen stroke.
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        void UpdateControlLocation()
        {
            Rect bounds = CalculateBoundsImpl();

            // Top-left of the endpoints' bounding rectangle, so the control location is the
            // smaller X and smaller Y of the two endpoints.
            ControlLocation = bounds.TopLeft;
        }

        void Line_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only endpoint and style changes redraw; all other property names are ignored.
            if (e.PropertyName == "StartPoint" || e.PropertyName == "EndPoint" || e.PropertyName == "LineStyle")
                OnGeometryChanged(true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // When disposing is false, the event subscriptions are left alone and only the base
            // cleanup runs.
            if (disposing == true)
                if (Line != null)
                {
                    Line.PropertyChanged -= Line_PropertyChanged;
                    Line.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
                }
        }

        void UpdateControlPoints()
        {
            controlPoints = new[] {
                new ControlPointData {
                    Index = (int)ControlPointTypeIndex.GeometryStart,
                    Location = Line.StartPoint
                },
                new ControlPointData {
                    Index = (int)ControlPointTypeIndex.GeometryEnd,
                    Location = Line.EndPoint
                }
            };
            OnControlPointsChanged();
        }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                // Returns a copy so that callers editing the array cannot change the cached
                // control points.
                return controlPoints.ToArray();
            }
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Points may come in any order; indices other than start and end are skipped, and when
            // an index repeats, the last entry wins.
            foreach (ControlPointData cp in points)
            {
                if (cp.Index == (int)ControlPointTypeIndex.GeometryStart)
                    Line.StartPoint = cp.Location;
                else if (cp.Index == (int)ControlPointTypeIndex.GeometryEnd)
                    Line.EndPoint = cp.Location;
            }
        }

        private Rect CalculateBoundsImpl()
        {
            // Rect(Point, Point) normalizes its corners, so start (10,40) and end (30,20) give
            // X=10, Y=20, width 20, height 20; a horizontal line gives zero height.
            return new Rect(Line.StartPoint, Line.EndPoint);
        }

        public override Rect GetBounds()
        {
            return CalculateBoundsImpl();
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            // Four snap primitives: both endpoints as points, the midpoint marked as the line
            // centre, and the whole segment as a line snap.
            return new DrawingItemSnapTargets(new DrawingSnapPrimitive[] { 
                new DrawingSnapPrimitive { 
                    Id = "StartPoint",
                    SnapType = DrawingSnapType.Point,
                    Points = new [] { Line.StartPoint }
                },
                new DrawingSnapPrimitive {
                    Id = "MidPoint",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.LineCenter,
                    Points = new [] { new Point((Line.EndPoint.X + Line.StartPoint.X) /
                            2, (Line.EndPoint.Y + Line.StartPoint.Y) / 2) }
                },
                new DrawingSnapPrimitive { 
                    Id = "EndPoint",
                    SnapType = DrawingSnapType.Point,
                    Points = new [] { Line.EndPoint }
                },
                new DrawingSnapPrimitive { 
                    Id = "Line",
                    SnapType = DrawingSnapType.Line,
                    Points = new [] { Line.StartPoint, Line.EndPoint }
                }
            });
        }

        public override AlignmentPoint[] GetAlignmentPoints()
        {
            // Both endpoints align as edges and the midpoint as the centre, matching the snap
            // midpoint.
            return new[]{
                    new AlignmentPoint {
                        AlignmentType = AlignmentType.Edge,
                        Point = Line.StartPoint
                    },
                    new AlignmentPoint {
                        AlignmentType = AlignmentType.Edge,
                        Point = Line.EndPoint
                    },
                    new AlignmentPoint {
                        AlignmentType = AlignmentType.Center,
                        Point = new Point((Line.StartPoint.X + Line.EndPoint.X)/2, (Line.StartPoint.Y + Line.EndPoint.Y)/2),
                    }
            };
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // A single open two-point outline that traces the segment itself.
                return new[] { 
                    new SelectionIndicatorPrimitive
                    { 
                        Points = new [] { 
                            Line.StartPoint, Line.EndPoint
                        }
                    }
                };
            }
        }
    }
}
