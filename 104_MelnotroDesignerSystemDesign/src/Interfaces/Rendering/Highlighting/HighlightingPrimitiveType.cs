/*
 * Lists the four shape kinds a highlighting primitive can take.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting
{
    public enum HighlightingPrimitiveType
    {
        Point,
        Line,
        Rectangle,
        Arc
    }
}
