using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>The screen the user chose to go to.</summary>
    public class GoToScreenEventArgs : EventArgs
    {
        public ScreenId Screen { get; }

        public GoToScreenEventArgs(ScreenId screen)
        {
            Screen = screen;
        }
    }

    /// <summary>
    /// A "Go To Screen" item of a context menu, listing the screens of the item under the mouse; it is
    /// hidden when that item names no screen.
    /// </summary>
    public class GoToScreenMenuItem
    {
        private readonly ToolStripMenuItem m_item = new ToolStripMenuItem("Go To Screen") { Visible = false };

        public event EventHandler<GoToScreenEventArgs> GoToScreenClicked;

        public GoToScreenMenuItem(ContextMenuStrip menu)
        {
            menu.Items.Add(m_item);
        }

        public void SetScreens(IEnumerable<ScreenId> screens)
        {
            m_item.DropDownItems.Clear();
            foreach (ScreenId screen in screens.Distinct())
            {
                ScreenId target = screen;
                m_item.DropDownItems.Add(EnumStringAttribute.ToString(target), null,
                    (s, e) => GoToScreenClicked?.Invoke(this, new GoToScreenEventArgs(target)));
            }
            m_item.Visible = m_item.DropDownItems.Count != 0;
        }
    }
}
