/*
 * Anchor kinds for a dimension: a point on the page or a snap.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Dimensions
{
    public enum DimensionAnchorType
    {
        PointOnPage,
        Snap
    }
}
