/*
 * Two insert positions for a layer: Above and Below.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels.Stackup
{
    public enum InsertLayerPosition
    {
        Above,
        Below,
    }
}
