/*
 * Names the four sides at which a control can be placed.
 */
namespace Melnotro.Edp.Search.Common.View.Controls
{
    public enum ControlPosition
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
