/*
 * Factory that creates IEdgeEditor instances for region segments. It can make editors that move a
 * line edge or an arc edge using the previous, next and second segments around the target. It can
 * also make editors that turn a line into a vertex within a region, or a line into an arc.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    public interface IEdgeEditorsFactory
    {
        IEdgeEditor NewLineMoveEditor(
            DrawingPolySegment previousSegment,
            DrawingPolySegment targetSegment,
            DrawingPolySegment nextSegment,
            DrawingPolySegment secondSegment);

        IEdgeEditor NewArcMoveEditor(
            DrawingPolySegment previousSegment,
            DrawingPolySegment targetSegment,
            DrawingPolySegment nextSegment,
            DrawingPolySegment secondSegment);

        /// <summary>
        /// This is the only factory method that takes the region itself rather than neighbouring
        /// segments.
        /// </summary>
        IEdgeEditor NewLineToVertexEdgeEditor(
            RegionDocumentItem region,
            DrawingPolySegment targetSegment);

        IEdgeEditor NewLineToArcEdgeEditor(
            DrawingPolySegment targetSegment,
            DrawingPolySegment secondSegment);
    }
}
