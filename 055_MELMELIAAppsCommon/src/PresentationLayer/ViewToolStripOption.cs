/*
 * Values are set explicitly, so each member keeps its number, 0 to 5, even if members are
 * reordered.
 */
namespace MELMELIA.AppsCommon.PresentationLayer
{
    public enum ViewToolStripOption
    {
        Explorer = 0,
        LayoutSelect = 1,
        LayoutAddToSelection = 2,
        LayoutRemoveFromSelection = 3,
        Schematic = 4,
        Analyser = 5,
    }
}
