/*
 * Provides the menu strip and tool strip to merge.
 */
namespace MELMELIA.AppsCommon
{
    public interface IMenuMerge
    {
        System.Windows.Forms.MenuStrip MenuToMerge { get; }
        System.Windows.Forms.ToolStrip ToolStripToMerge { get; }
    }
}
