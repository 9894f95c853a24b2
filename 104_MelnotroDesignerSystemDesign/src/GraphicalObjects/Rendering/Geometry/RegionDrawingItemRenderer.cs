/*
 * Draws a closed region made of line and arc segments, on screen and into PDF, and keeps derived
 * data for editing. Bounds, control points and selection indicators are cached in fields rather
 * than computed on each read. OnGeometryChanged rebuilds them once from OnRendererInitialized and
 * again whenever the region or the document's line style settings change. Polygon drawing and arc
 * point math come from an IPolygonRenderingService, and control points from an
 * IRegionControlPointIndexer, both resolved lazily. Dragging control point 0 shifts every segment
 * by the same offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.Geometry
{
    public class RegionDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Both services are resolved on first access and cached in the fields declared further
        /// down; a null result is retried on the next access.
        /// </summary>
        public IRegionControlPointIndexer RegionControlPointIndexer => regionControlPointIndexer ?? ( regionControlPointIndexer = CompositionService.TryResolve<IRegionControlPointIndexer>() );
        public IPolygonRenderingService PolygonRenderingService => polygonRenderingservice ?? ( polygonRenderingservice = CompositionService.TryResolve<IPolygonRenderingService>() );

        /// <summary>
        /// Cached results of OnGeometryChanged; ControlPoints and GetBounds return these fields
        /// without recomputing them.
        /// </summary>
        private ControlPointData[] controlPoints = new ControlPointData[0];

        private Rect bounds = Rect.Empty;

        public RegionDrawingItemRenderer( RegionDocumentItem region, IDrawingPageRenderer pageRenderer ) : base( pageRenderer )
        {
            Region = region;

            Region.PropertyChanged += OnRegionPropertyChanged;
            Region.Document.DocumentOptionsChanged += OnDocumentOptionsChanged;
        }

        private void OnDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document.DrawingDocument.LineStyleSettings))
            {
                if (Region.LineStyle.DashPatternPresetId != null || Region.LineStyle.ThicknessPresetId != null)
                {
                    this.OnGeometryChanged(true);
                }
            }
        }



        private void OnRegionPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            this.OnGeometryChanged( true );
              
        } 

        private IRegionControlPointIndexer regionControlPointIndexer;
        private IPolygonRenderingService polygonRenderingservice;

        public RegionDocumentItem Region { get; }

        public override DrawingDocumentItem DrawingItem => Region;

        public override Rect GetBounds()
        {
            return bounds;
        }

        private void Render(DrawingContextWrapper context)
        {
            var geometry = StreamGeometryWrapper.CreateInPageCoords(context, PageRenderer, CompositionService);

            // Arc segments whose two angles are equal have no sweep and are left out, both here
            // and in GetSelectionIndicators.
            var segments = Region.Segments.Where( s => s.Kind != PolySegmentKind.Arc || s.Angle1 != s.Angle2 );
            // isClosed makes the outline return to its first point, so the fill covers a closed
            // area.
            PolygonRenderingService.RenderPolySegments(geometry, segments, isClosed: true );

            geometry.Draw( Region.LineStyle, Region.FillStyle );
        }

        protected override void Render( System.Windows.Media.DrawingContext drawingContext )
        {
            var context = DrawingContextWrapper.Create( new SdDrawing.Interfaces.Graphics.RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService );

            Render( context );
        }

        public override void RenderToPdf( XGraphics context )
        {
            Render( DrawingContextWrapper.Create( new SdDrawing.Interfaces.Graphics.RenderingContext { PdfDrawingContext = context }, CompositionService ) );
        }

        public override ControlPointData[] ControlPoints => controlPoints;

        private SelectionIndicatorPrimitive[] selectionIndicators;
        public override SelectionIndicatorPrimitive[] SelectionIndicators => selectionIndicators;

        public override void ApplyControlPointLocations( ControlPointData[] locations )
        {
            foreach ( var controlPoint in locations )
            {
                // Index 0 moves the whole region. With the first point at (10,10) dragged to
                // (15,12), the delta is (5,2), and every point and each arc center moves by it.
                // The region needs at least one segment, because First throws on an empty
                // sequence.
                if ( controlPoint.Index == 0 )
                {
                    var previousPoint = Region.Segments.First().Point;
                    var delta = controlPoint.Location - previousPoint;

                    foreach ( var segment in Region.Segments )
                    {
                        segment.Point += delta;
                        if ( segment.Kind == PolySegmentKind.Arc ) segment.Center += delta;
                    }

                    // The segments are changed in place, so the region is notified once, after the
                    // loop.
                    Region.NotifySegmentsChanged();
                }
            }
        }

        /// <summary>
        /// The first full geometry update happens here, so until the renderer is initialized the
        /// bounds stay Rect.Empty, the control points stay empty and the selection indicators stay
        /// null.
        /// </summary>
        public override void OnRendererInitialized()
        {
            base.OnRendererInitialized();

            this.OnGeometryChanged(true);
        }

        public override void OnGeometryChanged( bool invalidate )
        {
            Region.ActualizeLineStyle( Region.LineStyle );

            UpdateBounds();
            UpdateControlPoints();

            // GetSelectionIndicators is a lazy iterator; ToArray runs it once here, so the
            // property returns a fixed snapshot until the next geometry change.
            selectionIndicators = GetSelectionIndicators().ToArray();

            if ( invalidate )
            {
                InvalidateVisual();
            }
        }

        private void UpdateControlPoints()
        {
            this.controlPoints = RegionControlPointIndexer.EnumerateControlPoints( Region ).ToArray();
            OnControlPointsChanged();
        }

        /// <summary>
        /// Runs of straight points become polylines that are cut at each arc, and each arc becomes
        /// its own indicator. For segments line (0,0), line (10,0), an arc starting at (10,5), then
        /// line (0,10): the first two points plus (10,5) form a polyline, the list is cleared and
        /// the arc is emitted. Then (0,10) is collected and the closing (0,0) is added, giving a
        /// last polyline from (0,10) to (0,0).
        /// </summary>
        private IEnumerable<SelectionIndicatorPrimitive> GetSelectionIndicators()
        {
            var linePoints = new List<Point>();

            Point? startPoint = null;
            foreach ( var segment in Region.Segments )
            {
                if ( segment.Kind == PolySegmentKind.Arc )
                {
                    if ( segment.Angle1 == segment.Angle2 )
                        continue;

                    Point startArcPoint, middleArcPoint, endArcPoint;
                    PolygonRenderingService.GetArcPoints( segment.Point, segment.Center, segment.Angle1, segment.Angle2, segment.Radius, out startArcPoint, out endArcPoint, out middleArcPoint );

                    if ( linePoints.Count > 0 )
                    {
                        linePoints.Add( startArcPoint );
                        yield return new SelectionIndicatorPrimitive
                                         {
                                             Type = SelectionIndicatorPrimitiveType.Polyline,
                                             Points = linePoints.ToArray()
                                         };
                    }
                    linePoints.Clear();

                    yield return new SelectionIndicatorPrimitive
                                     {
                                         Type = SelectionIndicatorPrimitiveType.Arc,
                                         Arc = new SelectionIndicatorPrimitiveArc
                                                   {
                                                       Center = segment.Center,
                                                       EndPoint = endArcPoint,
                                                       Radius = segment.Radius,
                                                       StartPoint = startArcPoint,
                                                       MiddlePoint = middleArcPoint
                                                   }
                                     };

                    // This is set before the check below, so when the region opens with an arc,
                    // linePoints[0] is never read while the list is empty.
                    if ( !startPoint.HasValue ) startPoint = startArcPoint;
                }
                else
                {
                    linePoints.Add( segment.Point );
                }

                if ( !startPoint.HasValue ) startPoint = linePoints[ 0 ];
            }

            // The first point is appended so the outline closes back where it started.
            if ( startPoint.HasValue )
                linePoints.Add( startPoint.Value );

            if ( linePoints.Count > 0 )
            {
                yield return new SelectionIndicatorPrimitive
                                 {
                                     Type = SelectionIndicatorPrimitiveType.Polyline,
                                     Points = linePoints.ToArray()
                                 };
            }
        }


 

        private void UpdateBounds()
        {
            // Starts as a zero-sized rect at the first segment point, or at the origin when there
            // are no segments, and grows to cover each segment's Point.
            this.bounds = new Rect {Location = Region.Segments.FirstOrDefault()?.Point ?? new Point()};
            foreach ( var segment in Region.Segments )
            {
                bounds.Union( segment.Point );
            }
        }
        protected override void Dispose(bool disposing)
        {
            if(disposing && this.Region != null)
            {
                // Detaches the two handlers added in the constructor.
                Region.PropertyChanged -= OnRegionPropertyChanged;
                Region.Document.DocumentOptionsChanged -= OnDocumentOptionsChanged;
            }
            base.Dispose(disposing);
        }
    }
}
