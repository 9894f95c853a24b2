using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// A few menus have been configured so that some separators are dependant on the visibility
    /// of the items around them.  This means that sometimes we can end up with duplicate separators
    /// next to each other.
    /// </summary>
    public static class ToolStripDropDownButtonExtensions
    {
        /// <summary>
        /// Updates the menu to ensure there is only ever one separator between two items,
        /// unless both separators are invisable in which case they are ignored
        /// </summary>
        public static void NormaliseSeparators(this ToolStripDropDownButton button)
        {
            // The rules live in ToolStripItemCollectionExtensions.NormaliseSeparators; this only
            // applies them to the button's drop-down items.
            button.DropDownItems.NormaliseSeparators();
        }
    }
}
