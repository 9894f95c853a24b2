/*
 * Kinds of poly segment: a straight line or an arc.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    public enum PolySegmentKind
    {
        Line,
        Arc
    }
}
