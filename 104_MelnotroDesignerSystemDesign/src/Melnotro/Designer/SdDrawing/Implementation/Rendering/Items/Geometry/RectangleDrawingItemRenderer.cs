/*
 * Renders a RectangleDocumentItem on screen and into PDF, and gives the editor four corner control
 * points, a closed selection outline and eight snap points. A change to the item's Rect, LineStyle
 * or FillStyle goes through OnGeometryChanged. So does a document line-style settings change when
 * the rectangle uses a preset. OnGeometryChanged rebuilds the control points, moves
 * ControlLocation to the top-left corner and can request a redraw. Control-point drags come back
 * through ApplyControlPointLocations, which writes a new Rect to the item. Screen and PDF output
 * share one private Render that draws through a DrawingContextWrapper.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.ViewModels;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{
    internal class RectangleDrawingItemRenderer : DrawingItemRendererBase
    {
        public RectangleDrawingItemRenderer(RectangleDocumentItem rectangle, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            // OnGeometryChanged runs before any handler is attached, so controlPoints is filled
            // before anything can read ControlPoints, whose getter copies the field and would fail
            // on null.
            Rectangle = rectangle;
            OnGeometryChanged(true);
            Rectangle.PropertyChanged += Line_PropertyChanged;

            // Rectangle and its Document are dereferenced here, so both must be non-null when the
            // renderer is built; Dispose detaches this same handler.
            Rectangle.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }

        private void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a LineStyleSettings change matters, and only when the rectangle's line style
            // carries a dash-pattern or thickness preset id; a style with neither id set is not
            // refreshed.
            if (e.PropertyName == "LineStyleSettings")
                if (Rectangle.LineStyle.DashPatternPresetId.HasValue || Rectangle.LineStyle.ThicknessPresetId.HasValue)
                    OnGeometryChanged(true);
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return Rectangle; }
        }

        public RectangleDocumentItem Rectangle { get; private set; }
        
        /// <summary>
        /// Called from the constructor and each change handler; passing false refreshes control
        /// points and ControlLocation without requesting a redraw.
        /// </summary>
        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();
            if (invalidate)
                InvalidateVisual();
        }

        private void Render(DrawingContextWrapper context)
        {
            // The item's Rect is in page coordinates and is mapped to canvas coordinates before
            // drawing.
            var rect = PageRenderer.RectOnPageToCanvas(Rectangle.Rect);

            context.DrawRectangle(rect, Rectangle.LineStyle, Rectangle.FillStyle);
            // A second pass draws the same rectangle with the RenderingDefaults selection-span
            // styles over the item's own styles.
            context.DrawRectangle(rect, RenderingDefaults.SelectionSpanLineStyle, RenderingDefaults.SelectionSpanFillStyle);
        }

        /// <summary>
        /// Screen and PDF entry points differ only in which member of RenderingContext they fill
        /// before handing it to DrawingContextWrapper.Create, so the shared Render draws the same
        /// way to either target.
        /// </summary>
        protected override void Render(DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext
            {
                ScreenDrawingContext = drawingContext
            }, CompositionService));
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext
            {
                PdfDrawingContext = context
            }, CompositionService));
        }

        private void UpdateControlLocation()
        {
            var bounds = CalculateBoundsImpl();
            // ControlLocation follows the top-left of Rect, e.g. Rect(10,20,30,40) gives (10,20).
            ControlLocation = bounds.TopLeft;
        }

        private void Line_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property change on the item is ignored.
            if (e.PropertyName == "Rect" || e.PropertyName == "LineStyle" || e.PropertyName == "FillStyle")
                OnGeometryChanged(true);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only when disposing is true; the Rectangle null check guards
            // the dereference.
            base.Dispose(disposing);

            if (disposing && Rectangle != null)
            {
                Rectangle.PropertyChanged -= Line_PropertyChanged;
                Rectangle.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
            }
        }

        /// <summary>
        /// ControlPointData is a value type (it is used as ControlPointData? below), so the copy
        /// returned by ControlPoints cannot change this array.
        /// </summary>
        private ControlPointData[] controlPoints;
        private void UpdateControlPoints()
        {
            // Indices run clockwise from the top-left in y-down coordinates, so 0/2 and 1/3 are
            // opposite corners, which GetNewBounds relies on.
            controlPoints = new[]
            {
                new ControlPointData
                {
                    Index = 0,
                    Location = Rectangle.Rect.TopLeft
                },
                new ControlPointData
                {
                    Index = 1,
                    Location = Rectangle.Rect.TopRight
                },
                new ControlPointData
                {
                    Index = 2,
                    Location = Rectangle.Rect.BottomRight
                },
                new ControlPointData
                {
                    Index = 3,
                    Location = Rectangle.Rect.BottomLeft
                }
            };

            // Raised after the array is replaced, so listeners reading ControlPoints see the new
            // corners.
            OnControlPointsChanged();
        }

        public override ControlPointData[] ControlPoints
        {
            get { return controlPoints.ToArray(); }
        }

        private Rect CalculateBoundsImpl()
        {
            return Rectangle.Rect;
        }

        public override Rect GetBounds()
        {
            return CalculateBoundsImpl();
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Arrays of any other length are ignored and Rect is left unchanged.
            if (points.Length == 4)
                Rectangle.Rect = GetNewBounds(points);
        }

        private Rect GetNewBounds(ControlPointData[] points)
        {
            // Casting to the nullable type lets FirstOrDefault return null when no point is
            // active, instead of a default struct.
            var activeControl = points.Cast<ControlPointData?>().FirstOrDefault(p => p.Value.Active);

            if (activeControl == null)
                return new Rect(points[0].Location, points[2].Location);

            var cpIdx = activeControl.Value.Index;
            // The diagonal through the active point is used, so only that point and its opposite
            // corner are read. Rect(Point, Point) normalises corners: points[1]=(60,5) and
            // points[3]=(10,40) give x=10, y=5, width 50, height 35, so dragging past the opposite
            // corner flips the rectangle rather than giving a negative size.
            switch (cpIdx)
            {
                case 0:
                case 2:
                    return new Rect(points[0].Location, points[2].Location);
                case 1:
                case 3:
                    return new Rect(points[1].Location, points[3].Location);
                default:
                    // An index outside 0 to 3 throws.
                    throw new Exception();
            }
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // A single closed outline: the top-left corner is repeated as the fifth point.
                return new[]
                {
                    new SelectionIndicatorPrimitive
                    {
                        Points = new[]
                        {
                            Rectangle.Rect.TopLeft, 
                            Rectangle.Rect.TopRight, 
                            Rectangle.Rect.BottomRight, 
                            Rectangle.Rect.BottomLeft,
                            Rectangle.Rect.TopLeft
                        }
                    }
                };
            }
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            // Eight point snaps: the four corners plus the four edge midpoints tagged LineCenter.
            // For Rect(0,0,100,50), MidTop is (50,0), MidRight (100,25), MidBottom (50,50) and
            // MidLeft (0,25).
            var snapPrimitives = new[]
            {
                new DrawingSnapPrimitive
                {
                    Id = "TopLeft",
                    SnapType = DrawingSnapType.Point,
                    Points = new[] 
                    {
                        Rectangle.Rect.TopLeft
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "MidTop",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.LineCenter,
                    Points = new[]
                    {
                        new Point(Rectangle.Rect.Left + Rectangle.Rect.Width / 2, Rectangle.Rect.Top), 
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "TopRight",
                    SnapType = DrawingSnapType.Point,
                    Points = new[] 
                    {
                        Rectangle.Rect.TopRight
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "MidRight",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.LineCenter,
                    Points = new[]
                    {
                        new Point(Rectangle.Rect.Right, Rectangle.Rect.Top + Rectangle.Rect.Height / 2), 
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "BottomRight",
                    SnapType = DrawingSnapType.Point,
                    Points = new[]
                    {
                        Rectangle.Rect.BottomRight
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "MidBottom",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.LineCenter,
                    Points = new[]
                    {
                        new Point(Rectangle.Rect.Left + Rectangle.Rect.Width / 2, Rectangle.Rect.Bottom), 
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "BottomLeft",
                    SnapType = DrawingSnapType.Point,
                    Points = new[]
                    {
                        Rectangle.Rect.BottomLeft
                    }
                },
                new DrawingSnapPrimitive
                {
                    Id = "MidLeft",
                    SnapType = DrawingSnapType.Point,
                    SnapDesignation = DrawingSnapDesignation.LineCenter,
                    Points = new[]
                    {
                        new Point(Rectangle.Rect.Left, Rectangle.Rect.Top + Rectangle.Rect.Height / 2), 
                    }
                }
            };

            return new DrawingItemSnapTargets(snapPrimitives);
        }
    }
}
