/*
 * One tree-list control in a group of lists that share a single selection. Each
 * TreeListComboGroupMember reads the group's CurrentSelectedItems when drawing, rather than
 * relying on its own selection. It swaps item colours for highlighting and keeps the original
 * colours in two dictionaries so they can be put back. It reports focus changes to the group and
 * hands window messages and key presses to the group first. Around a left click it switches the
 * group's AllowExternalSelection and DisableFocusChange. It sizes itself to its contents.
 * TreeListComboGroupUpdater wraps a batch of changes: the constructor calls BeginUpdate and
 * detaches sorters, and Dispose restores the sorters and calls EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.Controls.TreeList;
using MELMELIA.Win32;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    public class TreeListComboGroupMember : TreeListComboSortable, ITreeListComboControl
    {
        /// <summary>
        /// The group this list belongs to. The drawing handler reads it without a null check, so it
        /// has to be set before items are drawn.
        /// </summary>
        private TreeListComboGroup m_treeListComboGroup;
        public TreeListComboGroup TreeListComboGroup
        {
            get { return m_treeListComboGroup; }
            set { m_treeListComboGroup = value; }
        }

        private Color m_highlightBackColor = SystemColors.Highlight;

        private Color m_highlightForeColor = SystemColors.HighlightText;

        private Color m_inactiveHighlightBackColor = SystemColors.Control;

        private Color m_inactiveHighlightForeColor = SystemColors.ControlText;

        /// <summary>
        /// Cleared while a node expands or collapses, so the row adds and removes involved do not
        /// each resize the control.
        /// </summary>
        private Boolean m_changeHeightOnRowAddedRemoved = true;

        /// <summary>
        /// Keyed by item, these hold the colours an item had before highlighting, so
        /// RestoreItemStyle can put them back.
        /// </summary>
        private Dictionary<TreeListItem, Color> m_originalBackColors = new Dictionary<TreeListItem, Color>();
        private Dictionary<TreeListItem, Color> m_originalForeColors = new Dictionary<TreeListItem, Color>();

        /// <summary>
        /// The header and sub-item handlers only request default drawing. The item handler chooses
        /// colours first. The expand handlers bracket height recalculation.
        /// </summary>
        public TreeListComboGroupMember()
        {
            DrawSubItem += TreeList_DrawSubItem;
            DrawItem += TreeList_DrawItem;
            DrawColumnHeader += TreeList_DrawColumnHeader;
            ExpandedStateChanging += OnExpandedStateChanging;
            ExpandedStateChanged += OnExpandedStateChanged;
        }

        /// <summary>
        /// These internal wrappers expose the protected base hit tests to code outside the class
        /// hierarchy, such as the group.
        /// </summary>
        internal bool IsSortable(ListViewHitTestInfo hitInfo, out int columnIndex)
        {
            return base.IsSortable(hitInfo, out columnIndex);
        }

        internal bool PlusMinusSignWasClicked(ListViewHitTestInfo hitInfo)
        {
            return base.PlusMinusSignWasClicked(hitInfo);
        }

        private void TreeList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void TreeList_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Highlighting follows the group's selection, not the ListView's. For a selected item
        /// already in highlight colours, losing group focus restores the originals when
        /// HideSelection is set, or switches to the inactive colours otherwise. For a selected item
        /// not in highlight colours, highlight is applied only while some list in the group has
        /// focus. An unselected item is deselected and its stored colours restored.
        /// </summary>
        private void TreeList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (TreeListComboGroup.CurrentSelectedItems.Contains(e.Item))
            {
                e.Item.Selected = true;
                if (e.Item.BackColor != m_highlightBackColor)
                {
                    if (TreeListComboGroup.FocusedTreeList != null)
                    {
                        ApplyHighlightColors(e.Item as TreeListItem);
                    }
                }
                else
                {
                    if (TreeListComboGroup.FocusedTreeList == null)
                    {
                        if (TreeListComboGroup.HideSelection)
                        {
                            RestoreItemStyle(e.Item as TreeListItem);
                        }
                        else
                        {
                            // The check avoids reassigning the inactive colours on every redraw.
                            if (e.Item.BackColor != m_inactiveHighlightBackColor)
                            {
                                e.Item.BackColor = m_inactiveHighlightBackColor;
                                e.Item.ForeColor = m_inactiveHighlightForeColor;
                            }
                        }
                    }
                }
            }
            else
            {
                if (e.Item.Selected)
                {
                    e.Item.Selected = false;
                }
                RestoreItemStyle(e.Item as TreeListItem);
            }

            // After the colours are set, the ListView paints the item itself.
            e.DrawDefault = true;
        }

        private void ApplyHighlightColors(TreeListItem item)
        {
            // An item in inactive colours was highlighted earlier, so its stored originals are
            // kept rather than overwritten with the inactive colours.
            if (item.BackColor != m_inactiveHighlightBackColor)
            {
                StoreCurrentStyle(item);
            }

            item.BackColor = m_highlightBackColor;
            item.ForeColor = m_highlightForeColor;
        }

        /// <summary>
        /// An existing entry for the item is overwritten rather than added twice.
        /// </summary>
        private void StoreCurrentStyle(TreeListItem item)
        {
            if (m_originalBackColors.ContainsKey(item))
            {
                m_originalBackColors[item] = item.BackColor;
            }
            else
            {
                m_originalBackColors.Add(item, item.BackColor);
            }

            if (m_originalForeColors.ContainsKey(item))
            {
                m_originalForeColors[item] = item.ForeColor;
            }
            else
            {
                m_originalForeColors.Add(item, item.ForeColor);
            }
        }

        /// <summary>
        /// Entries are removed after use, so a second restore, or a restore of an item never
        /// highlighted, leaves its colours unchanged.
        /// </summary>
        private void RestoreItemStyle(TreeListItem item)
        {
            if (m_originalBackColors.ContainsKey(item))
            {
                item.BackColor = m_originalBackColors[item];
                m_originalBackColors.Remove(item);
            }

            if (m_originalForeColors.ContainsKey(item))
            {
                item.ForeColor = m_originalForeColors[item];
                m_originalForeColors.Remove(item);
            }
        }

        /// <summary>
        /// The previously focused list loses its focused item. This list becomes the group's
        /// focused list. Every list is redrawn so DrawItem re-evaluates active versus inactive
        /// highlighting.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (TreeListComboGroup != null)
            {
                if (TreeListComboGroup.FocusedTreeList != null)
                {
                    TreeListComboGroup.FocusedTreeList.FocusedItem = null;
                }

                TreeListComboGroup.FocusedTreeList = this;
                TreeListComboGroup.TreeLists.ForEach(t =>
                {
                    // Invalidate and re-draw the item(s) to show the correct highlighting.
                    t.Invalidate();
                });
            }
        }

        /// <summary>
        /// With no focused list, the redraw shows selected items either in inactive colours or in
        /// their original colours, depending on HideSelection.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (TreeListComboGroup != null)
            {
                TreeListComboGroup.FocusedTreeList = null;
                TreeListComboGroup.TreeLists.ForEach(t =>
                {
                    // Invalidate and re-draw the item(s) to show the correct highlighting.
                    t.Invalidate();
                });
            }
        }

        /// <summary>
        /// Every message goes to the group's WndProc first, with this list passed as the source.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            if (m_treeListComboGroup != null)
            {
                m_treeListComboGroup.WndProc(ref message, this);
                switch ((WindowsMessage)message.Msg)
                {
                    case WindowsMessage.WM_TIMER:
                        // For the timer with this id, the base handles the message with
                        // AllowExternalSelection off, and the saved value is restored afterwards.
                        // Returning here stops the message from reaching base.WndProc a second
                        // time.
                        if ((int)(long)message.WParam == 42)
                        {
                            bool allowExternalSelection = m_treeListComboGroup.AllowExternalSelection;
                            m_treeListComboGroup.AllowExternalSelection = false;
                            base.WndProc(ref message);
                            m_treeListComboGroup.AllowExternalSelection = allowExternalSelection;
                            return;
                        }
                        break;
                    case WindowsMessage.WM_LBUTTONDOWN:
                        // During a click, selection changes raised by the base are not copied into
                        // the group's selection. OnMouseUp switches copying back on.
                        m_treeListComboGroup.AllowExternalSelection = false;
                        break;
                }
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// While AllowExternalSelection is on, each selection change is mirrored into the group's
        /// CurrentSelectedItems, without duplicates. Selecting an item also focuses that item's
        /// list.
        /// </summary>
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);

            TreeListItem treeListItem = e.Item as TreeListItem;
            TreeListComboGroup group = m_treeListComboGroup;
            if (group != null && treeListItem != null)
            {
                if (group.AllowExternalSelection)
                {
                    if (e.IsSelected)
                    {
                        if (!group.CurrentSelectedItems.Contains(e.Item))
                        {
                            group.CurrentSelectedItems.Add(treeListItem);
                        }

                        treeListItem.TreeList.Focus();
                    }
                    else
                    {
                        if (group.CurrentSelectedItems.Contains(e.Item))
                        {
                            group.CurrentSelectedItems.Remove(treeListItem);
                        }
                    }
                }

                // While DisableFocusChange is on, focus is taken off this list's item and returned
                // to the group's last focused item and its list.
                if (group.DisableFocusChange)
                {
                    if (FocusedItem != null)
                    {
                        FocusedItem.Focused = false;
                    }

                    TreeListItem lastFocusedItem = group.LastFocusedItem;
                    if (lastFocusedItem != null && lastFocusedItem.TreeList != null)
                    {
                        lastFocusedItem.Focused = true;
                        lastFocusedItem.TreeList.Focus();
                    }
                }

                // Only an item that ends up focused is recorded as the group's last focused item.
                if (treeListItem.Focused)
                {
                    group.LastFocusedItem = treeListItem;
                }
            }
        }

        /// <summary>
        /// At the end of a left click, the ListView selection is made to match the group's
        /// selection. Then external selection is re-enabled and focus changes are allowed again.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left && m_treeListComboGroup != null)
            {
                // Deselect leftover rows
                foreach (TreeListItem item in m_treeListComboGroup.SelectedItems)
                {
                    if (!m_treeListComboGroup.CurrentSelectedItems.Contains(item))
                    {
                        item.Selected = false;
                    }
                }

                // Make sure the current selection get highlighted.
                foreach (TreeListItem item in m_treeListComboGroup.CurrentSelectedItems)
                {
                    item.Selected = true;
                }

                m_treeListComboGroup.AllowExternalSelection = true;
                m_treeListComboGroup.DisableFocusChange = false;
            }
        }

        /// <summary>
        /// The group sees the key first. The base only handles keys the group leaves unhandled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (TreeListComboGroup != null)
            {
                TreeListComboGroup.HandleKeyDown(ref e);
            }

            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// The last item in the group's selection decides the left/right action. Nothing happens
        /// when that selection is empty or the item has no sub nodes.
        /// </summary>
        protected override void HandleLeftRightKeyDown(ref KeyEventArgs e)
        {
            if (m_treeListComboGroup != null && m_treeListComboGroup.SelectedItems.Count > 0)
            {
                TreeListItem selectedItem = m_treeListComboGroup.SelectedItems[m_treeListComboGroup.SelectedItems.Count - 1];
                if (selectedItem != null && selectedItem.GotSubNodes)
                {
                    PerformKeyPressExpandCollapse(ref e, selectedItem);
                }
            }
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);

            ReCalculateWidth();
        }

        /// <summary>
        /// Height is recomputed on each add or remove unless an expand or collapse is in progress.
        /// </summary>
        protected override void ItemAdded(ListViewItem item)
        {
            base.ItemAdded(item);
            if (m_changeHeightOnRowAddedRemoved)
            {
                ReCalculateHeight();
            }
        }

        protected override void ItemRemoved(ListViewItem item)
        {
            base.ItemRemoved(item);
            if (m_changeHeightOnRowAddedRemoved)
            {
                ReCalculateHeight();
            }
        }

        /// <summary>
        /// Expanding a node with 10 children adds 10 rows. With the flag cleared here,
        /// OnExpandedStateChanged resizes once instead of 10 times.
        /// </summary>
        private void OnExpandedStateChanging(object sender, EventArgs e)
        {
            m_changeHeightOnRowAddedRemoved = false;
        }

        private void OnExpandedStateChanged(object sender, EventArgs e)
        {
            ReCalculateHeight();
            m_changeHeightOnRowAddedRemoved = true;
        }

        private void ResizeTreeListToContents()
        {
            ReCalculateWidth();
            ReCalculateHeight();
        }

        /// <summary>
        /// Width is the sum of the column widths. For example, columns of 120 and 80 give a width
        /// of 200.
        /// </summary>
        private void ReCalculateWidth()
        {
            int width = 0;
            foreach (ColumnHeader column in Columns)
            {
                width += column.Width;
            }

            Width = width;
        }

        private void ReCalculateHeight()
        {
            // The height assumes every row is as tall as the first; an empty list has a height of
            // 0. For example, 5 rows of 18 px give a height of 90.
            int height = Items.Count == 0 ? 0 : Items[0].Bounds.Height * Items.Count;
            Height = height;
        }

        #region ITreeListComboControl Implementation

        /// <summary>
        /// These explicit interface members forward to the inherited members of the same names, so
        /// the group can drive each list through ITreeListComboControl.
        /// </summary>
        void ITreeListComboControl.AddNode(TreeListItem node)
        {
            AddNode(node);
        }

        TreeListItem ITreeListComboControl.GetItemAt(int x, int y)
        {
            return GetItemAt(x, y);
        }

        void ITreeListComboControl.BeginUpdate()
        {
            BeginUpdate();
        }

        void ITreeListComboControl.EndUpdate()
        {
            EndUpdate();
        }

        void ITreeListComboControl.ResizeColumns()
        {
            ResizeColumns();
        }

        /// <summary>
        /// The returned object is meant to be disposed to end the update.
        /// </summary>
        IDisposable ITreeListComboControl.GetUpdater(bool disableReselect)
        {
            return GetUpdater(disableReselect);
        }

        bool ITreeListComboControl.HideSelection
        {
            get { return HideSelection; }
            set { HideSelection = value; }
        }

        bool ITreeListComboControl.ReSelectOnAddRemove
        {
            get { return ReSelectOnAddRemove; }
            set { ReSelectOnAddRemove = value; }
        }

        bool ITreeListComboControl.ShowItemToolTips
        {
            get { return ShowItemToolTips; }
            set { ShowItemToolTips = value; }
        }

        bool ITreeListComboControl.UseCompatibleStateImageBehavior
        {
            get { return UseCompatibleStateImageBehavior; }
            set { UseCompatibleStateImageBehavior = value; }
        }

        View ITreeListComboControl.View
        {
            get { return View; }
            set { View = value; }
        }

        event EventHandler ITreeListComboControl.DeleteKeyPressed
        {
            add { DeleteKeyPressed += value; }
            remove { DeleteKeyPressed -= value; }
        }

        event Action ITreeListComboControl.SelectionChangeCompleted
        {
            add { SelectionChangeCompleted += value; }
            remove { SelectionChangeCompleted -= value; }
        }

        #endregion
    }

    /// <summary>
    /// Meant for a using block over a batch of changes to every list in the group. The constructor
    /// suspends updating and Dispose undoes each step.
    /// </summary>
    public sealed class TreeListComboGroupUpdater : IDisposable
    {
        private readonly TreeListComboGroup m_treeListComboGroup;
        private Boolean m_isDisposed;
        /// <summary>
        /// Null means reselection was never switched off, so Dispose leaves ReSelectOnAddRemove
        /// alone.
        /// </summary>
        private Boolean? m_reselectOnAddRemoveBackup;
        /// <summary>
        /// Holds each list's sorter from construction time, so Dispose can reattach it.
        /// </summary>
        private readonly Dictionary<TreeListCombo, System.Collections.IComparer> m_sorters = new Dictionary<TreeListCombo, System.Collections.IComparer>();

        public TreeListComboGroupUpdater(TreeListComboGroup TreeListComboGroup, Boolean disableReselect)
        {
            m_treeListComboGroup = TreeListComboGroup;
            // BeginUpdate is called before the sorters are detached. Dispose reverses the order
            // and calls EndUpdate last.
            m_treeListComboGroup.BeginUpdate();
            foreach (TreeListComboGroupMember tree in TreeListComboGroup.TreeLists)
            {
                m_sorters.Add(tree, tree.ListViewItemSorter);
                tree.ListViewItemSorter = null;
            }

            // The group's current ReSelectOnAddRemove is saved only when disableReselect is true,
            // so only then is it changed and later restored.
            if (disableReselect)
            {
                m_reselectOnAddRemoveBackup = TreeListComboGroup.ReSelectOnAddRemove;
                TreeListComboGroup.ReSelectOnAddRemove = false;
            }
        }

        public void Dispose()
        {
            // The flag makes a second Dispose do nothing.
            if (!m_isDisposed)
            {
                if (m_reselectOnAddRemoveBackup.HasValue)
                {
                    m_treeListComboGroup.ReSelectOnAddRemove = (bool)m_reselectOnAddRemoveBackup;
                }

                foreach (TreeListComboGroupMember tree in m_treeListComboGroup.TreeLists)
                {
                    System.Collections.IComparer sorter;
                    // A list that joined the group after construction has no entry, so TryGetValue
                    // leaves the sorter null and that list ends up unsorted.
                    m_sorters.TryGetValue(tree, out sorter);
                    tree.ListViewItemSorter = sorter;
                }

                m_treeListComboGroup.EndUpdate();
                m_isDisposed = true;
            }
        }
    }
}
