/*
 * The two kinds of connection drawing item: branch and visual.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public enum ConnectionDrawingItemTypes
    {
        Branch,

        Visual
    }
}
