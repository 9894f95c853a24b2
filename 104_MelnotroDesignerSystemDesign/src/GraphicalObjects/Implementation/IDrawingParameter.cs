/*
 * A read-only pairing of a name with its string value.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public interface IDrawingParameter
    {
        string Name { get; }

        string Value { get; }
    }
}
