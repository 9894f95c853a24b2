/*
 * Drill span column kinds, in order: left padding, conductive layer number, drill span, right
 * padding.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public enum DrillSpanColumnType
    {
        PaddingLeft,
        ConductiveLayerNumber,
        DrillSpan,
        PaddingRight,
    }
}
