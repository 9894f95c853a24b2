using System;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>
    /// Shows the entries of a recent-files list as menu items, by default in the drop-down of the
    /// recent-files menu item; the item is disabled while the list is empty. Clicking an entry
    /// raises FileClicked with its file name.
    /// </summary>
    public class MruStripMenu
    {
        protected ToolStripMenuItem recentFileMenuItem;
        protected int numEntries;
        protected int maxEntries;
        protected int maxShortenPathLength = 96;

        public event EventHandler<string> FileClicked;

        public int NumEntries => numEntries;

        public int MaxShortenPathLength => maxShortenPathLength;

        public virtual bool IsInline => false;

        protected virtual ToolStripItemCollection MenuItems => recentFileMenuItem.DropDownItems;

        protected virtual int StartIndex => 0;

        protected virtual int EndIndex => numEntries;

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

        protected virtual void MruList_Changed(object sender, EventArgs e)
        {
            var list = (MruList)sender;
            MenuItems.Clear();
            numEntries = 0;
            while (numEntries < Math.Min(maxEntries, list.NumEntries))
            {
                string filename = list[numEntries];
                MenuItems.Add(new MruMenuItem(filename, FixupEntryname(numEntries, list.ShortenEntryName(filename, MaxShortenPathLength)), OnClick));
                ++numEntries;
            }
            if (numEntries == 0)
            {
                Disable();
            }
            else
            {
                Enable();
            }
        }

        public virtual void EnableMenuItems(bool enable)
        {
            recentFileMenuItem.Enabled = enable && numEntries > 0;
        }

        protected virtual void Enable()
        {
            recentFileMenuItem.Enabled = true;
        }

        protected virtual void Disable()
        {
            recentFileMenuItem.Enabled = false;
        }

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
