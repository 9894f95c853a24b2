/*
 * Shows the entries of an MruList directly inside an existing drop-down menu instead of a submenu,
 * as a run of items that begins where firstMenuItem sits. On each list change the handler moves to
 * the UI thread, deletes the old run, inserts new MruMenuItem entries at the same position, and
 * then either restores the recentFileMenuItem placeholder or drops it. StartIndex is looked up
 * from firstMenuItem on every read, so the run follows items inserted above it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    public class MruStripMenuInline : MruStripMenu
    {
        protected ToolStripMenuItem owningMenu;
        protected ToolStripMenuItem firstMenuItem;

        /// <summary>
        /// Defaults to at most four entries.
        /// </summary>
        public MruStripMenuInline(MruList list, ToolStripMenuItem owningMenu, ToolStripMenuItem recentFileMenuItem)
            : this(list, owningMenu, recentFileMenuItem, 4)
        {
        }

        public MruStripMenuInline(MruList list, ToolStripMenuItem owningMenu, ToolStripMenuItem recentFileMenuItem, int maxEntries)
        {
            maxShortenPathLength = 48; // Make menu width smaller,
            // These fields back MenuItems and StartIndex, so they are set before Init is called.
            this.owningMenu = owningMenu;
            this.firstMenuItem = recentFileMenuItem;
            Init(list, recentFileMenuItem, maxEntries);
        }

        protected override ToolStripItemCollection MenuItems
        {
            get { return owningMenu.DropDownItems; }
        }

        protected override int StartIndex
        {
            get { return MenuItems.IndexOf(firstMenuItem); }
        }

        protected override int EndIndex
        {
            get { return StartIndex + NumEntries; }
        }

        public override bool IsInline
        {
            get { return true; }
        }

        protected override void MruList_Changed(Object sender, EventArgs e)
        {
            // A change raised off the UI thread is re-posted to the thread owning the menu's
            // strip, and this call returns.
            if (owningMenu.Owner.InvokeRequired)
            {
                owningMenu.Owner.BeginInvoke(new Action(() => { MruList_Changed(sender, e); }));
                return;
            }
            MruList list = (MruList)sender;
            ToolStripItemCollection items = MenuItems;
            int start = StartIndex;
            // Removes from the end backwards so lower indices stay valid; with start 3 and two
            // entries, index 4 goes first, then 3.
            for (int i = EndIndex - 1; i >= start; --i)
            {
                items.RemoveAt(i);
            }
            numEntries = 0;
            // With maxEntries 4 and six list entries, items land at start through start+3.
            while (numEntries < Math.Min(maxEntries, list.NumEntries))
            {
                string filename = list[numEntries];
                string shortcutHint = list.ShortenEntryName(filename, MaxShortenPathLength);
                var item = new MruMenuItem(filename, 
                                           FixupEntryname(numEntries, shortcutHint), 
                                           OnClick);
                items.Insert(start + numEntries, item);
                ++numEntries;
            }
            // An empty list puts the placeholder back in the run's slot as the anchor; otherwise
            // the first new entry becomes the anchor, so StartIndex still finds the run.
            if (numEntries == 0)
            {
                items.Insert(start, recentFileMenuItem);
                firstMenuItem = recentFileMenuItem;
            }
            else
            {
                firstMenuItem = (MruMenuItem)items[start];
                items.Remove(recentFileMenuItem);
            }
        }

        public override void EnableMenuItems(bool enable)
        {
            for (var item = StartIndex; item < EndIndex; ++item)
            {
                owningMenu.DropDownItems[item].Enabled = enable;
            }
        }

        protected override void Enable()
        {
            MenuItems.Remove(recentFileMenuItem);
        }

        /// <summary>
        /// Removes only the item that firstMenuItem currently references.
        /// </summary>
        protected override void Disable()
        {
            int index = MenuItems.IndexOf(firstMenuItem);
            MenuItems.RemoveAt(index);
        }
    }
}
