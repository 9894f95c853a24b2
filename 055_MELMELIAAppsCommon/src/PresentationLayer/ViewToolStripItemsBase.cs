using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// The view menu items (explore, analyser, schematic, layout select / add / remove) put into a
    /// drop-down or a context menu. A derived class decides what the items do (<see cref="SetItems"/>)
    /// and brings their states up to date each time the menu opens (<see cref="DropDownOpened"/>).
    /// </summary>
    public abstract class ViewToolStripItemsBase : IDisposable
    {
        protected ToolStripMenuItem m_exploreToolstripItem;
        protected ToolStripMenuItem m_analyserToolstripItem;
        protected ToolStripMenuItem m_schematicToolstripItem;
        protected ToolStripMenuItem m_layoutSelectToolstripItem;
        protected ToolStripMenuItem m_layoutAddToSelectionToolstripItem;
        protected ToolStripMenuItem m_layoutRemoveFromSelectionToolstripItem;

        /// <summary>Whether the view items are shown; see <see cref="ShowViewMenuItems"/>.</summary>
        protected bool m_showItems = true;

        private readonly List<ToolStripItem> m_items = new List<ToolStripItem>();
        private ToolStripItem m_textItem;
        private ToolStripDropDown m_dropDown;

        /// <summary>The menu's items, into which the view items were installed; null before Install.</summary>
        protected ToolStripItemCollection ItemCollection { get; private set; }

        public bool ShouldBeDisplayed => m_items.Count != 0;

        public void Install(ToolStripDropDownItem parent, ViewItemsOptions options = ViewItemsOptions.All, int insertIndex = -1)
        {
            Install(parent.DropDownItems, parent.DropDown, options, insertIndex);
        }

        public void Install(ContextMenuStrip menu, ViewItemsOptions options = ViewItemsOptions.All, int insertIndex = -1)
        {
            Install(menu.Items, menu, options, insertIndex);
        }

        private void Install(ToolStripItemCollection collection, ToolStripDropDown dropDown, ViewItemsOptions options, int insertIndex)
        {
            Uninstall();

            m_exploreToolstripItem = Add(options, ViewItemsOptions.Explorer, "&Explore");
            m_analyserToolstripItem = Add(options, ViewItemsOptions.Analyser, "View in &Analyser");
            m_schematicToolstripItem = Add(options, ViewItemsOptions.SchematicViewer, "View in &Schematic");
            m_layoutSelectToolstripItem = Add(options, ViewItemsOptions.LayoutViewer, "Select in &Layout");
            m_layoutAddToSelectionToolstripItem = Add(options, ViewItemsOptions.LayoutViewer, "Add to Layout Selection");
            m_layoutRemoveFromSelectionToolstripItem = Add(options, ViewItemsOptions.LayoutViewer, "Remove from Layout Selection");

            // Items already in the menu are kept apart from the view items by a separator.
            int index = insertIndex < 0 || insertIndex > collection.Count ? collection.Count : insertIndex;
            if (m_items.Count != 0 && collection.Count != 0)
                m_items.Insert(index == 0 ? m_items.Count : 0, new ToolStripSeparator());
            foreach (ToolStripItem item in m_items)
                collection.Insert(index++, item);

            ItemCollection = collection;
            m_dropDown = dropDown;
            m_dropDown.Opening += DropDown_Opening;

            SetItems(m_exploreToolstripItem, m_analyserToolstripItem, m_schematicToolstripItem,
                m_layoutSelectToolstripItem, m_layoutAddToSelectionToolstripItem, m_layoutRemoveFromSelectionToolstripItem);
            ShowViewMenuItems(m_showItems);
        }

        private ToolStripMenuItem Add(ViewItemsOptions options, ViewItemsOptions option, string text)
        {
            if ((options & option) == 0)
                return null;
            var item = new ToolStripMenuItem(text);
            m_items.Add(item);
            return item;
        }

        /// <summary>Shows or hides the view items (not the rest of the menu).</summary>
        public void ShowViewMenuItems(bool show)
        {
            m_showItems = show;
            foreach (ToolStripItem item in m_items)
                item.Available = show;
            if (m_textItem != null)
                m_textItem.Available = show;
            ItemCollection?.NormaliseSeparators();
        }

        /// <summary>Puts a title (such as the name of the item the menu acts on) above the view items.</summary>
        public void InsertItemText(string str)
        {
            if (ItemCollection == null)
                return;
            if (m_textItem == null)
            {
                m_textItem = new ToolStripLabel { Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) };
                int first = m_items.Select(i => ItemCollection.IndexOf(i)).Where(i => i >= 0).DefaultIfEmpty(ItemCollection.Count).Min();
                ItemCollection.Insert(first, m_textItem);
            }
            m_textItem.Text = str;
            m_textItem.Available = m_showItems;
        }

        protected abstract void SetItems(ToolStripMenuItem explore,
                                         ToolStripMenuItem analyser,
                                         ToolStripMenuItem schematic,
                                         ToolStripMenuItem layoutSelect,
                                         ToolStripMenuItem layoutAddToSelection,
                                         ToolStripMenuItem layoutRemoveFromSelection);

        /// <summary>Called as the menu opens, so the items' states follow the current selection.</summary>
        protected virtual void DropDownOpened(object sender, EventArgs e)
        {
        }

        private void DropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_showItems)
                DropDownOpened(sender, e);
        }

        private void Uninstall()
        {
            if (m_dropDown != null)
                m_dropDown.Opening -= DropDown_Opening;
            foreach (ToolStripItem item in m_items.Concat(new[] { m_textItem }).Where(i => i != null))
            {
                ItemCollection?.Remove(item);
                item.Dispose();
            }
            m_items.Clear();
            m_textItem = null;
            m_dropDown = null;
            ItemCollection = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Uninstall();
        }
    }
}
