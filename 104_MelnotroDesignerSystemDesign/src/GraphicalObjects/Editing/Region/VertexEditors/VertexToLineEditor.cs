/*
 * Vertex editor that replaces a region corner with a straight cut between the trim points that the
 * base class finds on the neighbouring edges.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Infrastructure.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    internal class VertexToLineEditor : VertexToEdgeEditorBase
    {
        public VertexToLineEditor(RegionDocumentItem region, DrawingPolySegment previousSegment, 
            DrawingPolySegment vertexSegment, DrawingPolySegment nextSegment, IPolygonRenderingService polygonRenderingService) 
            : base(region, previousSegment, vertexSegment, nextSegment, polygonRenderingService)
        {}

        protected override void EditEdge(Point vertexPoint, Vector toPreviousSegment, Vector toNextSegment)
        {
            // MakeLine drops any arc figures from the vertex segment. Its point moves to the trim
            // point on the previous edge, while the inserted second segment already holds the trim
            // point on the next edge.
            VertexSegmentWrapper.MakeLine();
            VertexSegmentWrapper.SegmentPoint = vertexPoint + toPreviousSegment;
        }
    }
}
