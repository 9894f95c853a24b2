/*
 * Numbers the control points of a region polygon. Each segment has a vertex point at the segment's
 * own point, followed by an edge point toward the next segment, and the last edge closes back to
 * the first segment. EnumerateControlPoints produces the points in that order, and the index
 * checks and GetSegmentIndex decode the same numbering, so all three must stay in step.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;

namespace Melnotro.Designer.SystemDesign.Services.PolygonRendering
{
    /// <summary>
    /// Exported through MEF under IRegionControlPointIndexer; the rendering service field below is
    /// filled by the same composition.
    /// </summary>
    [Export(typeof(IRegionControlPointIndexer))]
    public class RegionControlPointIndexer : IRegionControlPointIndexer
    {
        [Import]
        private IPolygonRenderingService polygonRenderingHelper;

        /// <summary>
        /// There are two points per segment: even indices are vertices and odd indices are edges.
        /// For 3 segments, indices 0, 2 and 4 are vertices and 1, 3 and 5 are the edges that follow
        /// them.
        /// </summary>
        private const int ControlPointKinds = 2;
        private const int VertexControlPointIndexStarts = 0;
        private const int EdgeControlPointIndexStarts = 1;

        public bool IsVertexControlPoint(int index, RegionDocumentItem region)
        {
            return index % ControlPointKinds == VertexControlPointIndexStarts;
        }

        public bool IsEdgeControlPoint(int index, RegionDocumentItem region)
        {
            return index % ControlPointKinds == EdgeControlPointIndexStarts;
        }

        /// <summary>
        /// Both points of a segment map to that segment, so index 4 or 5 gives segment 2. With
        /// NodesCount 3, indices 6 and 7 give 3, which wraps to segment 0.
        /// </summary>
        public int GetSegmentIndex(RegionDocumentItem region, int controlPointIndex)
        {
            var segmentIndex = controlPointIndex / ControlPointKinds;
            if (segmentIndex == region.NodesCount)
            {
                // wrap around to the first segment
                segmentIndex %= region.NodesCount;
            }
            return segmentIndex;
        }

        public IEnumerable<ControlPointData> EnumerateControlPoints(RegionDocumentItem region)
        {
            if (region?.Segments == null)
            {
                yield break;
            }

            // The counter runs across vertices and edges together, so each vertex takes an even
            // index and the edge after it takes the next odd one.
            var current = 0;
            DrawingPolySegment previousSegment = null;
            DrawingPolySegment firstSegment = null;
            foreach (var segment in region.Segments)
            {
                if (previousSegment != null)
                {
                    yield return GetEdgeControlPoint(previousSegment, segment, current++);
                }
                else
                {
                    firstSegment = segment;
                }
                yield return new ControlPointData
                {
                    Index = current++,
                    Location = segment.Point
                };
                previousSegment = segment;
            }
            // This closes the polygon with an edge from the last segment back to the first; with a
            // single segment, the edge runs from that segment to itself. An empty Segments list
            // yields nothing.
            if (previousSegment != null)
            {
                yield return GetEdgeControlPoint(previousSegment, firstSegment, current++);
            }
        }

        /// <summary>
        /// The edge point depends on the segment where the edge starts. An arc uses the third point
        /// GetArcPoints returns for that segment's geometry, or the first point when its two angles
        /// are equal. A line uses the middle of its own point and the next segment's point.
        /// </summary>
        private ControlPointData GetEdgeControlPoint(DrawingPolySegment previousSegment, DrawingPolySegment segment, int index)
        {
            System.Windows.Point controlPoint;

            // segment is arc
            if (previousSegment.Kind != PolySegmentKind.Line)
            {
                polygonRenderingHelper.GetArcPoints(
                    previousSegment.Point,
                    previousSegment.Center,
                    previousSegment.Angle1,
                    previousSegment.Angle2,
                    previousSegment.Radius,
                    out var point,
                    out var _,
                    out controlPoint);

                // if arc is closed
                if (previousSegment.Angle1 == previousSegment.Angle2)
                {
                    controlPoint = point;
                }
            }
            else
            {
                // segment is line
                controlPoint = previousSegment.Point.GetMiddlePoint(segment.Point);
            }
            return new ControlPointData
            {
                Index = index,
                Location = controlPoint
            };
        }
    }
}
