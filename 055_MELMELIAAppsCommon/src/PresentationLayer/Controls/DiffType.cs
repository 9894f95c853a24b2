/*
 * Layout choices for a diff view: side by side, or stacked over-under.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    public enum DiffType
    {
        SideBySide,
        OverUnder
    }
}
