/*
 * Shapes a board hole can take: circular, rectangular or slot.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public enum HoleType
    {
        Circular,
        Rectangular,
        Slot
    };
}
