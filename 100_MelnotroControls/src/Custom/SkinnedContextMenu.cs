/*
 * Context menu drawn by MenuRenderer with Style's default text color.
 */
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
    public class SkinnedContextMenu : ContextMenuStrip
    {
        public SkinnedContextMenu()
        {
            ForeColor = Style.DefaultTextColor;
            Renderer = new MenuRenderer();
        }
    }
}
