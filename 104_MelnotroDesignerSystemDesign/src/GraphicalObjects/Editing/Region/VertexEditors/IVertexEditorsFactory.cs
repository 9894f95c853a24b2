/*
 * Factory that creates vertex editors for a region from a vertex segment and its previous and next
 * segments. It offers a simple vertex editor, a vertex-to-line editor and a vertex-to-arc editor.
 * All three methods take the same four arguments and return IVertexEditor, so callers choose the
 * behaviour only by which method they call.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    public interface IVertexEditorsFactory
    {
        IVertexEditor NewSimpleVertexEditor(
            RegionDocumentItem region,
            DrawingPolySegment previousSegment,
            DrawingPolySegment vertexSegment,
            DrawingPolySegment nextSegment);

        IVertexEditor NewVertexToLineEditor(
            RegionDocumentItem region,
            DrawingPolySegment previousSegment,
            DrawingPolySegment vertexSegment,
            DrawingPolySegment nextSegment);

        IVertexEditor NewVertexToArcEditor(
            RegionDocumentItem region,
            DrawingPolySegment previousSegment,
            DrawingPolySegment vertexSegment,
            DrawingPolySegment nextSegment);
    }
}
