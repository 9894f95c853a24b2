/*
 * Lists the three shape kinds used for selection indicators.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection
{
    public enum SelectionIndicatorPrimitiveType
    {
        Polyline,
        Arc,
        Polygon
    }
}
