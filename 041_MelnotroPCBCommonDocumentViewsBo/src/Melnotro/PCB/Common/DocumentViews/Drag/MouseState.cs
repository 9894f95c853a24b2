/*
 * Three mouse states; Unknown comes first, so it is the default value.
 */
namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public enum MouseState
    {
        Unknown,
        Inside,
        Outside
    }
}
