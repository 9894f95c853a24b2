/*
 * Horizontal alignment options: left, center or right.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
