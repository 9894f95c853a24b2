/*
 * An MEF-exported factory that builds the edge editors for a region's segments and hands each one
 * the imported polygon rendering service. The two move editors are also passed through the
 * composition service's SatisfyImportsOnce before being returned. The line-to-vertex and
 * line-to-arc editors skip that step. Both imported fields are filled by composition, so the
 * factory has to come from the container rather than from new.
 */
using System.ComponentModel.Composition;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
    [Export(typeof(IEdgeEditorsFactory))]
    public class EdgeEditorsFactory : IEdgeEditorsFactory
    {
        [Import]
        private IComponentCompositionService componentCompositionService;

        [Import]
        private IPolygonRenderingService polygonRenderingService;

        public IEdgeEditor NewLineMoveEditor(
            DrawingPolySegment previousSegment, 
            DrawingPolySegment targetSegment,
            DrawingPolySegment nextSegment,
            DrawingPolySegment secondSegment)
        {
            var result = new MoveLineEditor(previousSegment, targetSegment, nextSegment, secondSegment, polygonRenderingService);
            // These editors are created with new rather than by the container, so any imports they
            // declare would stay unset without this call.
            componentCompositionService.SatisfyImportsOnce(result);
            return result;
        }

        public IEdgeEditor NewArcMoveEditor(
            DrawingPolySegment previousSegment,
            DrawingPolySegment targetSegment,
            DrawingPolySegment nextSegment, 
            DrawingPolySegment secondSegment)
        {
            var result = new MoveArcEditor(previousSegment, targetSegment, nextSegment, secondSegment, polygonRenderingService);
            componentCompositionService.SatisfyImportsOnce(result);
            return result;
        }

        public IEdgeEditor NewLineToVertexEdgeEditor(
            RegionDocumentItem region,
            DrawingPolySegment targetSegment)
        {
            return new LineToVertexEdgeEditor(region,targetSegment, polygonRenderingService);
        }

        public IEdgeEditor NewLineToArcEdgeEditor(
            DrawingPolySegment targetSegment,
            DrawingPolySegment secondSegment)
        {
            return new LineToArcEdgeEditor(targetSegment,secondSegment,polygonRenderingService);
        }
    }
}
