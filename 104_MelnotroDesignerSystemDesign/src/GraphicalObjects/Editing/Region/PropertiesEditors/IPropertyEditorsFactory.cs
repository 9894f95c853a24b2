/*
 * Factory that creates arc angle editors from a target segment, a second segment, and the polygon
 * rendering service passed to the editor.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.PropertiesEditors
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.Services.PolygonRendering;

    public interface IPropertyEditorsFactory
    {
        IArcAngleEditor NewArcAngleEditor(DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, IPolygonRenderingService polygonRenderingService);
    }
}
