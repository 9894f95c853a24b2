using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Composition;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    /// <summary>A point another item can be aligned with.</summary>
    public class AlignmentPoint
    {
        public AlignmentType AlignmentType { get; set; }
        public Point Point { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection
{
    /// <summary>A mark drawn over a selected item: a polygon, a polyline (Points, page coordinates) or an arc.</summary>
    public class SelectionIndicatorPrimitive
    {
        public SelectionIndicatorPrimitiveType Type { get; set; }
        public Point[] Points { get; set; } = new Point[0];
        public SelectionIndicatorPrimitiveArc Arc { get; set; }

        /// <summary>Drawn with this style instead of the selection style when set.</summary>
        public Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle CustomLineStyle { get; set; }
    }

    public class SelectionIndicatorPrimitiveArc
    {
        public Point Center { get; set; }
        public Point StartPoint { get; set; }
        public Point MiddlePoint { get; set; }
        public Point EndPoint { get; set; }
        public double Radius { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting
{
    /// <summary>A snap or item part drawn highlighted: points, a line, a rectangle (Points) or an arc.</summary>
    public class HighlightingPrimitiveData
    {
        public HighlightingPrimitiveType PrimitiveType { get; set; }
        public Point[] Points { get; set; } = new Point[0];
        public HighlightingPrimitiveArc Arc { get; set; }
    }

    public class HighlightingPrimitiveArc
    {
        public Point Center { get; set; }
        public Point StartPoint { get; set; }
        public Point MiddlePoint { get; set; }
        public Point EndPoint { get; set; }
        public double Radius { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    /// <summary>The index of a control point (handle) of an item's geometry.</summary>
    public enum ControlPointTypeIndex
    {
        GeometryStart,
        GeometryEnd,
        GeometryTopLeft,
        GeometryTopRight,
        GeometryBottomRight,
        GeometryBottomLeft
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    /// <summary>
    /// Base of the item renderers: a WPF element placed on the page canvas at <see cref="ControlLocation"/>
    /// that draws its item (<see cref="Render"/>) on screen and to PDF and offers its control points, snaps
    /// and alignment points in page coordinates.
    /// </summary>
    public abstract class DrawingItemRendererBase : FrameworkElement, IDrawingItemRenderer
    {
        private Point controlLocation;
        private DrawingItemSnapTargets snapTargets;
        private IDrawingSnappingService snappingService;

        protected DrawingItemRendererBase(IDrawingPageRenderer pageRenderer)
        {
            PageRenderer = pageRenderer;
        }

        public event EventHandler ControlLocationChanged;

        public event EventHandler ControlPointsChanged;

        public abstract DrawingDocumentItem DrawingItem { get; }

        public IDrawingPageRenderer PageRenderer { get; }

        public IDrawingDocumentUI UI => PageRenderer?.ParentDocumentControl?.OwnerUI;

        public FrameworkElement Control => this;

        public IDrawingItemRenderer ParentRenderer { get; set; }

        public abstract ControlPointData[] ControlPoints { get; }

        public abstract SelectionIndicatorPrimitive[] SelectionIndicators { get; }

        public HitTestData[] HitTestData { get; protected set; } = new HitTestData[0];

        public Rect[] Intersections { get; set; }

        public Point ControlLocation
        {
            get { return controlLocation; }
            set
            {
                if (controlLocation == value)
                    return;
                controlLocation = value;
                ControlLocationChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected IComponentCompositionService CompositionService => PageRenderer.GetCompositionService();

        /// <summary>Names of the item's properties marked [ObservableProperty]: a change of one only needs a redraw.</summary>
        protected HashSet<string> ObservableProperties { get; private set; }

        protected void FillObservableProperties(object item)
        {
            ObservableProperties = new HashSet<string>(item.GetType().GetProperties()
                .Where(p => p.IsDefined(typeof(Melnotro.Designer.SdDrawing.Implementation.Extensions.ObservablePropertyAttribute), true))
                .Select(p => p.Name));
        }

        private IDrawingSnappingService SnappingService
            => snappingService ?? (snappingService = CompositionService.TryResolve<IDrawingSnappingService>());

        public abstract Rect GetBounds();

        public virtual void RenderToPdf(XGraphics context)
        {
        }

        public virtual void ApplyControlPointLocations(ControlPointData[] locations)
        {
        }

        /// <summary>Recomputes what depends on the item's geometry (snaps here) and redraws when asked.</summary>
        public virtual void OnGeometryChanged(bool invalidate)
        {
            snapTargets = null;
            if (invalidate)
                InvalidateVisual();
        }

        public virtual void OnScaleChanged(double newScale)
        {
            InvalidateVisual();
        }

        public void Redraw() => InvalidateVisual();

        public virtual void OnAddedToPage()
        {
        }

        public virtual void OnRemovedFromPage()
        {
        }

        public virtual void OnRendererInitialized()
        {
        }

        public virtual void OnSnappingTargetGeometryChanged()
        {
        }

        public virtual bool IsSnappedToItem(int itemId) => false;

        public virtual bool HasBrokenSnaps() => false;

        public virtual bool IsDependentFromItem(int itemId) => false;

        /// <summary>The corners and the centre of the bounds.</summary>
        public virtual AlignmentPoint[] GetAlignmentPoints()
        {
            var bounds = GetBounds();
            if (bounds.IsEmpty)
                return new AlignmentPoint[0];
            return new[]
            {
                new AlignmentPoint { AlignmentType = AlignmentType.Edge, Point = bounds.TopLeft },
                new AlignmentPoint { AlignmentType = AlignmentType.Edge, Point = bounds.TopRight },
                new AlignmentPoint { AlignmentType = AlignmentType.Edge, Point = bounds.BottomLeft },
                new AlignmentPoint { AlignmentType = AlignmentType.Edge, Point = bounds.BottomRight },
                new AlignmentPoint { AlignmentType = AlignmentType.Center, Point = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2) },
            };
        }

        /// <summary>Item content is placed at <see cref="ControlLocation"/> on the page, unscaled.</summary>
        public virtual Point PointOnPageToItemContent(Point value) => value - (Vector)ControlLocation;

        public virtual Point ItemContentToPointOnPage(Point value) => value + (Vector)ControlLocation;

        public virtual double DistanceOnPageToItemContent(double value) => value;

        public virtual double ItemContentDistanceToPage(double value) => value;

        public virtual DrawingItemContentHitTestResult ContentHitTest(Point pointOnPage)
        {
            return GetBounds().Contains(pointOnPage)
                ? new DrawingItemContentHitTestResult { ContentPoint = PointOnPageToItemContent(pointOnPage) }
                : null;
        }

        public DrawingSnapPrimitive GetClosestSnap(Point pointOnPage, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance)
        {
            actualDistance = double.MaxValue;
            var snaps = GetSnaps();
            if (snaps.Length == 0 || SnappingService == null)
                return null;
            return SnappingService.GetClosestSnapForSimpleMode(snaps, pointOnPage, snapDistance, snapFilter, out actualDistance);
        }

        public DrawingSnapPrimitive GetSnapById(string snapId) => GetSnaps().FirstOrDefault(s => s.Id == snapId);

        protected virtual DrawingItemSnapTargets GetPossibleSnapTargets() => null;

        protected void OnControlPointsChanged() => ControlPointsChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void Render(DrawingContext drawingContext)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Render(drawingContext);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        private DrawingSnapPrimitive[] GetSnaps()
            => (snapTargets ?? (snapTargets = GetPossibleSnapTargets()))?.Snaps ?? new DrawingSnapPrimitive[0];
    }
}
