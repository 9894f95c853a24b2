/*
 * Enumerations for a layer's place in the board stack and its kind.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public enum BoardLayerPosition
    {
        Top,
        Internal,
        Bottom
    };
    public enum BoardLayerType
    {
        Dielectric,
        Signal,
        InternalPlane
    };
}
