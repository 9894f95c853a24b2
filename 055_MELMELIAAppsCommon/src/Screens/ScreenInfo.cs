using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Util;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// Runtime description of one screen, built from its type and ScreenIdAttribute, which the
    /// toolbar or launchpad uses to lay out buttons.
    /// </summary>
    public class ScreenInfo
    {
        /// <summary>
        /// Identifier of screen
        /// </summary>
        public ScreenId Id { get; private set; }

        /// <summary>
        /// Type of screen
        /// </summary>
        public System.Type Type { get; private set; }

        /// <summary>
        /// Toolbar button associated with this screen
        /// </summary>
        public ToolStripButton Button { get; set; }

        /// <summary>
        /// The category this screen belongs to.  This determines which taskbar/launchpad group we appear in.
        /// </summary>
        public ScreenCategory Category { get; private set; }

        /// <summary>
        /// Sort index within category
        /// </summary>
        public int SortIndex { get; private set; }

        /// <summary>
        /// Tool tip-text to show when hovering over button
        /// </summary>
        public string ToolTipText { get; private set; }

        /// <summary>
        /// Image for button. 
        /// </summary>
        public Bitmap Image { get; private set; }

        /// <summary>
        /// Only Button can change after construction; it is assigned once the toolbar button
        /// exists.
        /// </summary>
        public ScreenInfo(ScreenId id, ScreenCategory cat, System.Type type, int sortIndex, string toolTipText, Bitmap image)
        {
            Id = id;
            Type = type;
            Category = cat;
            SortIndex = sortIndex;
            ToolTipText = toolTipText;
            Image = image;
        }

        /// <summary>
        /// Shows the screen id name, so lists and debug views display the screen identifier.
        /// </summary>
        public override string ToString() => Id.ToString();
    }
}
