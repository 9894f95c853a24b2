/*
 * Per-item renderer contract binding one drawing document item to a WPF control on a page. It
 * converts points and distances between page space and item content space, and exposes control
 * points, hit-test data, selection indicators, intersections and snap primitives. Two events
 * report changes to the control location and to the control points. Lifecycle hooks cover being
 * added to or removed from a page and renderer initialization. It is IDisposable, so whoever
 * creates a renderer must dispose it.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SystemDesign.Common.Geometry.Line;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Implementation.Editing.Snapping;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using PdfSharp.Drawing;
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public interface IDrawingItemRenderer : IDisposable
    {
        DrawingDocumentItem DrawingItem { get; }
        Rect GetBounds ();
     
        IDrawingDocumentUI UI { get; }       //Needed to get state, etc.

        void OnScaleChanged ( double newScale );

        FrameworkElement Control { get; }

        Point ControlLocation { get; set; }

        event EventHandler ControlLocationChanged;

        void RenderToPdf ( XGraphics context );

        IDrawingPageRenderer PageRenderer { get; }

        ControlPointData[] ControlPoints { get; }

        HitTestData[] HitTestData { get; }

        /// <summary>
        /// The params array lets callers pass a single location, several locations or an existing
        /// array in one call.
        /// </summary>
        void ApplyControlPointLocations ( params ControlPointData[] locations );

        event EventHandler ControlPointsChanged;
        SelectionIndicatorPrimitive[] SelectionIndicators { get; }

        System.Windows.Rect[] Intersections { set; get; }

        /// <summary>
        /// This method and ItemContentToPointOnPage are opposite conversions, and the two distance
        /// methods below form the same pair for lengths.
        /// </summary>
        Point PointOnPageToItemContent(Point value);

        Point ItemContentToPointOnPage(Point value);

        double DistanceOnPageToItemContent(double value);

        double ItemContentDistanceToPage(double value);

        DrawingItemContentHitTestResult ContentHitTest(Point pointOnPage);

        /// <summary>
        /// ParentRenderer has a setter, so nesting between renderers is assigned from outside the
        /// renderer.
        /// </summary>
        IDrawingItemRenderer ParentRenderer { get; set; }

        void Redraw();

        void OnGeometryChanged(bool invalidate);
       
        /// <summary>
        /// Returns a snap primitive and reports its distance through actualDistance. snapFilter is
        /// a predicate over candidate snaps, and snapDistance is passed with the page point.
        /// </summary>
        DrawingSnapPrimitive GetClosestSnap(Point pointOnPage, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance);

        DrawingSnapPrimitive GetSnapById(string snapId);       

        void OnAddedToPage();
        void OnRemovedFromPage();        

        void OnRendererInitialized();       

        void OnSnappingTargetGeometryChanged();

        /// <summary>
        /// The item lookups here, like IsDependentFromItem below, take an int item id rather than
        /// an item reference.
        /// </summary>
        bool IsSnappedToItem(int itemId);

        bool HasBrokenSnaps();

        //Alignment
        AlignmentPoint[] GetAlignmentPoints();

        bool IsDependentFromItem(int itemId);
    }
}
