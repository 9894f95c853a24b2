/*
 * Two contracts for polygon geometry. The first computes arc start, end and middle points and
 * renders poly segments into a stream geometry wrapper, open or closed. The second classifies
 * region control point indices as vertex or edge points, enumerates them and maps a control point
 * index to a segment index.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Implementation.Globals;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Infrastructure.Commands.Attributes;
using RT_Helper;

namespace Melnotro.Designer.SystemDesign.Services.PolygonRendering
{
    public interface IPolygonRenderingService
    {
        /// <summary>
        /// All three arc points come back through out parameters.
        /// </summary>
        void GetArcPoints(Point startPoint, Point center, double angle1,
                   double angle2, double radius, out Point startArcPoint, out Point endArcPoint, out Point middleArcPoint);

        void RenderPolySegments ( StreamGeometryWrapper wrapper, IEnumerable<DrawingPolySegment> segments, bool isClosed );
    }

    /// <summary>
    /// Every index method takes the region explicitly, so one indexer can serve any region.
    /// </summary>
    public interface IRegionControlPointIndexer
    {
        bool IsVertexControlPoint(int index, RegionDocumentItem region);

        bool IsEdgeControlPoint(int index, RegionDocumentItem region);

        IEnumerable<ControlPointData> EnumerateControlPoints(RegionDocumentItem region);

        int GetSegmentIndex(RegionDocumentItem region, int controlPointIndex);
    }
}
