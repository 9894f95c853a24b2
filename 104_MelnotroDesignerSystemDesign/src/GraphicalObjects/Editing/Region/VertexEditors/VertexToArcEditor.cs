/*
 * Vertex editor that replaces a region corner with an arc fitted between the two trim points that
 * the base class finds on the neighbouring edges.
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
    internal class VertexToArcEditor : VertexToEdgeEditorBase
    {
        public VertexToArcEditor(RegionDocumentItem region, DrawingPolySegment previousSegment, DrawingPolySegment vertexSegment, 
            DrawingPolySegment nextSegment, IPolygonRenderingService polygonRenderingService) 
            : base(region, previousSegment, vertexSegment, nextSegment, polygonRenderingService)
        {
        }

        /// <summary>
        /// MakeArc comes first so the wrapper has arc figures built from the vertex segment. The
        /// arc then runs from the trim point on the previous edge, through the original corner as
        /// its tangent corner, to the trim point on the next edge, and is written back to the
        /// segment.
        /// </summary>
        protected override void EditEdge(Point vertexPoint, Vector toPreviousSegment, Vector toNextSegment)
        {
            VertexSegmentWrapper.MakeArc();
            VertexSegmentWrapper.EditAsCornerArc(vertexPoint + toPreviousSegment, vertexPoint, vertexPoint + toNextSegment);
            VertexSegmentWrapper.UpdateTargetArc();
        }
    }
}
