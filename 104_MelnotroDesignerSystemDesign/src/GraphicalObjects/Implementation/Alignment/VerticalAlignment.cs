/*
 * Vertical alignment options: top, center or bottom.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
