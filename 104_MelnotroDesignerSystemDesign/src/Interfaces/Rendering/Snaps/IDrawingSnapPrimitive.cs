/*
 * Holds two snapping enums: one for what a snap designates on an item, and one for the kind of
 * snap geometry.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps
{
    public enum DrawingSnapDesignation
    {
        None,
        ComponentBounds,
        LineCenter,
        CircleCenter,
        Endpoint,
        Vertex,
        VerticeObject,
    }

    public enum DrawingSnapType
    {
        Point,
        Rectangle,
        Line,
        Arc,
        Vertex,
        Centers,
        Finite,
        PointBased,
        PointObject,
        TwoD
    }
}
