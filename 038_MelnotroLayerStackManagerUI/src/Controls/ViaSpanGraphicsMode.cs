/*
 * Two via span graphics modes: ViaSpan and BackDrill.
 */
namespace Melnotro.LayerStackManager.UI.Controls
{
    public enum ViaSpanGraphicsMode
    {
        ViaSpan,
        BackDrill,
    }
}
