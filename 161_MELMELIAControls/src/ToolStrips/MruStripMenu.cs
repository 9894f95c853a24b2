using System;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>
    /// Shows the entries of a recent-files list as menu items, where a derived menu places them.
    /// Clicking an entry raises FileClicked with its file name.
    /// </summary>
    public abstract class MruStripMenu
    {
        protected ToolStripMenuItem recentFileMenuItem;
        protected int numEntries;
        protected int maxEntries;
        protected int maxShortenPathLength = 96;

        public event EventHandler<string> FileClicked;

        public int NumEntries => numEntries;

        public int MaxShortenPathLength => maxShortenPathLength;

        public abstract bool IsInline { get; }

        protected abstract ToolStripItemCollection MenuItems { get; }

        protected abstract int StartIndex { get; }

        protected abstract int EndIndex { get; }

        /// <summary>
        /// Shows the list's entries now and again whenever the list changes.
        /// </summary>
        protected void Init(MruList list, ToolStripMenuItem recentFileMenuItem, int maxEntries)
        {
            this.recentFileMenuItem = recentFileMenuItem;
            this.maxEntries = maxEntries;
            list.Changed += MruList_Changed;
            MruList_Changed(list, EventArgs.Empty);
        }

        protected abstract void MruList_Changed(object sender, EventArgs e);

        public abstract void EnableMenuItems(bool enable);

        protected abstract void Enable();

        protected abstract void Disable();

        /// <summary>
        /// The first nine entries get their number as access key, e.g. "&amp;1 C:\Boards\a.xjd".
        /// </summary>
        protected string FixupEntryname(int number, string entryname)
        {
            return number < 9 ? "&" + (number + 1) + " " + entryname : entryname;
        }

        protected void OnClick(object sender, EventArgs e)
        {
            FileClicked?.Invoke(this, ((MruMenuItem)sender).Filename);
        }

        /// <summary>
        /// A menu item of one recent file.
        /// </summary>
        public class MruMenuItem : ToolStripMenuItem
        {
            public MruMenuItem(string filename, string entryname, EventHandler eventHandler)
                : base(entryname, null, eventHandler)
            {
                Filename = filename;
                ToolTipText = filename;
            }

            public string Filename { get; }
        }
    }
}
