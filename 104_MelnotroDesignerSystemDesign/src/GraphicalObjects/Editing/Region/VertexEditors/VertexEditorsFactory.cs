/*
 * Vertex-editor factory exported through MEF. It builds a simple, a vertex-to-line or a
 * vertex-to-arc editor and hands each one its imported polygon rendering service.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry.Comparer;
using Melnotro.Designer.SystemDesign.Infrastructure.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    [Export(typeof(IVertexEditorsFactory))]
    public class VertexEditorsFactory : IVertexEditorsFactory
    {
        /// <summary>
        /// Filled in by MEF composition, so the factory has to come from the container for editors
        /// to get a rendering service.
        /// </summary>
        [Import]
        private IPolygonRenderingService polygonRenderingHelper;

        /// <summary>
        /// The simple editor needs only the previous segment and the vertex segment, so region and
        /// nextSegment are not used.
        /// </summary>
        public IVertexEditor NewSimpleVertexEditor(RegionDocumentItem region, DrawingPolySegment previousSegment, DrawingPolySegment vertexSegment, DrawingPolySegment nextSegment)
        {
           return new SimpleVertexEditor(previousSegment, vertexSegment, polygonRenderingHelper);
        }

        /// <summary>
        /// The edge editors get all three segments and the region, because they insert an extra
        /// segment into it.
        /// </summary>
        public IVertexEditor NewVertexToLineEditor(RegionDocumentItem region, DrawingPolySegment previousSegment, DrawingPolySegment vertexSegment, DrawingPolySegment nextSegment)
        {
            return new VertexToLineEditor(region, previousSegment, vertexSegment, nextSegment, polygonRenderingHelper);
        }

        public IVertexEditor NewVertexToArcEditor(RegionDocumentItem region, DrawingPolySegment previousSegment, DrawingPolySegment vertexSegment, DrawingPolySegment nextSegment)
        {
            return new VertexToArcEditor(region, previousSegment, vertexSegment, nextSegment, polygonRenderingHelper);
        }
    }
}
