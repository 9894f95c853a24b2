/*
 * Draws an arc item of a drawing page on screen and into PDF, and gives the editor what it needs
 * around the arc: bounds, control points, selection indicators, snap targets and alignment points.
 * All geometry is read from the ArcDocumentItem's center, two end points, middle point and radius.
 * The constructor runs the first geometry update and subscribes to change events on the arc and on
 * its document. Each relevant change goes through OnGeometryChanged, which refreshes the line
 * style, announces new control points and schedules a redraw. Dispose must run to detach those
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.Geometry
{
    public sealed class ArcDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Extra stroke width, in the same units as the line thickness, added to the transparent
        /// copy of the arc that Render draws.
        /// </summary>
        private const double HitTestExpansionThickness = 6;

        private IArcRenderingHelper arcHelper;

        /// <summary>
        /// Resolved on first access and cached in arcHelper; if TryResolve yields null, the field
        /// stays null and the next access tries again.
        /// </summary>
        public IArcRenderingHelper ArcHelper => arcHelper ?? (arcHelper = CompositionService.TryResolve<IArcRenderingHelper>());

        public ArcDocumentItem Arc { get; }
        public override DrawingDocumentItem DrawingItem => Arc;

        /// <summary>
        /// A new array is built on each read; indices 0 to 3 stand for the center, the first end,
        /// the second end and the middle point. Only index 0 is acted on in
        /// ApplyControlPointLocations.
        /// </summary>
        public override ControlPointData[] ControlPoints => new[]
                                                                      {
                                                                          new ControlPointData { Index = 0, Location = Arc.CenterPoint },
                                                                          new ControlPointData { Index = 1, Location = Arc.ExtremePoint1 },
                                                                          new ControlPointData { Index = 2, Location = Arc.ExtremePoint2 },
                                                                          new ControlPointData { Index = 3, Location = Arc.MiddlePoint }
                                                                      };

        /// <summary>
        /// Three indicators: the arc curve itself and the two radii from the center to each end
        /// point.
        /// </summary>
        public override SelectionIndicatorPrimitive[] SelectionIndicators => new[]
                                                                                 {
                                                                                     new SelectionIndicatorPrimitive
                                                                                         {
                                                                                             Type = SelectionIndicatorPrimitiveType.Arc,
                                                                                             Arc = new SelectionIndicatorPrimitiveArc
                                                                                                       {
                                                                                                           Center = Arc.CenterPoint,
                                                                                                           StartPoint = Arc.ExtremePoint1,
                                                                                                           EndPoint = Arc.ExtremePoint2,
                                                                                                           MiddlePoint = Arc.MiddlePoint,
                                                                                                           Radius = Arc.Radius
                                                                                                       }
                                                                                         },
                                                                                     new SelectionIndicatorPrimitive
                                                                                         {
                                                                                             Type = SelectionIndicatorPrimitiveType.Polyline,
                                                                                             Points = new[] { Arc.CenterPoint, Arc.ExtremePoint1 }
                                                                                         },
                                                                                     new SelectionIndicatorPrimitive
                                                                                         {
                                                                                             Type = SelectionIndicatorPrimitiveType.Polyline,
                                                                                             Points = new[] { Arc.CenterPoint, Arc.ExtremePoint2 }
                                                                                         }
                                                                                 };

        /// <summary>
        /// Kept for the renderer's lifetime; it moves the arc when the center handle, index 0, is
        /// dragged.
        /// </summary>
        private readonly CenterPointEditStrategy centerPointEditStrategy = new CenterPointEditStrategy();

        public ArcDrawingItemRenderer(ArcDocumentItem arc, IDrawingPageRenderer pageRenderer) : base(pageRenderer)
        {
            Arc = arc;

            // Observed properties are set and the initial geometry update with redraw runs inside
            // the constructor, before the two subscriptions below, which Dispose must remove
            // again.
            FillObservableProperties( Arc );
            OnGeometryChanged( true );

            // Both subscriptions keep this renderer reachable from the arc and its document until
            // Dispose detaches them.
            arc.PropertyChanged += OnArcPropertyChanged;
            arc.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }
        
        /// <summary>
        /// Starts from the box spanned by the two end points. It then widens that box by each axis
        /// extreme of the circle that lies on the arc, or falls back to the whole circle box.
        /// </summary>
        public override Rect GetBounds()
        {
            var expandedArcBounds = new Rect( Arc.ExtremePoint1, Arc.ExtremePoint2 );

            var point1Vector = Arc.ExtremePoint1 - Arc.CenterPoint;
            var point2Vector = Arc.ExtremePoint2 - Arc.CenterPoint;
            var middlePointVector = Arc.MiddlePoint - Arc.CenterPoint;

            // Each flag tells whether any of the vectors from the center to the two ends and the
            // middle point lies in the given quadrant. With center (0,0), radius 5, ends (3,4) and
            // (3,-4) and middle (-5,0), the vectors fall in +X+Y, +X-Y and -X+Y, so the second
            // opposite pair is set. The center is on the middle side (cross products -24 and -64),
            // so the full box from (-5,-5) to (5,5) is returned.
            var inPos1Pos2Quart = IsInQuart( true, true, point1Vector, point2Vector, middlePointVector );
            var inPos2Neg1Quart = IsInQuart( false, true, point1Vector, point2Vector, middlePointVector );
            var inNeg1Neg2Quart = IsInQuart( false, false, point1Vector, point2Vector, middlePointVector );
            var inNeg2Pos1Quart = IsInQuart( true, false, point1Vector, point2Vector, middlePointVector );

            // An axis extreme joins the bounds when it lies on the middle point's side of the
            // chord between the end points, since that side of the circle is the arc. With center
            // (0,0), radius 5 and ends (5,0) and (0,5), the extreme (5,0) lies on the chord and is
            // not added, as it is already an end point.
            if ( IsOnMiddleSide( Arc.CenterPoint + new Vector( 0, Arc.Radius ) ) )
            {
                expandedArcBounds.Union( Arc.CenterPoint + new Vector( 0, Arc.Radius ) );
            }

            if ( IsOnMiddleSide( Arc.CenterPoint + new Vector( -Arc.Radius, 0 ) ) )
            {
                expandedArcBounds.Union( Arc.CenterPoint + new Vector( -Arc.Radius, 0 ) );
            }

            if ( IsOnMiddleSide( Arc.CenterPoint + new Vector( 0, -Arc.Radius ) ) )
            {
                expandedArcBounds.Union( Arc.CenterPoint + new Vector( 0, -Arc.Radius ) );
            }

            if ( IsOnMiddleSide( Arc.CenterPoint + new Vector( Arc.Radius, 0 ) ) )
            {
                expandedArcBounds.Union( Arc.CenterPoint + new Vector( Arc.Radius, 0 ) );
            }

            // When two opposite quadrants are both touched and the center lies on the middle
            // point's side of the chord, the arc is treated as reaching around, and the full
            // circle box is returned. This also overrides the unions above.
            if ( ( ( inPos1Pos2Quart && inNeg1Neg2Quart ) ||
                   ( inPos2Neg1Quart && inNeg2Pos1Quart ) ) &&
                 IsOnMiddleSide( Arc.CenterPoint ) )
            {
                var vector = new Vector( Arc.Radius, Arc.Radius );
                return new Rect( Arc.CenterPoint - vector, Arc.CenterPoint + vector );
            }

            return expandedArcBounds;
        }

        /// <summary>
        /// Zero counts as positive on both axes, so a vector such as (-5, 0) falls in the quadrant
        /// with negative X and non-negative Y.
        /// </summary>
        private bool IsInQuart( bool positiveX, bool positiveY, params Vector[] vectors )
        {
            return vectors.Any( v => ( v.X >= 0 ) == positiveX && ( v.Y >= 0 ) == positiveY );
        }

        private bool IsOnMiddleSide( Point point )
        {
            // True when the point lies strictly on the same side of the end point chord as the
            // middle point.
            var chord = Arc.ExtremePoint2 - Arc.ExtremePoint1;
            // Vector.CrossProduct gives chord.X * v.Y - chord.Y * v.X, and its sign tells the
            // side. A point on the chord gives zero, so it never counts as being on the middle
            // side.
            var pointSide = Vector.CrossProduct( chord, point - Arc.ExtremePoint1 );
            var middleSide = Vector.CrossProduct( chord, Arc.MiddlePoint - Arc.ExtremePoint1 );
            return pointSide * middleSide > 0;
        }

        public override void OnGeometryChanged( bool invalidate )
        {
            // The line style is refreshed first, so listeners of OnControlPointsChanged and the
            // following redraw see the updated style.
            Arc.ActualizeLineStyle( Arc.LineStyle );

            OnControlPointsChanged();

            // Passing false refreshes the style and control points without scheduling a redraw.
            if ( invalidate )
                InvalidateVisual();
        }

        private void Render( DrawingContextWrapper context )
        {
            // An infinite radius is drawn as a straight line between the two end points, since no
            // arc can be built from it.
            if ( double.IsPositiveInfinity( Arc.Radius ) )
            {
                context.DrawLine( PageRenderer.PointOnPageToCanvas( Arc.ExtremePoint1 ), PageRenderer.PointOnPageToCanvas( Arc.ExtremePoint2 ), Arc.LineStyle );
            }
            else
            {
                // The end points are swapped when IsClockwiseAngle is false, so which end goes to
                // the helper as the start depends on the arc's direction flag; the middle point
                // stays the same either way.
                var point1 = Arc.IsClockwiseAngle ? Arc.ExtremePoint1 : Arc.ExtremePoint2;
                var point2 = Arc.IsClockwiseAngle ? Arc.ExtremePoint2 : Arc.ExtremePoint1;

                // Points are converted with PointOnPageToCanvas, while the radius goes through
                // ItemContentDistanceToPage.
                var center = PageRenderer.PointOnPageToCanvas( Arc.CenterPoint );
                var startPoint = PageRenderer.PointOnPageToCanvas( point1 );
                var middlePoint = PageRenderer.PointOnPageToCanvas( Arc.MiddlePoint );
                var endPoint = PageRenderer.PointOnPageToCanvas( point2 );

                ArcHelper.DrawArc( context, Arc.LineStyle, center, ItemContentDistanceToPage( Arc.Radius ), startPoint, middlePoint, endPoint );
                // A second arc, transparent and HitTestExpansionThickness wider than the visible
                // stroke, enlarges the area that WPF hit testing treats as the arc without
                // changing how it looks. The same call also runs for PDF output.
                ArcHelper.DrawArc( context, new LineStyle(){ Color = Colors.Transparent, Thickness = Arc.LineStyle.Thickness + HitTestExpansionThickness }, center, ItemContentDistanceToPage( Arc.Radius ), startPoint, middlePoint, endPoint );

            }
        }

        /// <summary>
        /// Screen and PDF output share the private Render; only the target set in the
        /// RenderingContext differs.
        /// </summary>
        protected override void Render( System.Windows.Media.DrawingContext drawingContext )
        {
            Render( DrawingContextWrapper.Create( new SdDrawing.Interfaces.Graphics.RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService ) );
        }

        public override void RenderToPdf( XGraphics context )
        {
            Render( DrawingContextWrapper.Create( new SdDrawing.Interfaces.Graphics.RenderingContext { PdfDrawingContext = context }, CompositionService ) );
        }

        public override void ApplyControlPointLocations( ControlPointData[] locations )
        {
            // Only the center handle, index 0, is applied; entries with any other index are passed
            // over.
            foreach ( var controlPoint in locations )
            {
                if ( controlPoint.Index == 0 )
                {
                    centerPointEditStrategy.EditPoint( Arc, controlPoint.Location );
                }
            }
        }
        private void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the document's LineStyleSettings matters, and only when the arc's
            // style refers to a dash or thickness preset; otherwise no redraw happens.
            if (e.PropertyName == nameof(Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document.DrawingDocument.LineStyleSettings))
            {
                if (Arc.LineStyle.DashPatternPresetId != null || Arc.LineStyle.ThicknessPresetId != null)
                {
                    this.OnGeometryChanged(true);
                }
            }
        }
        
        /// <summary>
        /// Any property change of the arc, whatever its name, reruns the full geometry update and
        /// redraw.
        /// </summary>
        private void OnArcPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            OnGeometryChanged( true );
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            // Five snap targets: the two end points, the center (marked as a circle center), the
            // middle point and the arc curve. The Id strings tell them apart.
            return new DrawingItemSnapTargets( new[]
                                               {
                                               new DrawingSnapPrimitive
                                                   {
                                                       Id = "ExtremePoint1",
                                                       SnapType = DrawingSnapType.Point,
                                                       Points = new[] { Arc.ExtremePoint1 }
                                                   },
                                               new DrawingSnapPrimitive
                                                   {
                                                       Id = "ExtremePoint2",
                                                       Points = new[] { Arc.ExtremePoint2 },
                                                       SnapType = DrawingSnapType.Point,
                                                   },
                                               new DrawingSnapPrimitive
                                                   {
                                                       Id = "Center",
                                                       Points = new[] { Arc.CenterPoint },
                                                       SnapType = DrawingSnapType.Point,
                                                       SnapDesignation = DrawingSnapDesignation.CircleCenter
                                                   },
                                               new DrawingSnapPrimitive
                                                   {
                                                       Id = "MiddlePoint",
                                                       Points = new[] { Arc.MiddlePoint },
                                                       SnapType = DrawingSnapType.Point,
                                                   },
                                               new DrawingSnapPrimitive
                                                   {
                                                       Id = "Arc",
                                                       Arc = new DrawingSnapPrimitiveArc
                                                                 {
                                                                     Center = Arc.CenterPoint,
                                                                     StartPoint = Arc.ExtremePoint1,
                                                                     EndPoint = Arc.ExtremePoint2,
                                                                     MiddlePoint = Arc.MiddlePoint,
                                                                     Radius = Arc.Radius
                                                                 },
                                                       SnapType = DrawingSnapType.Arc
                                                   }
                                               });
        }

        public override AlignmentPoint[] GetAlignmentPoints()
        {
            // Uses the result of GetBounds, so the four edge points are the corners of the full
            // circle box whenever that case applies there.
            var bounds = this.GetBounds();

            return new[]
                       {
                           new AlignmentPoint{AlignmentType = AlignmentType.Edge, Point = bounds.BottomLeft},
                           new AlignmentPoint{AlignmentType = AlignmentType.Edge, Point = bounds.TopLeft},
                           new AlignmentPoint{AlignmentType = AlignmentType.Edge, Point = bounds.TopRight},
                           new AlignmentPoint{AlignmentType = AlignmentType.Edge, Point = bounds.BottomRight},

                           new AlignmentPoint{AlignmentType = AlignmentType.Center, Point = Arc.CenterPoint}
                       };
        }

        protected override void Dispose( bool disposing )
        {
            // Removes the two handlers attached in the constructor; the null check on Arc guards
            // this step.
            if ( disposing && Arc != null )
            {
                Arc.PropertyChanged -= OnArcPropertyChanged;
                Arc.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
            }

            base.Dispose( disposing );
        }
    }
}
