/*
 * Two display modes for a panel: slim and full.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public enum PanelMode
    {
        Slim,
        Full
    }
}
