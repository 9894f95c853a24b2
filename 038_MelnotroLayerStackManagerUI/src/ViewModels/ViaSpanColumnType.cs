/*
 * Via span column kinds, in order: left padding, conductive layer number, via span, right padding.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public enum ViaSpanColumnType
    {
        PaddingLeft,
        ConductiveLayerNumber,
        ViaSpan,
        PaddingRight,
    }
}
