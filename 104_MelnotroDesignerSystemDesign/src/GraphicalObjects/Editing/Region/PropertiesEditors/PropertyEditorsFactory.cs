/*
 * Creates an ArcAngleEditor for a target segment and its second segment, passing in the rendering
 * service the caller supplies. It keeps no state and, unlike the other factories here, carries no
 * Export attribute.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.PropertiesEditors
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.Services.PolygonRendering;

    public class PropertyEditorsFactory : IPropertyEditorsFactory
    {
        public IArcAngleEditor NewArcAngleEditor(
            DrawingPolySegment targetSegment,
            DrawingPolySegment secondSegment,
            IPolygonRenderingService polygonRenderingService)
        {
            return new ArcAngleEditor(targetSegment, secondSegment, polygonRenderingService);
        }
    }
}
