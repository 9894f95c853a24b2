/*
 * Presents several stacked TreeListComboGroupMember lists as one scrolling list with a single
 * shared selection. The lists sit one per row in a single-column TableLayoutPanel inside an
 * auto-scrolling panel. Lists are built from model rows, or one per added node, and each new list
 * gets the group's display settings and event relays. Items are addressed by a flat index that
 * runs through the lists in m_treeLists order; shift ranges, arrow-key movement and clipboard copy
 * are all built on that index. Mouse and key input for a member arrive through the internal
 * WndProc, HandleMouseLeftDown and HandleKeyDown. Each change ends in OnSelectionChangeCompleted,
 * which rebuilds the shared selection snapshot and raises SelectionChangeCompleted. Whole layouts
 * can be kept under string IDs and shown again later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.TreeList;
using MELMELIA.Win32;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    public class TreeListComboGroup : UserControl, ITreeListComboControl
    {
        // Private members

        private List<TreeListComboRow> m_model        = new List<TreeListComboRow>();
        /// <summary>
        /// Member lists in display order. This order defines the flat item index used by
        /// GetItemIndex and GetItemAtIndex, and it matches the table rows handed out through
        /// m_panelRowCount.
        /// </summary>
        private List<TreeListComboGroupMember> m_treeLists  = new List<TreeListComboGroupMember>();

        /// <summary>
        /// Snapshot of the selection. OnSelectionChangeCompleted rebuilds it, ClearSelection
        /// deselects every entry, and StoreState reads tags from it. Ctrl-clicks and shrinking
        /// shift-arrow moves take items back out of it.
        /// </summary>
        private List<TreeListItem> m_currentSelectedItems = new List<TreeListItem>();

        /// <summary>
        /// Set to false on every left button down. Apart from that, only the internal property
        /// writes it.
        /// </summary>
        private bool m_allowExternalSelection = true;
        /// <summary>
        /// Only stored and returned. AddTreeList always gives new members HideSelection = true,
        /// whatever this value is.
        /// </summary>
        private bool m_hideSelection          = true;
        /// <summary>
        /// The defaults in this group are copied onto each new member in AddTreeList, and the
        /// property setters push them to existing members.
        /// </summary>
        private bool m_reSelectOnAddRemove    = true;
        private bool m_showToolTips           = true;
        private bool m_useCompatibleStateImageBehavior = true;
        private bool m_userResizableCells     = false;

        private View m_view = View.Details;

        /// <summary>
        /// Table row that the next AddTreeList uses. Clear resets it to zero, and DisplayCache sets
        /// it to the number of restored members.
        /// </summary>
        private int m_panelRowCount;
        /// <summary>
        /// Set when a left button down lands while the member's cursor is in the VerticalSpace
        /// state. Other code reads it through the internal property.
        /// </summary>
        private bool m_disableFocusChange;
        /// <summary>
        /// Forwarded to existing members when set, and copied to new members only when it is
        /// non-null.
        /// </summary>
        private IDisplayDataCollection m_dataDisplayInformation;

        /// <summary>
        /// Saved layouts keyed by table ID. GetNewTablePanel does not dispose a table that an entry
        /// still holds, so DisplayCache can put it back on screen.
        /// </summary>
        private Dictionary<string, TableCache> m_cachedTables = new Dictionary<string, TableCache>();

        private IContainer components = null;
        private TableLayoutPanel m_tableLayoutPanel;
        /// <summary>
        /// Scroll host for the table. Its own class clears the selection on a plain left click on
        /// bare panel space.
        /// </summary>
        private TreeListComboGroupPanel m_panel;

        /// <summary>
        /// InitializeComponent has to run first, because the table and panel it creates are used by
        /// every list-building method.
        /// </summary>
        public TreeListComboGroup()
        {
            InitializeComponent();

            // Both collections keep only a reference to this group and rebuild their contents from
            // the members on each access.
            Items = new TreeListComboGroupItemsCollection(this);
            SelectedItems = new TreeListComboGroupSelectedItemsCollection(this);
        }

        /// <summary>
        /// Setting a non-null sequence builds new member lists after any that already exist; it
        /// does not clear them. Setting null only resets the stored rows, and the existing lists
        /// stay on screen.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEnumerable<TreeListComboRow> Model
        {
            get
            {
                return m_model;
            }
            set
            {
                if (value != null)
                {
                    m_model = value.ToList();
                    // Appends lists for the new rows. Existing members and table rows are left as
                    // they are.
                    CreateTreeListsFromModel();
                }
                else
                {
                    m_model = new List<TreeListComboRow>();
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        internal List<TreeListItem> CurrentSelectedItems
        {
            get { return m_currentSelectedItems; }
        }

        internal List<TreeListComboGroupMember> TreeLists
        {
            get { return m_treeLists; }
        }

        internal bool AllowExternalSelection
        {
            get { return m_allowExternalSelection; }
            set { m_allowExternalSelection = value; }
        }

        internal bool DisableFocusChange
        {
            get { return m_disableFocusChange; }
            set { m_disableFocusChange = value; }
        }

        /// <summary>
        /// Wraps the node in a new member list of its own, placed in the next table row.
        /// </summary>
        public void AddNode(TreeListItem tli)
        {
            AddTreeListFromNode(tli);
        }

        /// <summary>
        /// Anchor of a shift range. ClearSelection keeps it while Shift is held, so a shift-click
        /// can extend from it.
        /// </summary>
        public TreeListItem FirstClickedItem { get; set; }

        /// <summary>
        /// Moving end of the range. Arrow keys step from here.
        /// </summary>
        public TreeListItem LastClickedItem { get; set; }
        
        public TreeListItem LastFocusedItem { get; set; }

        /// <summary>
        /// Read by this class but never assigned in it; OnSelectionChangeCompleted and the arrow
        /// handlers take its focused item.
        /// </summary>
        public TreeListCombo FocusedTreeList { get; set; }

        /// <summary>
        /// The point is in this control's client coordinates. It is converted to screen
        /// coordinates, then to table coordinates to find the member under it, then to that
        /// member's own coordinates for the item hit test. The result is null when the point is
        /// over no TreeListCombo, for example below the last row.
        /// </summary>
        public TreeListItem GetItemAt(int x, int y)
        {
            TreeListItem hitTestInfo = null;

            Point clickPoint = new Point(x, y);
            Point screenPoint = PointToScreen(clickPoint);
            Point containerPoint = m_tableLayoutPanel.PointToClient(screenPoint);
            TreeListCombo hit = m_tableLayoutPanel.GetChildAtPoint(containerPoint) as TreeListCombo;
            if (hit != null)
            {
                Point listViewClickPoint = hit.PointToClient(screenPoint);
                hitTestInfo = hit.GetItemAt(listViewClickPoint.X, listViewClickPoint.Y);
            }

            return hitTestInfo;
        }

        /// <summary>
        /// Clear off all tree controls and remove any existing items from the 
        /// child controls. It also resets the scroll position of the parent panel.
        /// </summary>
        public void Clear()
        {
            // Members lose their back reference to the group before the list is emptied, so lists
            // held in a cache no longer report into this group until DisplayCache reattaches them.
            foreach (var treeListComboGroupMember in m_treeLists)
            {
                treeListComboGroupMember.TreeListComboGroup = null;
            }

            m_treeLists.Clear();
            m_model.Clear();
            m_panel.VerticalScroll.Value = 0;

            // Swaps in a fresh table, which takes every old member off screen. The old table is
            // disposed only when no cache entry holds it.
            GetNewTablePanel();
            m_panelRowCount = 0;
        }

        /// <summary>
        /// Only the first call for an ID stores anything; later calls with the same ID keep the
        /// earlier snapshot. The live table is stored by reference, while the model and member
        /// lists are copied into new lists, so the group's own lists can be cleared without
        /// emptying the cache.
        /// </summary>
        public void Cache(string tableID)
        {
            if (!m_cachedTables.ContainsKey(tableID))
            {
                var newModel = new List<TreeListComboRow>();
                newModel.AddRange(m_model);

                var newTreeLists = new List<TreeListComboGroupMember>();
                newTreeLists.AddRange(m_treeLists);

                m_cachedTables.Add(tableID, new TableCache(m_tableLayoutPanel, newModel, newTreeLists));
            }
        }

        public void ClearCache()
        {
            m_cachedTables.Clear();
        }

        /// <summary>
        /// Appends the cached rows and members to whatever the group holds now, and adds the cached
        /// table to the panel without removing controls already there. An unknown ID changes
        /// nothing and returns false.
        /// </summary>
        public bool DisplayCache(string tableID)
        {
            if (m_cachedTables.ContainsKey(tableID))
            {
                TableCache tableCache;
                m_cachedTables.TryGetValue(tableID, out tableCache);

                m_model.AddRange(tableCache.Model);
                m_treeLists.AddRange(tableCache.TreeLists);
                foreach (TreeListComboGroupMember treeListComboGroupMember in m_treeLists)
                {
                    // Restores the back reference that Clear removed, so input from these members
                    // reaches this group again.
                    treeListComboGroupMember.TreeListComboGroup = this;
                }
                // Makes the next AddTreeList use the row after the restored members.
                m_panelRowCount = m_treeLists.Count;

                m_tableLayoutPanel = tableCache.Table;
                m_panel.Controls.Add(m_tableLayoutPanel);

                return true;
            }

            return false;
        }

        public IEnumerable<string> CachedTableIDs
        {
            get { return m_cachedTables.Keys; }
        }

        public void BeginUpdate()
        {
            // Forwards to each current member. Members added before the matching EndUpdate do not
            // receive the BeginUpdate.
            m_treeLists.ForEach(t => t.BeginUpdate());
        }

        public void EndUpdate()
        {
            m_treeLists.ForEach(t => t.EndUpdate());
        }

        public void AutoResizeColumns(ColumnHeaderAutoResizeStyle style)
        {
            // Runs inside an updater created with disableReselect true.
            using (GetUpdater())
            {
                foreach (TreeListComboGroupMember treeListComboGroupMember in m_treeLists)
                {
                    treeListComboGroupMember.AutoResizeColumns(style);
                }
            }
        }

        public void ResizeColumns()
        {
            m_treeLists.ForEach(t => t.ResizeColumns());
        }

        public IDisposable GetUpdater()
        {
            return GetUpdater(true);
        }

        public IDisposable GetUpdater(bool disableReselect)
        {
            // Returns a new TreeListComboGroupUpdater for this group. Each using block in this
            // class disposes it when the block ends.
            return new TreeListComboGroupUpdater(this, disableReselect);
        }

        /// <summary>
        /// IsItemVisible returns a signed offset: positive when the item is below the view and
        /// negative when it is above. AutoScrollPosition reads back negative but is set with
        /// positive values, so both axes are negated before the offset is added. Example: with the
        /// view scrolled 100, a panel 300 high and an item bottom at 450, the offset is 450 - 300 -
        /// 100 = 50, and the new position is (x, 150).
        /// </summary>
        public void EnsureVisible(TreeListItem item)
        {
            int offset;
            if (!IsItemVisible(item, out offset))
            {
                int autoScollY;
                int autoScollX;

                Point autoScoll = m_panel.AutoScrollPosition;
                autoScollY = -autoScoll.Y;
                autoScollX = -m_panel.AutoScrollPosition.X;

                m_panel.AutoScrollPosition = new Point(autoScollX, autoScollY + offset);
            }
        }

        public readonly TreeListComboGroupItemsCollection Items;

        public readonly TreeListComboGroupSelectedItemsCollection SelectedItems;

        public void ClearSelection()
        {
            // Deselects every item in the snapshot, working from the end of the list toward the
            // start.
            for (int i = m_currentSelectedItems.Count - 1; i >= 0; i--)
            {
                m_currentSelectedItems[i].Selected = false;
            }
            m_currentSelectedItems.Clear();

            // Also clears each member's own selection, which covers items selected without going
            // through the snapshot.
            m_treeLists.ForEach(t => t.SelectedItems.Clear());
            // While Shift is held the anchors survive. SelectRange calls this method first and
            // then reads FirstClickedItem.
            if (ModifierKeys != Keys.Shift)
            {
                FirstClickedItem = LastClickedItem = null;
            }
        }

        public TreeListComboGroupState StoreState()
        {
            // Only items with a non-null Tag are recorded; expanded items are recorded by Name.
            var selectedTags = m_currentSelectedItems.Where(t => t.Tag != null).Select(t => t.Tag).ToList();
            var expanded = Items.Where(i => i.Expanded).Select(t => t.Name).ToList();

            return new TreeListComboGroupState(selectedTags, expanded);
        }

        public void RestoreState(TreeListComboGroupState state)
        {
            // Expansion runs first. Items is enumerated again for the selection pass, so that pass
            // also sees any rows the expansion added. Name and tag matches use default equality.
            // Nothing is collapsed or deselected.
            Items.Where(i => state.ExpandedItemNames.Contains(i.Name)).ForEach(i => i.ExpandNode());
            Items.Where(i => state.SelectedItemTags.Contains(i.Tag)).ForEach(i => i.Selected = true);
        }

        /// <summary>
        /// Holds the two lists by reference.
        /// </summary>
        public class TreeListComboGroupState
        {
            public readonly List<object> SelectedItemTags;
            public readonly List<string> ExpandedItemNames;

            public TreeListComboGroupState(List<object> selectedItemTags, List<string> expandedItemNames)
            {
                SelectedItemTags = selectedItemTags;
                ExpandedItemNames = expandedItemNames;
            }
        }

        /// <summary>
        /// All the items in the multiple tree list combos
        /// </summary>
        public class TreeListComboGroupItemsCollection : IEnumerable<TreeListItem>
        {
            private TreeListComboGroup m_owner;

            public TreeListComboGroupItemsCollection(TreeListComboGroup owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Rebuilds the full concatenated list on every call, so a loop over indices costs the
            /// total item count on each step. An index outside the list throws.
            /// </summary>
            public TreeListItem this[int index]
            {
                get
                {
                    var items = GetItems();
                    return items[index];
                }
            }

            /// <summary>
            /// Returns the first item in display order whose Name matches, ignoring case under the
            /// invariant culture, or null when none matches.
            /// </summary>
            public TreeListItem this[string key]
            {
                get
                {
                    var items = GetItems();
                    return items.FirstOrDefault(i => i.Name.Equals(key, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            public int Count
            {
                get
                {
                    return GetItems().Count;
                }
            }

            public void Clear()
            {
                // Clears the whole group, including the model, members and table, not only the
                // items.
                m_owner.Clear();
            }

            /// <summary>
            /// The index is the flat index across all members.
            /// </summary>
            public void RemoveAt(int index)
            {
                TreeListItem item = this[index];
                Remove(item);
            }

            /// <summary>
            /// Remove the specified item
            /// </summary>
            /// <param name="item">Item to remove</param>
            public void Remove(TreeListItem item)
            {
                // Ignores null, and ignores items in no member. The item is removed from its own
                // member; the member stays even when it becomes empty.
                var items = GetItems();
                if (item != null && items.Contains(item))
                {
                    item.TreeList.Items.Remove(item);
                }
            }

            /// <summary>
            /// Concatenates the members' items in m_treeLists order. This order is the flat index
            /// order.
            /// </summary>
            private List<TreeListItem> GetItems()
            {
                var items = new List<TreeListItem>();
                m_owner.TreeLists.ForEach(t => items.AddRange(t.Items.Cast<TreeListItem>()));
                return items;
            }

            public IEnumerator<TreeListItem> GetEnumerator()
            {
                // The enumerator walks a snapshot taken when enumeration starts, so items may be
                // removed inside a foreach.
                List<TreeListItem> items = GetItems();
                foreach (var item in items)
                {
                    yield return item;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// All the selected items in the multiple tree list combos
        /// </summary>
        public class TreeListComboGroupSelectedItemsCollection : IEnumerable<TreeListItem>
        {
            private TreeListComboGroup m_owner;

            public TreeListComboGroupSelectedItemsCollection(TreeListComboGroup owner)
            {
                m_owner = owner;
            }

            public TreeListItem this[int index]
            {
                get
                {
                    // Built from the members' own SelectedItems, not from the
                    // m_currentSelectedItems snapshot.
                    var items = GetSelectedItems();
                    return items[index];
                }
            }

            public void Clear()
            {
                // Goes through ClearSelection, so the click anchors are reset too unless Shift is
                // held.
                m_owner.ClearSelection();
            }

            public int Count
            {
                get
                {
                    return GetSelectedItems().Count;
                }
            }

            private List<TreeListItem> GetSelectedItems()
            {
                var selectedItems = new List<TreeListItem>();
                m_owner.TreeLists.ForEach(t => selectedItems.AddRange(t.SelectedItems.Cast<TreeListItem>()));
                return selectedItems;
            }

            public IEnumerator<TreeListItem> GetEnumerator()
            {
                List<TreeListItem> items = GetSelectedItems();
                foreach (var item in items)
                {
                    yield return item;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        public bool HideSelection
        {
            get { return m_hideSelection; }
            set { m_hideSelection = value; }
        }

        public bool ReSelectOnAddRemove
        {
            get { return m_reSelectOnAddRemove; }
            set
            {
                // Pushed to each existing member.
                m_reSelectOnAddRemove = value;
                foreach (TreeListComboGroupMember treeList in m_treeLists)
                {
                    treeList.ReSelectOnAddRemove = value;
                }
            }
        }

        public bool ShowItemToolTips
        {
            get { return m_showToolTips; }
            set
            {
                // Stored for future members and pushed to each existing one.
                m_showToolTips = value;
                m_treeLists.ForEach(t => t.ShowItemToolTips = value);
            }
        }

        public bool UseCompatibleStateImageBehavior
        {
            get { return m_useCompatibleStateImageBehavior; }
            set
            {
                m_useCompatibleStateImageBehavior = value;
                m_treeLists.ForEach(t => t.UseCompatibleStateImageBehavior = value);
            }
        }

        public bool UserResizableCells
        {
            get { return m_userResizableCells; }
            set
            {
                m_userResizableCells = value;
                m_treeLists.ForEach(t => t.UserResizableCells = value);
            }
        }

        public View View
        {
            get { return m_view; }
            set
            {
                m_view = value;
                m_treeLists.ForEach(t => t.View = value);
            }
        }

        public IDisplayDataCollection DataDisplayInformation
        {
            get { return m_dataDisplayInformation; }
            set
            {
                // Forwarded to every existing member, null included.
                m_dataDisplayInformation = value;
                foreach (var listBox in m_treeLists)
                {
                    listBox.DataDisplayInformation = value;
                }
            }
        }

        /// <summary>
        /// Raised by TreeList_DoubleClick with this group as the sender.
        /// </summary>
        public new EventHandler DoubleClick;

        public event EventHandler DeleteKeyPressed;
        /// <summary>
        /// Raised with the member as the sender, unlike the other relayed events, which use the
        /// group as the sender.
        /// </summary>
        public event EventHandler<TreeListComboEventArgs> TreeListComboExpandedStateChanged;
        public event ItemDragEventHandler ItemDrag;
        public event MouseEventHandler MouseDoubleClick;
        /// <summary>
        /// Raised last in OnSelectionChangeCompleted, after the selection snapshot has been
        /// rebuilt.
        /// </summary>
        public event Action SelectionChangeCompleted;

        private void GetNewTablePanel()
        {
            // Builds a replacement table by copying layout properties from the current one.
            var newTable = new TableLayoutPanel();
            newTable.AutoSize = m_tableLayoutPanel.AutoSize;
            newTable.AutoSizeMode = m_tableLayoutPanel.AutoSizeMode;
            newTable.BackColor = m_tableLayoutPanel.BackColor;
            newTable.ColumnCount = m_tableLayoutPanel.ColumnCount;
            for (int i = 0; i < m_tableLayoutPanel.ColumnStyles.Count; i++)
            {
                ColumnStyle columnStyle = m_tableLayoutPanel.ColumnStyles[i];
                m_tableLayoutPanel.ColumnStyles.RemoveAt(i);
                newTable.ColumnStyles.Add(columnStyle);
            }
            newTable.Location = m_tableLayoutPanel.Location;
            newTable.Margin = m_tableLayoutPanel.Margin;
            newTable.Name = m_tableLayoutPanel.Name;
            newTable.RowCount = m_tableLayoutPanel.RowCount;
            for (int i = 0; i < m_tableLayoutPanel.RowStyles.Count; i++)
            {
                RowStyle rowStyle = m_tableLayoutPanel.RowStyles[i];
                m_tableLayoutPanel.RowStyles.RemoveAt(i);
                newTable.RowStyles.Add(rowStyle);
            }
            newTable.Size = m_tableLayoutPanel.Size;
            newTable.TabIndex = m_tableLayoutPanel.TabIndex;

            // A cached table stays alive so that DisplayCache can show it again.
            if (!m_cachedTables.Values.Select(t => t.Table).Contains(m_tableLayoutPanel))
            {
                m_tableLayoutPanel.Dispose();
            }

            m_tableLayoutPanel = newTable;
            
            // Empties the panel before the new table is added, so only that table remains on
            // screen.
            m_panel.Controls.Clear();
            m_panel.Controls.Add(m_tableLayoutPanel);
        }

        /// <summary>
        /// Runs of consecutive non-table rows share one member list, and each TreeListComboTable
        /// row gets a list of its own. Example: rows [a, b, T, c] give three lists, {a, b}, {T} and
        /// {c}. An empty model creates no lists.
        /// </summary>
        private void CreateTreeListsFromModel()
        {
            var sameFlatModel = new List<TreeListComboRow>();
            foreach (var row in m_model)
            {
                if (row is TreeListComboTable)
                {
                    if (sameFlatModel.Count > 0)
                    {
                        AddTreeListWithModel(sameFlatModel);
                        sameFlatModel.Clear();
                    }
                    AddTreeListWithModel(new[] { row });
                }
                else
                {
                    sameFlatModel.Add(row);
                }
            }

            if (sameFlatModel.Count > 0)
            {
                AddTreeListWithModel(sameFlatModel);
            }
        }

        private void AddTreeListWithModel(IEnumerable<TreeListComboRow> model)
        {
            // Reselection is switched off while the model is assigned, then set back to the
            // member's previous value.
            var newTreeList = AddTreeList();

            bool oldReselectValue = newTreeList.ReSelectOnAddRemove;
            newTreeList.ReSelectOnAddRemove = false;
            newTreeList.Model = model;
            // Uses the first row's name, so the model must not be empty; CreateTreeListsFromModel
            // only passes non-empty groups.
            newTreeList.Name = model.First().Name;
            newTreeList.ReSelectOnAddRemove = oldReselectValue;

            // Clears the whole group's selection, not only the new list's.
            SelectedItems.Clear();
            using (newTreeList.GetUpdater())
            {
                newTreeList.ResizeColumns();
            }
        }

        private void AddTreeListFromNode(TreeListItem tli)
        {
            var newTreeList = AddTreeList();

            newTreeList.AddNode(tli);
            SelectedItems.Clear();

            using (newTreeList.GetUpdater())
            {
                newTreeList.ResizeColumns();
            }
        }

        /// <summary>
        /// Sets up the member to look like one slice of a continuous list: no header, no border, no
        /// own scrollbars because the outer panel scrolls, full-row selection and owner drawing.
        /// The group's Tag and display settings are copied onto it.
        /// </summary>
        private TreeListComboGroupMember AddTreeList()
        {
            TreeListComboGroupMember newTreeList = new TreeListComboGroupMember();
            newTreeList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            newTreeList.ColumnSortingEnabled = false;
            newTreeList.BorderStyle = BorderStyle.None;
            newTreeList.FullRowSelect = true;
            newTreeList.HeaderStyle = ColumnHeaderStyle.None;
            newTreeList.HideSelection = true;
            newTreeList.Margin = new Padding(0, 0, 0, 0);
            newTreeList.Scrollable = false;
            newTreeList.ShowItemToolTips = m_showToolTips;
            newTreeList.Tag = Tag;
            newTreeList.TreeListComboGroup = this;
            newTreeList.UseCompatibleStateImageBehavior = m_useCompatibleStateImageBehavior;
            newTreeList.UserResizableCells = m_userResizableCells;
            newTreeList.View = m_view;
            newTreeList.OwnerDraw = true;
            
            // The member's events are routed to handlers that raise the group's own events.
            newTreeList.DoubleClick += TreeList_DoubleClick;
            newTreeList.ItemDrag += TreeList_ItemDrag;
            newTreeList.MouseDoubleClick += TreeList_MouseDoubleClick;
            newTreeList.MouseWheel += TreeList_MouseWheel;
            newTreeList.ExpandedStateChanged += TreeList_ExpandedStateChanged;

            if (m_dataDisplayInformation != null)
            {
                newTreeList.DataDisplayInformation = m_dataDisplayInformation;
            }

            // Goes into column 0 of the next free row.
            m_tableLayoutPanel.Controls.Add(newTreeList, 0, m_panelRowCount);

            // Each row gets an AutoSize style so its height follows the list. Example: the initial
            // table has one style. The first member uses row 0 and sets that style to AutoSize;
            // the second member uses row 1, where count 1 <= 1, so a new style is added.
            if (m_tableLayoutPanel.RowStyles.Count <= m_panelRowCount)
            {
                m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            else
            {
                m_tableLayoutPanel.RowStyles[m_panelRowCount].SizeType = SizeType.AutoSize;
            }
            
            m_panelRowCount++;

            m_treeLists.Add(newTreeList);

            return newTreeList;
        }

        private void TreeList_DoubleClick(object sender, EventArgs e)
        {
            // Copies the delegate to a local before the null check and the call.
            EventHandler handler = DoubleClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void TreeList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (ItemDrag != null)
            {
                ItemDrag(this, e);
            }
        }

        private void TreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (MouseDoubleClick != null)
            {
                MouseDoubleClick(this, e);
            }
        }

        /// <summary>
        /// The getter returns negative values, and a positive Delta means the wheel rolled away
        /// from the user. Example: scrolled to 200, so Y is -200, and Delta is 120. That gives
        /// autoScollY = -80, which is set as 80, moving the view up by 120. X is re-set unchanged.
        /// </summary>
        private void TreeList_MouseWheel(object sender, MouseEventArgs e)
        {
            Point autoScoll = m_panel.AutoScrollPosition;
            int autoScollY = autoScoll.Y + e.Delta;
            int autoScollX = m_panel.AutoScrollPosition.X;
            m_panel.AutoScrollPosition = new Point(-autoScollX, -autoScollY);
        }

        /// <summary>
        /// Adds the sender's currently selected items to the snapshot, so a later ClearSelection
        /// deselects them as well, then relays the event.
        /// </summary>
        private void TreeList_ExpandedStateChanged(object sender, TreeListComboEventArgs e)
        {
            var treeList = sender as TreeListCombo;
            if (sender != null)
            {
                foreach (TreeListItem item in treeList.Items)
                {
                    if (item.Selected)
                    {
                        m_currentSelectedItems.Add(item);
                    }
                }
            }

            if(TreeListComboExpandedStateChanged != null)
            {
                TreeListComboExpandedStateChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns null when the screen point is over no member.
        /// </summary>
        private TreeListComboGroupMember GetTreeListAtPoint(Point screenCoords)
        {
            Point containerPoint = m_tableLayoutPanel.PointToClient(screenCoords);
            return m_tableLayoutPanel.GetChildAtPoint(containerPoint) as TreeListComboGroupMember;
        }

        /// <summary>
        /// Select a range of items from the first selected item, to the
        /// passed in item. No matter which one is first and which one is
        /// last
        /// </summary>
        /// <param name="curItem">Last clicked item</param>
        /// <returns>True if successfull (can fail if no range), false otherwise</returns>
        private bool SelectRange(TreeListItem curItem)
        {
            // Called only while Shift is held, so ClearSelection keeps the anchors read below.
            ClearSelection();

            // With no anchor, the clicked item becomes the anchor and is the only one selected.
            // The method returns false, so the caller does not set focus.
            if (FirstClickedItem == null)
            {
                FirstClickedItem = LastClickedItem = curItem;
                curItem.Selected = true;
                return false;
            }

            // Works on flat indices, so a range can span lists. Example: an anchor at 2 and a
            // click at 7 select items 2 through 7, in either click order.
            int index = GetItemIndex(curItem);
            int firstIndex = GetItemIndex(FirstClickedItem);
            int fromIndex = Math.Min(index, firstIndex);
            int toIndex = Math.Max(index, firstIndex);

            // GetItemIndex returns -1 for an item that is in no list; any such item skips the loop
            // but still becomes LastClickedItem.
            if (fromIndex > -1 && toIndex > -1)
            {
                for (int i = fromIndex; i <= toIndex; i++)
                {
                    GetItemAtIndex(i).Selected = true;
                }
            }

            LastClickedItem = curItem;

            return true;
        }

        private void AddSelectionToClipBoard()
        {
            if (SelectedItems.Count > 0)
            {
                // Sorted by flat index so the text follows display order.
                var selectedItems = SelectedItems.OrderBy(x => GetItemIndex(x)).ToList();

                // Sub-item texts are joined with tabs and rows with newlines, with no trailing
                // separator. Example: rows ("A","1") and ("B","2") give "A\t1\nB\t2". When nothing
                // is selected the clipboard is left untouched.
                var clipboardText = "";
                for (int i = 0; i < selectedItems.Count; i++)
                {
                    var item = selectedItems[i];
                    for (int j = 0; j < item.SubItems.Count; j++)
                    {
                        clipboardText += item.SubItems[j].Text;
                        if (j != item.SubItems.Count - 1)
                        {
                            clipboardText += "\t";
                        }
                    }
                    if (i != selectedItems.Count - 1)
                    {
                        clipboardText += "\n";
                    }
                }

                ClipboardUtils.Clear();
                ClipboardUtils.SetText(clipboardText);
            }
        }

        /// <summary>
        /// Attached in HandleMouseLeftDown when a plain click lands on an already selected item.
        /// The multi-selection therefore stays while the button is down and collapses to the
        /// clicked item on release.
        /// </summary>
        private void ChangeSelectionOnMouseUp(object sender, MouseEventArgs e)
        {
            TreeListItem clickedItem = LastClickedItem;

            ClearSelection();
            if (clickedItem != null)
            {
                clickedItem.Selected = true;
                FirstClickedItem = LastClickedItem = clickedItem;

                OnSelectionChangeCompleted();
            }

            var treeList = sender as TreeListCombo;
            if (treeList != null)
            {
                // Detaches itself, so it runs once for each such click.
                treeList.MouseUp -= ChangeSelectionOnMouseUp;
            }
        }

        /// <summary>
        /// A click on bare panel space gives focus back to the last focused item's list, or to the
        /// first list when there is no such item.
        /// </summary>
        private void m_panel_Click(object sender, EventArgs e)
        {
            if (LastFocusedItem != null && LastFocusedItem.TreeList != null)
            {
                LastFocusedItem.TreeList.Focus();
            }
            else if (m_treeLists.Any())
            {
                m_treeLists[0].Focus();
            }
        }

        internal void WndProc(ref Message message, TreeListComboGroupMember treeList)
        {
            WindowsMessage msg = (WindowsMessage)message.Msg;
            switch (msg)
            {
                case WindowsMessage.LBUTTONDOWN:
                    
                    HandleMouseLeftDown(treeList);
                    break;

                // Right click makes the hit item, which may be null, both anchors. A plain right
                // click on an unselected item selects only that item, while a right click on a
                // selected item keeps the current selection. Listeners are notified in every case.
                case WindowsMessage.RBUTTONDOWN:

                    treeList.Focus();
                    ListViewHitTestInfo info = treeList.GetHitInfo();
                    TreeListItem item          = (TreeListItem)info.Item;

                    FirstClickedItem = LastClickedItem = item;

                    if (ModifierKeys != Keys.Control &&
                        ModifierKeys != Keys.Shift &&
                        item != null &&
                        !item.Selected)
                    {
                        ClearSelection();
                        item.Selected = true;
                    }

                    OnSelectionChangeCompleted();

                    break;
            }
        }

        internal void HandleMouseLeftDown(TreeListComboGroupMember treeList)
        {
            m_allowExternalSelection = false;
            // With the cursor in the VerticalSpace state, the click changes no selection. It only
            // records the focused item and sets the focus-change flag.
            if (treeList.CursorState == global::MELMELIA.Controls.Lists.MELMELIAListView.ListViewCursorState.VerticalSpace)
            {
                if (FocusedTreeList != null)
                {
                    LastFocusedItem = FocusedTreeList.FocusedItem as TreeListItem;
                }

                m_disableFocusChange = true;
            }
            else
            {
                ListViewHitTestInfo info = treeList.GetHitInfo();
                if (info != null)
                {
                    treeList.Focus();
                    TreeListItem item = (TreeListItem)info.Item;

                    // A click on the expand sign leaves the selection alone and returns focus to
                    // the last clicked item.
                    if (!treeList.PlusMinusSignWasClicked(info))
                    {
                        // A plain click on empty space inside a list clears the selection and both
                        // anchors. With Shift or Ctrl held, such a click changes nothing.
                        if (item == null)
                        {
                            if (ModifierKeys != Keys.Shift &&
                                ModifierKeys != Keys.Control)
                            {
                                if (LastClickedItem != null)
                                {
                                    LastClickedItem.Focused = true;
                                }
                                ClearSelection();
                                FirstClickedItem = LastClickedItem = null;
                            }
                        }
                        else if (ModifierKeys == Keys.Shift)
                        {
                            if (SelectRange(item))
                            {
                                item.Focused = true;
                            }
                        }
                        else if (ModifierKeys == Keys.Control)
                        {
                            // Ctrl-click toggles the item and makes it the new anchor, so a
                            // following shift range starts there.
                            item.Selected = !item.Selected;

                            m_currentSelectedItems.Remove(item); // Stops it from being reselected...

                            FirstClickedItem = LastClickedItem = item;
                            item.Focused = true;
                        }
                        else
                        {
                            // A plain click on a selected item defers the collapse to mouse up; a
                            // click on an unselected item clears the selection at once.
                            if (item.Selected)
                            {
                                item.TreeList.MouseUp += ChangeSelectionOnMouseUp;
                            }
                            else
                            {
                                ClearSelection();
                            }
                            item.Selected = true;

                            FirstClickedItem = LastClickedItem = item;
                            item.Focused = true;

                            int sortColumnIndex;
                            // When the hit reports a sortable column, the member re-sorts with the
                            // item's name and that column index.
                            if (treeList.IsSortable(info, out sortColumnIndex))
                            {
                                ((TreeListCombo)treeList).SortItemByColumn(item.Name, sortColumnIndex);
                            }
                        }

                        // Reached for every hit outside the expand sign, including clicks on empty
                        // space.
                        OnSelectionChangeCompleted();
                    }
                    else
                    {
                        if (LastClickedItem != null && LastClickedItem.TreeList != null)
                        {
                            LastClickedItem.Focused = true;
                            LastClickedItem.TreeList.Focus();
                            LastFocusedItem = LastClickedItem;
                        }
                    }
                }
            }
        }

        internal void HandleKeyDown(ref KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape clears the selection and notifies listeners. Up and Down are marked
                // handled so the member does not apply its own arrow movement. Delete only raises
                // DeleteKeyPressed and stays unhandled.
                case Keys.Escape:
                    ClearSelection();
                    OnSelectionChangeCompleted();
                    break;
                case Keys.Down:
                    HandleDownKeyPressed();
                    e.Handled = true;
                    break;
                case Keys.Up:
                    HandleUpKeyPressed();
                    e.Handled = true;
                    break;
                case Keys.Delete:
                    if (DeleteKeyPressed != null)
                    {
                        DeleteKeyPressed(this, EventArgs.Empty);
                    }
                    break;
                case Keys.Shift:
                    e.Handled = true;
                    break;
            }

            // This applies only when Ctrl is the sole modifier. In that case every key is marked
            // handled, including Ctrl+Up and Ctrl+Down, which the switch has already passed on.
            if (ModifierKeys == Keys.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    // Ctrl+A selects every item in every list inside a single updater, then
                    // notifies once.
                    using (GetUpdater())
                    {
                        foreach (var item in Items)
                        {
                            item.Selected = true;
                        }
                        OnSelectionChangeCompleted();
                    }
                }
                else if (e.KeyCode == Keys.C)
                {
                    AddSelectionToClipBoard();
                }

                e.Handled = true;
            }
        }

        private void HandleUpKeyPressed()
        {
            // Without Ctrl the selection moves. With Ctrl only the focus moves, in the else
            // branch.
            if (ModifierKeys != Keys.Control)
            {
                // With no anchors, the focused list's focused item becomes both anchors. If that
                // list has no focused item, the first item in the group is focused first.
                if (FirstClickedItem == null || LastClickedItem == null)
                {
                    if (FocusedTreeList != null)
                    {
                        if (FocusedTreeList.FocusedItem == null)
                        {
                            FocusItem(Items[0]);
                        }

                        FirstClickedItem = LastClickedItem = (TreeListItem)FocusedTreeList.FocusedItem;
                    }
                }

                int index = GetItemIndex(LastClickedItem);
                int firstIndex = GetItemIndex(FirstClickedItem);

                // At the top item nothing happens, and listeners are not notified.
                if (index <= 0)
                {
                    return;
                }

                TreeListItem prev = Items[index - 1];

                if (ModifierKeys == Keys.Shift)
                {
                    // When the anchor is above the moving end, Up shrinks the range: the end item
                    // is deselected and the end moves up. Otherwise Up extends the range upward.
                    // Example: with the anchor and end both at 5, Shift+Up selects only 5 and then
                    // 4, leaving the end at 4. A Shift+Down after that has 5 > 4, so it shrinks
                    // back to 5.
                    if (firstIndex < index)
                    {
                        FocusItem(prev);
                        LastClickedItem.Selected = false;
                        m_currentSelectedItems.Remove(LastClickedItem);
                        LastClickedItem = prev;
                        EnsureVisible(prev);
                    }
                    else
                    {
                        if (FirstClickedItem == LastClickedItem)
                        {
                            ClearSelection();
                            LastClickedItem.Selected = true;
                        }

                        prev.Selected = true;
                        LastClickedItem = prev;
                        FocusItem(prev);
                        EnsureVisible(prev);
                    }
                }
                else
                {
                    // A plain Up selects only the previous item and makes it both anchors.
                    ClearSelection();
                    FirstClickedItem = LastClickedItem = prev;
                    prev.Selected = true;
                    prev.TreeList.Focus();
                    prev.Focused = true;

                    EnsureVisible(prev);
                }
            }
            else
            {
                // Ctrl+Up moves focus only. It starts from LastFocusedItem, or else from the
                // focused list's focused item; with neither, nothing moves.
                int? index = null;
                if (LastFocusedItem != null)
                {
                    index = GetItemIndex(LastFocusedItem);
                }
                else if (FocusedTreeList != null && FocusedTreeList.FocusedItem != null)
                {
                    index = GetItemIndex(FocusedTreeList.FocusedItem as TreeListItem);
                }

                if (index.HasValue)
                {
                    if (index <= 0)
                    {
                        return;
                    }

                    var nextItem = Items[index.Value - 1];
                    FocusItem(nextItem);
                }
            }

            OnSelectionChangeCompleted();
        }

        private void HandleDownKeyPressed()
        {
            // Mirrors HandleUpKeyPressed. With no anchors and no focused item, the last item in
            // the group is focused first.
            if (ModifierKeys != Keys.Control)
            {
                if (FirstClickedItem == null || LastClickedItem == null)
                {
                    if (FocusedTreeList != null)
                    {
                        if (FocusedTreeList.FocusedItem == null)
                        {
                            FocusItem(Items[Items.Count - 1]);
                        }

                        FirstClickedItem = LastClickedItem = (TreeListItem)FocusedTreeList.FocusedItem;
                    }
                }

                int index = GetItemIndex(LastClickedItem);
                int firstIndex = GetItemIndex(FirstClickedItem);

                // At the last item nothing happens, and listeners are not notified.
                if (index >= (Items.Count - 1))
                {
                    return;
                }

                TreeListItem next = Items[index + 1];

                if (ModifierKeys == Keys.Shift)
                {
                    // When the anchor is at or above the moving end, Down extends the range
                    // downward; when the anchor is below it, Down shrinks the range by deselecting
                    // the end item.
                    if (firstIndex <= index)
                    {
                        if (FirstClickedItem == LastClickedItem)
                        {
                            ClearSelection();
                            LastClickedItem.Selected = true;
                        }
                        next.Selected = true;
                        LastClickedItem = next;
                        FocusItem(next);
                        EnsureVisible(next);
                    }
                    else
                    {
                        FocusItem(next);
                        LastClickedItem.Selected = false;
                        m_currentSelectedItems.Remove(LastClickedItem);
                        LastClickedItem = next;
                        EnsureVisible(next);
                    }
                }
                else
                {
                    // A plain Down selects only the next item and makes it both anchors.
                    ClearSelection();
                    FirstClickedItem = LastClickedItem = next;
                    next.Selected = true;
                    FocusItem(next);
                    EnsureVisible(next);
                }
            }
            else
            {
                int? index = null;
                if (LastFocusedItem != null)
                {
                    index = GetItemIndex(LastFocusedItem);
                }
                else if (FocusedTreeList != null && FocusedTreeList.FocusedItem != null)
                {
                    index = GetItemIndex(FocusedTreeList.FocusedItem as TreeListItem);
                }

                if (index.HasValue)
                {
                    // At the last item the focus stays where it is.
                    if (index >= Items.Count - 1 && index != null)
                    {
                        return;
                    }

                    var nextItem = Items[index.Value + 1];
                    FocusItem(nextItem);
                }
            }

            OnSelectionChangeCompleted();
        }

        /// <summary>
        /// Each member keeps its own FocusedItem, so the others are cleared to leave one focused
        /// item across the group.
        /// </summary>
        private void FocusItem(TreeListItem item)
        {
            item.TreeList.Focus();
            item.Focused = true;

            // Remove focus from other items in the other tables
            foreach (TreeListComboGroupMember treeList in m_treeLists)
            {
                if (treeList != item.TreeList && treeList.FocusedItem != null)
                {
                    treeList.FocusedItem.Focused = false;
                }
            }
        }

        /// <summary>
        /// Work out whether or not an item is visible from the panel coordinates
        /// </summary>
        /// <param name="item">Item to check</param>
        /// <param name="offset">If item is not complete visible, this will be set to the 
        /// amount by which the scroll offset needs to adjust to make it visible</param>
        /// <returns>True if visible, false otherwise</returns>
        private bool IsItemVisible(TreeListItem item, out int offset)
        {
            // The item's bounds are relative to its member, and the member's location is relative
            // to the table, so their sum gives a position in scrolled content; offsetY is the
            // current scroll amount. The bottom is checked first, so an item taller than the view
            // gets its bottom aligned. Example: scroll 100 and item top 80 give offset -20, so
            // EnsureVisible scrolls to 80.
            offset = 0;

            Point loc = item.TreeList.Location;
            int bottomOfItem = loc.Y + item.Bounds.Bottom;
            int topOfItem = loc.Y + item.Bounds.Top;
            int offsetY = -m_panel.AutoScrollPosition.Y;

            if (bottomOfItem - offsetY > m_panel.Height)
            {
                offset = bottomOfItem - m_panel.Height - offsetY;
                return false;
            }
            if (topOfItem - offsetY < 0)
            {
                offset = topOfItem - offsetY;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Public, so callers can run it after changing the selection in code. It records the
        /// focused item and rebuilds the snapshot from the members' selections, skipping
        /// duplicates.
        /// </summary>
        public void OnSelectionChangeCompleted()
        {
            if (FocusedTreeList != null)
            {
                LastFocusedItem = FocusedTreeList.FocusedItem as TreeListItem;
            }

            // Remove previous selection
            m_currentSelectedItems.Clear();

            foreach (TreeListItem item in SelectedItems)
            {
                if (!m_currentSelectedItems.Contains(item))
                {
                    m_currentSelectedItems.Add(item);
                }
            }

            if (SelectionChangeCompleted != null)
            {
                SelectionChangeCompleted();
            }
        }

        /// <summary>
        /// The flat index is the item's index in its own list plus the item counts of all earlier
        /// members. Example: with members of 3 and 4 items, Index 1 in the second member gives 1 +
        /// 3 = 4. An item whose list is not a member keeps its own Index, which is -1 when it is in
        /// no list.
        /// </summary>
        private int GetItemIndex(TreeListItem item)
        {
            int ret = item.Index;

            TreeListComboGroupMember treeList = item.TreeList as TreeListComboGroupMember;
            int i = m_treeLists.IndexOf(treeList);
            if (i > 0)
            {
                for (int j = 0; j < i; j++)
                {
                    ret += m_treeLists[j].Items.Count;
                }
            }

            return ret;
        }

        /// <summary>
        /// The reverse of GetItemIndex: it skips whole members until the index falls inside one,
        /// and empty members are passed over. Example: with members of 3 and 4 items, index 5
        /// passes the first member (0 + 3 &lt;= 5), stops in the second (3 + 4 &gt; 5) and returns
        /// that member's item 2. An index past the total, or any call while there are no members,
        /// throws.
        /// </summary>
        private TreeListItem GetItemAtIndex(int index)
        {
            int currentIndex = 0;
            int treeListIndex = 0;

            int numItemsInCurrentListView = m_treeLists[0].Items.Count;

            while (currentIndex + numItemsInCurrentListView <= index)
            {
                currentIndex += numItemsInCurrentListView;
                treeListIndex++;

                numItemsInCurrentListView = m_treeLists[treeListIndex].Items.Count;
            }

            return m_treeLists[treeListIndex].Items[index - currentIndex] as TreeListItem;
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal runs, and that
            // disposes the child controls currently attached.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the auto-scrolling panel and a single-column table inside it. The table uses
        /// AutoSize with GrowAndShrink, so its height follows its rows and the panel scrolls when
        /// the rows outgrow the view.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panel = new TreeListComboGroupPanel(this);
            this.m_tableLayoutPanel = new TableLayoutPanel();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.AutoScroll = true;
            this.m_panel.BackColor = SystemColors.ControlLightLight;
            this.m_panel.Controls.Add(this.m_tableLayoutPanel);
            this.m_panel.Dock = DockStyle.Fill;
            this.m_panel.Location = new Point(0, 0);
            this.m_panel.Margin = new Padding(0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new Size(150, 150);
            this.m_panel.TabIndex = 0;
            this.m_panel.Click += new EventHandler(this.m_panel_Click);
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.AutoSize = true;
            this.m_tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_tableLayoutPanel.BackColor = SystemColors.ControlLightLight;
            this.m_tableLayoutPanel.ColumnCount = 1;
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.m_tableLayoutPanel.Location = new Point(0, 0);
            this.m_tableLayoutPanel.Margin = new Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 1;
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.m_tableLayoutPanel.Size = new Size(0, 0);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // TreeListComboGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_panel);
            this.Margin = new Padding(0);
            this.Name = "TreeListComboGroup";
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Scroll host that gives clicks on bare panel space back to the owning group.
        /// </summary>
        private class TreeListComboGroupPanel : Panel
        {
            private TreeListComboGroup m_owner;

            public TreeListComboGroupPanel(TreeListComboGroup owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Returning the current display location stops the panel from jumping to a member when
            /// that member gets focus. Scrolling is left to EnsureVisible and the wheel handler.
            /// </summary>
            protected override Point ScrollToControl(Control activeControl)
            {
                return DisplayRectangle.Location;
            }

            protected override void WndProc(ref Message message)
            {
                base.WndProc(ref message);

                // Clicks on a member go to the member's own window, so this only runs for a plain
                // left click on bare panel space, and it clears the selection.
                if (message.Msg == (int)WindowsMessage.LBUTTONDOWN &&
                    ModifierKeys != Keys.Control &&
                    ModifierKeys != Keys.Shift)
                {
                    m_owner.ClearSelection();
                }
            }
        }

        /// <summary>
        /// One saved layout: the live table by reference, plus the model and member lists that were
        /// copied when it was cached.
        /// </summary>
        private class TableCache
        {
            public readonly TableLayoutPanel Table;
            public readonly List<TreeListComboRow> Model;
            public readonly List<TreeListComboGroupMember> TreeLists;

            public TableCache(TableLayoutPanel table, List<TreeListComboRow> model, List<TreeListComboGroupMember> treeLists)
            {
                Table = table;
                Model = model;
                TreeLists = treeLists;
            }
        }
    }
}
