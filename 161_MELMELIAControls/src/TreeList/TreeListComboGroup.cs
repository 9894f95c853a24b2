/*
 * Hosts a vertical stack of list controls inside one scrolling panel and makes them behave as a
 * single list. A model of rows is split into member lists, and each member sits in its own
 * auto-sized row of a table layout. Selection, focus, range selection and arrow-key movement all
 * work on one flat index, in which the items of earlier members are counted first. The item and
 * selection collections rebuild their contents from the members on every access. When a node
 * expands, the number of visible sub-nodes is rebalanced between nodes to keep the total height
 * under fixed pixel limits, and a banner names the nodes that cannot show all of their sub-nodes.
 * A finished table can be cached under an ID and shown again later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.Lists;
using MELMELIA.Win32;
using MELMELIA.WinForms;

namespace MELMELIA.Controls.TreeList
{
	public class TreeListComboGroup : UserControl, ITreeListComboControl
	{
		/// <summary>
		/// Read-through view over the items of every member list, in member order. Each indexer,
		/// Count and enumeration calls GetItems, which builds a new list every time, so positions
		/// match the flat index used by GetItemIndex and GetItemAtIndex. Each access costs time in
		/// proportion to the total item count.
		/// </summary>
		public class TreeListComboGroupItemsCollection : IEnumerable<TreeListItem>
		{
			TreeListComboGroup m_owner;

			public TreeListComboGroupItemsCollection(TreeListComboGroup owner) => m_owner = owner;

			public TreeListItem this[int index] => GetItems()[index];

			/// <summary>
			/// Compares Name with an invariant-culture, case-insensitive match and returns the
			/// first hit across all members, or null when no item matches.
			/// </summary>
			public TreeListItem? this[string key] => GetItems().FirstOrDefault(i => i.Name.Equals(key, StringComparison.InvariantCultureIgnoreCase));

			public int Count => GetItems().Count;

			public void Clear() => m_owner.Clear();

			/// <summary>
			/// Looks up the item at its flat index and then removes it through Remove. An index
			/// past the end throws from the List indexer.
			/// </summary>
			public void RemoveAt(int index)
			{
				TreeListItem item = this[index];
				Remove(item);
			}

			/// <summary>
			/// Does nothing for null or for an item that no member currently holds. Otherwise the
			/// item is removed from its own tree list, and the next GetItems call no longer sees
			/// it.
			/// </summary>
			public void Remove(TreeListItem item)
			{
				var items = GetItems();

				if (item != null && items.Contains(item))
					item.TreeList.Items.Remove(item);
			}

			private List<TreeListItem> GetItems()
			{
				List<TreeListItem> items = new List<TreeListItem>();
				m_owner.TreeLists.ForEach(t => items.AddRange(t.Items.Cast<TreeListItem>()));
				return items;
			}

			/// <summary>
			/// GetItems runs when enumeration starts, so changes made to members while the loop
			/// runs do not affect the sequence being yielded.
			/// </summary>
			public IEnumerator<TreeListItem> GetEnumerator()
			{
				var items = GetItems();

				foreach (TreeListItem item in items)
					yield return item;
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}

        /// <summary>
        /// Same read-through pattern as the items collection, built from each member's
        /// SelectedItems. Clear goes through the owner's ClearSelection, which also drops the click
        /// anchors unless Shift is held.
        /// </summary>
        public class TreeListComboGroupSelectedItemsCollection : IEnumerable<TreeListItem>
		{
			TreeListComboGroup m_owner;

			public TreeListComboGroupSelectedItemsCollection(TreeListComboGroup owner) => m_owner = owner;

			public TreeListItem this[int index] => GetSelectedItems()[index];

			public int Count => GetSelectedItems().Count;

			public void Clear() => m_owner.ClearSelection();

			private List<TreeListItem> GetSelectedItems()
			{
				List<TreeListItem> selectedItems = new List<TreeListItem>();
				m_owner.TreeLists.ForEach(t => selectedItems.AddRange(t.SelectedItems.Cast<TreeListItem>()));
				return selectedItems;
			}
			public IEnumerator<TreeListItem> GetEnumerator()
			{
				var selectedItems = GetSelectedItems();

				foreach (TreeListItem item in selectedItems)
					yield return item;
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}

		/// <summary>
		/// Captures the state as plain values so it can be reapplied to items created later.
		/// Selected items are identified by Tag and expanded items by Name, because the item
		/// objects themselves may have been replaced.
		/// </summary>
		public class TreeListComboGroupState
		{
			public readonly List<object> SelectedItemTags;
            public readonly List<string> ExpandedItemNames;

            public TreeListComboGroupState(List<object> selectedItemTags, List<string> expandedItemNames) =>
                    (SelectedItemTags, ExpandedItemNames) = (selectedItemTags, expandedItemNames);
        }

        public event EventHandler? DeleteKeyPressed;
        public event EventHandler? EnterKeyPressed;
        public event EventHandler<TreeListComboEventArgs>? TreeListComboExpandedStateChanged;
        public event ItemDragEventHandler? ItemDrag;
        public event MouseEventHandler? MouseDoubleClick;
        public event Action? SelectionChangeCompleted;

        /// <summary>
        /// Declared with new, this public delegate field hides Control.DoubleClick.
        /// TreeList_DoubleClick invokes it with the group as sender.
        /// </summary>
        public new EventHandler? DoubleClick;

        /// <summary>
        /// Saves the panel's horizontal and vertical scroll values when created and restores them
        /// on Dispose. Use it in a using block around work that rebuilds or resizes members.
        /// </summary>
        private sealed class ScrollLock : IDisposable
        {
            readonly TreeListComboGroup m_group;
            readonly int m_verticalPos;
            readonly int m_horizontalPos;

            public ScrollLock(TreeListComboGroup group)
            {
                m_group = group;
                m_verticalPos = m_group.m_panel.VerticalScroll.Value;
                m_horizontalPos = m_group.m_panel.HorizontalScroll.Value;
            }

            public void Dispose()
            {
                // Setting ScrollProperties.Value outside Minimum..Maximum throws, and the content
                // may have shrunk while the lock was held. The saved value is therefore clamped: a
                // saved 500 with a new Maximum of 300 restores 300.
                void SetAllowedValue(ScrollProperties props, int target)
                {
                    if (target < props.Minimum)
                        props.Value = props.Minimum;
                    else if (target > props.Maximum)
                        props.Value = props.Maximum;
                    else
                        props.Value = target;
                }

                SetAllowedValue(m_group.m_panel.HorizontalScroll, m_horizontalPos);
                SetAllowedValue(m_group.m_panel.VerticalScroll, m_verticalPos);
                // Lays the panel out again so the restored positions take effect at once.
                m_group.m_panel.PerformLayout();
            }
        }

        /// <summary>
        /// Holds the live table panel together with shallow copies of the model and member lists as
        /// they were when Cache ran. Items inside the members are shared, not copied.
        /// </summary>
        class TableCache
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

        /// <summary>
        /// Outer scrolling panel that contains the table.
        /// </summary>
        class TreeListComboGroupPanel : Panel
        {
            readonly TreeListComboGroup m_owner;

            public TreeListComboGroupPanel(TreeListComboGroup owner) => m_owner = owner;

            /// <summary>
            /// Returns the current display location, so the panel does not scroll on its own when a
            /// member list gets focus.
            /// </summary>
            protected override Point ScrollToControl(Control activeControl) => DisplayRectangle.Location;

            protected override void WndProc(ref Message message)
            {
                // The base handler runs first so the panel processes the press normally before the
                // selection is changed.
                base.WndProc(ref message);

                // A left press on the panel itself with neither Ctrl nor Shift held clears the
                // whole group selection and reports the change.
                if (message.Msg == (int)WindowsMessage.LMBUTTONDOWN && ModifierKeys != Keys.Control && ModifierKeys != Keys.Shift)
                {
                    m_owner.ClearSelection();
                    m_owner.OnSelectionChangeCompleted();
                }
            }
        }

        /// <summary>
        /// Filled with the joined names of overflowing nodes in UpdateTooManyItemsBanner.
        /// </summary>
        private const string TooManyItemsToDisplayMessage = "Too many items to display, not all items shown in {0}.";

        /// <summary>
        /// Lower limit when rows are taken from other nodes: a node is never cut below two visible
        /// sub-nodes by TreeList_ExpandedStateChanging.
        /// </summary>
        private const int MinimumSubNodesInGroup = 2;
        /// <summary>
        /// Number of visible sub-nodes an expanding node tries to reach by taking rows from other
        /// nodes when too little height is left.
        /// </summary>
        private const int MinimumSubNodesDisplayedOnExpanding = 100;

        /// <summary>
        /// Cached tables keyed by the ID passed to Cache, using the default ordinal comparison.
        /// </summary>
        readonly Dictionary<string, TableCache> m_cachedTables = new();

        readonly List<TreeListComboGroupMember> m_treeLists = new();

        /// <summary>
        /// m_panelRowCount is the next free row in the table. AddTreeList increments it, Clear
        /// resets it to zero, and DisplayCache sets it to the member count.
        /// </summary>
        List<TreeListComboRow> m_model = new();

        int m_panelRowCount;

        /// <summary>
        /// Set when a left press lands on a column resize area.
        /// </summary>
        private bool m_disableFocusChange;
        /// <summary>
        /// Snapshot of the selection. OnSelectionChangeCompleted rebuilds it, ClearSelection walks
        /// it to deselect items, and several handlers remove items from it by hand.
        /// </summary>
        private readonly List<TreeListItem> m_currentSelectedItems = new();

        IDisplayDataCollection? m_dataDisplayInformation;

        /// <summary>
        /// Each of these settings is copied to a member when it is created and pushed to all
        /// members when its property is set.
        /// </summary>
        private bool m_reSelectOnAddRemove = true;
        private bool m_showToolTips = true;
        private bool m_useCompatibleStateImageBehavior = true;
        private bool m_userResizableCells = false;
        private View m_view = View.Details;

        /// <summary>
        /// A null font means the fallback is used: bold Font for expanded headers and Font for
        /// collapsed headers.
        /// </summary>
        private Font? m_expandedHeaderFont;
	    private Font? m_defaultExpandedHeaderFont;
	    private Font? m_collapsedHeaderFont;

        /// <summary>
        /// Drawing suspension opened in TreeList_ExpandedStateChanging and closed in
        /// TreeList_ExpandedStateChanged or Clear, so the redistribution is drawn only once.
        /// </summary>
        private SuspendDraw? m_currentSuspend;

        private IContainer? components = null;
        private TableLayoutPanel m_tableLayoutPanel;
        private TreeListComboGroupPanel m_panel;
        private BannerPanel m_tooManyItemsBanner;

        public readonly TreeListComboGroupItemsCollection Items;

        public readonly TreeListComboGroupSelectedItemsCollection SelectedItems;

        /// <summary>
        /// InitializeComponent must run first because it creates m_tooManyItemsBanner, which is
        /// configured below.
        /// </summary>
        public TreeListComboGroup()
        {
            InitializeComponent();

            UpdateDefaultExpandedHeaderFont();

            Items       = new TreeListComboGroupItemsCollection   (this);
            SelectedItems = new TreeListComboGroupSelectedItemsCollection(this);

            m_tooManyItemsBanner.SetProperties(BannerProperties.CreateForWarning("Too many items", false, false));
        }

        /// <summary>
        /// The getter returns the stored list itself. Setting a value copies it and builds member
        /// lists from it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<TreeListComboRow> Model
        {
            get => m_model;
	        set
            {
                if (value != null)
                {
                    // Members already present are kept, and the new ones are appended after them
                    // in the table.
                    m_model = value.ToList();

                    CreateTreeListsFromModel();
                }
                else
                    m_model = new List<TreeListComboRow>();
            }
        }

        internal List<TreeListItem> CurrentSelectedItems => m_currentSelectedItems;

        internal List<TreeListComboGroupMember> TreeLists => m_treeLists;

        internal bool AllowExternalSelection { get; set; } = true;
	    internal bool DisableFocusChange { get => m_disableFocusChange; set => m_disableFocusChange = value; }

        public TreeListItem? FirstClickedItem { get; set; }
	    public TreeListItem? LastClickedItem { get; set; }
	    public TreeListItem? LastFocusedItem { get; set; }

	    public TreeListCombo? FocusedTreeList { get; set; }

	    /// <summary>
	    /// Pushed to every current member. AddTreeList also passes it to members created later.
	    /// </summary>
	    public IDisplayDataCollection? DataDisplayInformation
        {
            get => m_dataDisplayInformation;
            set
            {
                m_dataDisplayInformation = value;

                foreach (var treeList in m_treeLists)
                    treeList.DataDisplayInformation = value;
            }
        }

        public bool HideSelection { get; set; } = true;
        public bool ReSelectOnAddRemove
        {
	        get => m_reSelectOnAddRemove;
            set
            {
                m_reSelectOnAddRemove = value;

                foreach (var treeList in m_treeLists)
                    treeList.ReSelectOnAddRemove = value;
            }
        }

        public bool ShowItemToolTips
        {
            get => m_showToolTips;
            set
            {
                m_showToolTips = value;
                m_treeLists.ForEach(t => t.ShowItemToolTips = value);
            }
        }

        public bool UseCompatibleStateImageBehavior
        {
            get => m_useCompatibleStateImageBehavior;
            set
            {
                m_useCompatibleStateImageBehavior = value;
                m_treeLists.ForEach(t => t.UseCompatibleStateImageBehavior = value);
            }
        }

        public bool UserResizableCells
        {
            get => m_userResizableCells;
            set
            {
                m_userResizableCells = value;
                m_treeLists.ForEach(t => t.UserResizableCells = value);
            }
        }

        public View View
        {
            get => m_view;
            set
            {
                m_view = value;
                m_treeLists.ForEach(t => t.View = value);
            }
        }

        public IEnumerable<string> CachedTableIDs => m_cachedTables.Keys;

        /// <summary>
        /// Falls back to a bold version of the control font. The ShouldSerialize and Reset methods
        /// below follow the designer convention, so a value equal to the default is not persisted.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public Font ExpandedHeaderFont
        {
            get => m_expandedHeaderFont ?? m_defaultExpandedHeaderFont!;

            set => m_expandedHeaderFont = value;
        }

        bool ShouldSerializeExpandedHeaderFont() => m_expandedHeaderFont != null && !m_expandedHeaderFont.Equals(m_defaultExpandedHeaderFont);

        void ResetExpandedHeaderFont() => m_expandedHeaderFont = null;

	    [Browsable(true)]
        [Category("Appearance")]
        public Font CollapsedHeaderFont
        {
            // Falls back to the control's Font. Only explicitly set header fonts are copied to new
            // members in AddTreeList, and changing either font later does not reach existing
            // members.
            get => m_collapsedHeaderFont ?? Font;

            set => m_collapsedHeaderFont = value;
        }

        bool ShouldSerializeCollapsedHeaderFont() => m_collapsedHeaderFont != null && !m_collapsedHeaderFont.Equals(Font);

        void ResetCollapsedHeaderFont() => m_collapsedHeaderFont = null;

        public void AddNode(TreeListItem tli) => this.AddTreeListFromNode(tli);

        /// <summary>
        /// x and y are in this control's client coordinates. They are mapped through screen
        /// coordinates into the table and then into the member under the point, and null comes back
        /// when no TreeListCombo is there.
        /// </summary>
        public TreeListItem? GetItemAt(int x, int y)
        {
            TreeListItem? item = null;

            var point = new Point(x, y);
            var screenPoint = PointToScreen(point);
            var tablePoint = m_tableLayoutPanel.PointToClient(screenPoint);

            if (m_tableLayoutPanel.GetChildAtPoint(tablePoint) is TreeListCombo tl)
            {
                var tooltlispoint = tl.PointToClient(screenPoint);
                item = tl.GetItemAt(tooltlispoint.X, tooltlispoint.Y);
            }

            return item;
        }

        /// <summary>
        /// Detaches every member from the group and empties the model. It then resets scrolling,
        /// hides the banner and swaps in a fresh table; the old table is disposed unless it is
        /// cached. The row counter goes back to zero, any pending draw suspension ends and the
        /// last-clicked and last-focused items are dropped.
        /// </summary>
        public void Clear()
        {
            foreach (TreeListComboGroupMember member in m_treeLists)
                member.TreeListComboGroup = null;

            m_treeLists.Clear();
	        m_model.Clear();

            m_panel.VerticalScroll.Value = 0;
            m_panel.HorizontalScroll.Value = 0;

            this.m_tooManyItemsBanner.Visible = false;
	        GetNewTablePanel();
	        m_panelRowCount = 0;
	        m_currentSuspend?.Dispose();
	        m_currentSuspend = null;

            LastClickedItem = null;
            LastFocusedItem = null;
	    }

        /// <summary>
        /// Stores the current table object with copies of the model and member lists. If the ID is
        /// already present, the call does nothing, so the first snapshot for an ID is kept. Because
        /// the table object is stored, GetNewTablePanel will not dispose it.
        /// </summary>
        public void Cache(string tableID)
        {
            if (!m_cachedTables.ContainsKey(tableID))
            {
                List<TreeListComboRow> model = new List<TreeListComboRow>();
                model.AddRange(m_model);

                List<TreeListComboGroupMember> treeLists = new List<TreeListComboGroupMember>();
                treeLists.AddRange(m_treeLists);

                m_cachedTables.Add(tableID, new TableCache(m_tableLayoutPanel, model, treeLists));
            }
        }

        public void ClearCache() => m_cachedTables.Clear();

        /// <summary>
        /// Returns false and changes nothing for an unknown ID. Otherwise it appends the cached
        /// rows and members to the current ones and reattaches the members to this group. It sets
        /// the row counter to the total member count, so later AddTreeList calls go after them, and
        /// puts the cached table into the panel.
        /// </summary>
        public bool DisplayCache(string tableID)
        {
            if (m_cachedTables.ContainsKey(tableID))
            {
                m_cachedTables.TryGetValue(tableID, out TableCache? cache);
                m_model.AddRange(cache.Model);
                m_treeLists.AddRange(cache.TreeLists);

                foreach (var t in m_treeLists)
                    t.TreeListComboGroup = this;

                m_panelRowCount = m_treeLists.Count;
                m_tableLayoutPanel = cache.Table;
                m_panel.Controls.Add(m_tableLayoutPanel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Forwarded to each current member; every BeginUpdate needs a matching EndUpdate.
        /// </summary>
        public void BeginUpdate() => this.m_treeLists.ForEach(t => t.BeginUpdate());

        public void EndUpdate() => this.m_treeLists.ForEach(t => t.EndUpdate());

        public void AutoResizeColumns(ColumnHeaderAutoResizeStyle style)
        {
            // Column resizing runs inside an updater that has re-selection disabled.
            using (GetUpdater())
            {
                foreach (TreeListComboGroupMember list in m_treeLists)
                    list.AutoResizeColumns(style);
            }
        }

        public void ResizeColumns() => m_treeLists.ForEach(t => t.ResizeColumns(false));

        /// <summary>
        /// The parameterless form always disables re-selection.
        /// </summary>
        public IDisposable GetUpdater() => GetUpdater(true);

        public IDisposable GetScrollLock() => new ScrollLock(this);

        public IDisposable GetUpdater(bool disableReselect) => new TreeListComboGroupUpdater(this, disableReselect);

        /// <summary>
        /// AutoScrollPosition reads back negative values but is set with positive ones, hence the
        /// sign flips. For example, scrolled 200 px with the item 40 px below the view: the offset
        /// is 40 and the new position is 240.
        /// </summary>
        public void EnsureVisible(TreeListItem item)
        {
            if (!this.IsItemVisible(item, out int offset))
            {
                int y = -m_panel.AutoScrollPosition.Y;
                int x = -m_panel.AutoScrollPosition.X;
                m_panel.AutoScrollPosition = new Point(x, y + offset);
            }
        }

        public bool IsItemVisible(TreeListItem item) => this.IsItemVisible(item, out _);

        /// <summary>
        /// Deselects the items in the snapshot from the last to the first, then clears each
        /// member's own selection to catch items the snapshot missed. With Shift held the anchors
        /// are kept, so SelectRange can still measure from FirstClickedItem.
        /// </summary>
        public void ClearSelection()
        {
            for (int i = m_currentSelectedItems.Count - 1; i >= 0; i--)
                m_currentSelectedItems[i].Selected = false;

            m_currentSelectedItems.Clear();
            m_treeLists.ForEach(t => t.SelectedItems.Clear());

            if (ModifierKeys != Keys.Shift)
                FirstClickedItem = LastClickedItem = null;
        }

        /// <summary>
        /// Selected items without a Tag are skipped and cannot be restored. Expanded items are
        /// recorded by Name, so items that share a name are all expanded again on restore.
        /// </summary>
        public TreeListComboGroupState StoreState()
        {
            List<object> selectedItemTags = m_currentSelectedItems.Where(t => t.Tag != null).Select(t => t.Tag!).ToList();
            List<string> expandedItemNames = this.Items.Where(i => i.Expanded).Select(t => t.Name).ToList();

            return new TreeListComboGroupState(selectedItemTags, expandedItemNames);
        }

        /// <summary>
        /// Expansion runs first, and Items is read again for the selection pass, so the selection
        /// pass sees the items as they are after expanding. Tags are matched with Equals through
        /// List.Contains.
        /// </summary>
        public void RestoreState(TreeListComboGroupState state)
        {
            this.Items.Where(i => state.ExpandedItemNames.Contains(i.Name)).ForEach(i => i.ExpandNode());
            this.Items.Where(i => state.SelectedItemTags.Contains(i.Tag)).ForEach(i => i.Selected = true);
        }

        /// <summary>
        /// Prefers the item under the mouse when it is selected and passes the condition. Otherwise
        /// the first selected item that passes is returned, or null if none does. A missing
        /// condition accepts every item.
        /// </summary>
        public TreeListItem? GetContextMenuItem(Func<TreeListItem, bool>? condition = null)
        {
            condition ??= _ => true;

            var point = this.PointToClient(Control.MousePosition);
            int x = point.X, y = point.Y;

            TreeListItem? hitItem = GetItemAt(x, y);

            if (hitItem == null || !this.SelectedItems.Contains(hitItem) || !condition(hitItem))
                hitItem = this.SelectedItems.FirstOrDefault(condition);

            return hitItem;
        }

        /// <summary>
        /// Gives focus to the list of the last focused item, or to the first member if there is
        /// none. This happens only when that control belongs to this group and is visible and
        /// enabled.
        /// </summary>
        private void m_panel_Click(object sender, EventArgs e)
        {
            Control? control = LastFocusedItem?.TreeList;

            if (control == null)
                control = m_treeLists.Count > 0 ? m_treeLists[0] : null;

            if (this.Contains(control) && control?.Visible == true && control?.Enabled == true)
                this.ActiveControl = control;
        }

        /// <summary>
        /// Entry point for mouse messages that a member list hands to the group. Only left and
        /// right button presses are acted on.
        /// </summary>
        internal void WndProc(ref Message message, TreeListComboGroupMember treeList)
        {
            WindowsMessage msg = (WindowsMessage)message.Msg;

            switch (msg)
            {
                case WindowsMessage.LMBUTTONDOWN:
                    HandleMouseLeftDown(message, treeList);
                    return;

                case WindowsMessage.RMBUTTONDOWN:
                    {
                        // A right press on an unselected item with no modifier replaces the
                        // selection with that item. A press on an item that is already selected
                        // keeps the whole selection. In both cases both anchors move to the hit
                        // item, which may be null.
                        treeList.Focus();
                        ListViewHitTestInfo? info = treeList.GetHitInfo(new Point());

                        TreeListItem? item = info?.Item as TreeListItem;

                        FirstClickedItem = LastClickedItem = item;

                        if (ModifierKeys != Keys.Control && ModifierKeys != Keys.Shift && item != null)
                        {
                            if (!item.Selected)
                            {
                                ClearSelection();
                                item.Selected = true;
                            }
                        }

                        OnSelectionChangeCompleted();

                        break;
                    }
            }
        }

        /// <summary>
        /// Handles a left press on a member list. On a column resize area it only records the
        /// focused item and sets m_disableFocusChange, leaving the selection alone. A press on a
        /// plus/minus sign also leaves the selection alone and returns focus to the last clicked
        /// item.
        /// </summary>
        internal void HandleMouseLeftDown(Message message, TreeListComboGroupMember treeList)
        {
            AllowExternalSelection = false;

            if (treeList.CursorState == MELMELIAListView.ListViewCursorState.Resize)
            {
                if (FocusedTreeList != null)
                    LastFocusedItem = FocusedTreeList.FocusedItem as TreeListItem;

                m_disableFocusChange = true;
            }
            else
            {
                // LParam of a mouse message packs x in the low word and y in the high word, which
                // the Point(int) constructor unpacks.
                ListViewHitTestInfo? viewHitInfo = treeList.GetHitInfo(new Point((int)message.LParam));

                if (viewHitInfo != null)
                {
                    treeList.Focus();

                    TreeListItem? item = (TreeListItem?)viewHitInfo.Item;

                    if (!treeList.PlusMinusSignWasClicked(viewHitInfo))
                    {
                        if (item == null)
                        {
                            // A press on empty space with no modifier clears the selection and
                            // both anchors, after handing focus back to the last clicked item.
                            if (ModifierKeys != Keys.Shift && ModifierKeys != Keys.Control)
                            {
                                if (LastClickedItem != null) LastClickedItem.Focused = true;

                                ClearSelection();
                                LastClickedItem = FirstClickedItem = null;
                            }
                        }
                        else if (ModifierKeys == Keys.Shift)
                        {
                            // Shift extends from FirstClickedItem. Focus moves only when a real
                            // range was built; when SelectRange instead set a first anchor, focus
                            // is left where it was.
                            bool rangeSelected = SelectRange(item);

                            if (rangeSelected)
                                item.Focused = true;
                        }
                        else if (ModifierKeys == Keys.Control)
                        {
                            // Ctrl toggles the item and moves both anchors to it. The item is
                            // taken out of the snapshot here, and OnSelectionChangeCompleted adds
                            // it back if it is still selected.
                            item.Selected = !item.Selected;
                            m_currentSelectedItems.Remove(item);
                            FirstClickedItem = LastClickedItem = item;
                            item.Focused = true;
                        }
                        else
                        {
                            // A plain press on an already selected item keeps the multi-selection
                            // for now. ChangeSelectionOnMouseUp narrows it to this item when the
                            // button is released.
                            if (item.Selected)
                                item.TreeList!.MouseUp += ChangeSelectionOnMouseUp;
                            else
                                ClearSelection();

                            item.Selected = true;

                            FirstClickedItem = LastClickedItem = item;

                            item.Focused = true;

                            int sortedColumn;
                            // IsSortable reports through sortedColumn which column the hit falls
                            // in, and the item is then sorted by that column.
                            bool hasBeenSorted = treeList.IsSortable(viewHitInfo, out sortedColumn);

                            if (hasBeenSorted)
                                treeList.SortItemByColumn(item.Name, sortedColumn);
                        }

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

        /// <summary>
        /// Key handling for member lists. Delete and Enter only raise events, Escape clears the
        /// selection, and Up and Down move the selection or focus and are marked handled.
        /// </summary>
        internal void HandleKeyDown(ref KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeleteKeyPressed?.Invoke(this, EventArgs.Empty);

                    break;

              	case Keys.Return:
		            EnterKeyPressed?.Invoke(this, EventArgs.Empty);

                    break;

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

                case Keys.Shift:
 		            e.Handled = true;
 
                    break;
            }

            // Only Ctrl on its own matches here, so Ctrl+Shift does not. Any key pressed with Ctrl
            // alone is marked handled, not just A and C.
            if (ModifierKeys == Keys.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    // Select-all runs inside an updater so that the members redraw once after
                    // every item has been selected.
                    using (var updater = GetUpdater())
                    {
                        foreach (TreeListItem item in Items)
                            item.Selected = true;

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

        protected override void OnFontChanged(EventArgs e)
        {
	        base.OnFontChanged(e);

	        this.UpdateDefaultExpandedHeaderFont();
        }

        /// <summary>
        /// A new bold font is derived each time Font changes, so ExpandedHeaderFont follows the
        /// control font until it is set explicitly.
        /// </summary>
        private void UpdateDefaultExpandedHeaderFont() => m_defaultExpandedHeaderFont = new Font(this.Font, FontStyle.Bold);

        /// <summary>
        /// Builds a replacement table that copies the old one's layout settings and moves its
        /// column and row styles across. The old table is disposed only if no cache entry holds it,
        /// because DisplayCache may show it again. Clearing the panel's controls also detaches a
        /// cached table that is currently shown.
        /// </summary>
        private void GetNewTablePanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();

            panel.AutoSize = this.m_tableLayoutPanel.AutoSize;
            panel.AutoSizeMode = this.m_tableLayoutPanel.AutoSizeMode;
            panel.BackColor = this.m_tableLayoutPanel.BackColor;
            panel.ColumnCount = this.m_tableLayoutPanel.ColumnCount;

            for (int i = 0; i < this.m_tableLayoutPanel.ColumnStyles.Count; i++)
            {
                ColumnStyle style = this.m_tableLayoutPanel.ColumnStyles[i];
                this.m_tableLayoutPanel.ColumnStyles.RemoveAt(i);
                panel.ColumnStyles.Add(style);
            }

            panel.Location = this.m_tableLayoutPanel.Location;
            panel.Margin = this.m_tableLayoutPanel.Margin;
            panel.Name = this.m_tableLayoutPanel.Name;
            panel.RowCount = this.m_tableLayoutPanel.RowCount;

            for (int i = 0; i < this.m_tableLayoutPanel.RowStyles.Count; i++)
            {
                RowStyle style = this.m_tableLayoutPanel.RowStyles[i];
                this.m_tableLayoutPanel.RowStyles.RemoveAt(i);
                panel.RowStyles.Add(style);
            }

            panel.Size = this.m_tableLayoutPanel.Size;
            panel.TabIndex = this.m_tableLayoutPanel.TabIndex;

            if (!m_cachedTables.Values.Select(t => t.Table).Contains(this.m_tableLayoutPanel))
                m_tableLayoutPanel.Dispose();

            m_tableLayoutPanel = panel;
            m_panel.Controls.Clear();
            m_panel.Controls.Add(this.m_tableLayoutPanel);
        }

        /// <summary>
        /// Each TreeListComboTable row gets a member of its own, with that table's column sorters.
        /// Runs of other rows are grouped into one member. For example, rows A, T1, B, C, T2 become
        /// the members [A], [T1], [B, C] and [T2].
        /// </summary>
        private void CreateTreeListsFromModel()
        {
            var restModel = new List<TreeListComboRow>();

            foreach (TreeListComboRow m in m_model)
            {
                if (m is TreeListComboTable table)
                {
                    if (restModel.Count > 0)
                    {
                        AddTreeListWithModel(restModel, null);
                        restModel.Clear();
                    }

                    AddTreeListWithModel(new[] { m }, table.ColumnSorters);
                }
                else
                {
                    restModel.Add(m);
                }
            }

            if (restModel.Count > 0)
                AddTreeListWithModel(restModel, null);
        }

        /// <summary>
        /// Re-selection is turned off while the model is assigned and then restored. The member is
        /// named after the first row, so the model must not be empty; First throws otherwise.
        /// CreateTreeListsFromModel only passes non-empty runs.
        /// </summary>
        private void AddTreeListWithModel(IEnumerable<TreeListComboRow> model, MELMELIA.Collections.IndexedProperty<int, IComparer<string>>? columnSorters = null)
        {
            TreeListComboGroupMember list = AddTreeList();
            var origReselect = list.ReSelectOnAddRemove;
            list.ReSelectOnAddRemove = false;
            list.Model = model;
            list.Name = model.First().Name;
            list.ReSelectOnAddRemove = origReselect;

            if (columnSorters != null)
                list.ColumnSorters = columnSorters;

            // Adding a member clears the group-wide selection.
            this.SelectedItems.Clear();

            using (list.GetUpdater())
                list.ResizeColumns(false);
        }

        /// <summary>
        /// Same steps as AddTreeListWithModel, but the member is filled from a single node.
        /// </summary>
        private void AddTreeListFromNode(TreeListItem tli)
        {
            TreeListComboGroupMember list = AddTreeList();
            list.AddNode(tli);

            this.SelectedItems.Clear();

            using (list.GetUpdater())
                list.ResizeColumns(false);
        }

        /// <summary>
        /// Creates a headerless, owner-drawn, non-scrolling member, copying this group's settings,
        /// and wires its events back to the group. Members do not scroll themselves; the outer
        /// panel scrolls the whole table.
        /// </summary>
        private TreeListComboGroupMember AddTreeList()
        {
            var list = new TreeListComboGroupMember()
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                ColumnSortingEnabled = false,
                BorderStyle = BorderStyle.None,
                FullRowSelect = true,
                HeaderStyle = ColumnHeaderStyle.None,
                HideSelection = true,
                Margin = new Padding(0, 0, 0, 0),
                Scrollable = false,
                ShowItemToolTips = m_showToolTips,
                Tag = Tag,
                TreeListComboGroup = this,
                UseCompatibleStateImageBehavior = m_useCompatibleStateImageBehavior,
                UserResizableCells = m_userResizableCells,
                View = m_view,
                OwnerDraw = true
            };

            if (m_collapsedHeaderFont != null)
                list.CollapsedHeaderFont = m_collapsedHeaderFont;

            if (m_expandedHeaderFont != null)
                list.ExpandedHeaderFont = m_expandedHeaderFont;

            list.DoubleClick += TreeList_DoubleClick;
            list.ItemDrag += TreeList_ItemDrag;
            list.MouseDoubleClick += TreeList_MouseDoubleClick;
            list.MouseWheel += TreeList_MouseWheel;
            list.ExpandedStateChanged += TreeList_ExpandedStateChanged;
            list.ExpandedStateChanging += TreeList_ExpandedStateChanging;

            if (m_dataDisplayInformation != null)
                list.DataDisplayInformation = m_dataDisplayInformation;

            // Places the member in column 0 at the next free row.
            m_tableLayoutPanel.Controls.Add(list, 0, m_panelRowCount);

            // Reuses an existing row style and sets it to AutoSize when one is present; otherwise
            // a new AutoSize style is added. Either way the row grows with the member's height.
            if (m_tableLayoutPanel.RowStyles.Count <= m_panelRowCount)
                m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            else
                m_tableLayoutPanel.RowStyles[m_panelRowCount].SizeType = SizeType.AutoSize;

            m_panelRowCount += 1;
            m_treeLists.Add(list);

            return list;
        }

        /// <summary>
        /// These three handlers re-raise the member event with the group as sender.
        /// </summary>
        private void TreeList_DoubleClick(object sender, EventArgs e) => DoubleClick?.Invoke(this, e);

        private void TreeList_ItemDrag(object sender, ItemDragEventArgs e) => ItemDrag?.Invoke(this, e);

        private void TreeList_MouseDoubleClick(object sender, MouseEventArgs e) => MouseDoubleClick?.Invoke(this, e);

        /// <summary>
        /// Members are not scrollable, so the wheel moves the outer panel instead. With the
        /// position at Y -300 (scrolled 300) and a Delta of 120, y becomes -180 and the panel is
        /// set to 180, which scrolls up by 120.
        /// </summary>
        private void TreeList_MouseWheel(object sender, MouseEventArgs e)
        {
            int y = m_panel.AutoScrollPosition.Y + e.Delta;
            int x = m_panel.AutoScrollPosition.X;

            m_panel.AutoScrollPosition = new Point(-x, -y);
        }

        /// <summary>
        /// A node overflows when it has more sub-nodes than it may display. Only the first item of
        /// each non-empty member is checked.
        /// </summary>
        private IEnumerable<TreeListItem> GetOverflowingNodes() => FirstNodesFromTrees.Where(t => t.SubNodeCount > t.MaximumDisplayCount);

        private IEnumerable<TreeListItem> FirstNodesFromTrees => m_treeLists.Where(t => t.Items.Count > 0).Select(t => (TreeListItem)t.Items[0]);

        /// <summary>
        /// Runs before a collapsed node with sub-nodes expands, and sets how many of its sub-nodes
        /// may show. Drawing stays suspended until TreeList_ExpandedStateChanged. If every sub-node
        /// fits, the method returns early and leaves the node's limit unchanged.
        /// </summary>
        private void TreeList_ExpandedStateChanging(object sender, TreeListComboEventArgs e)
        {
            TreeListCombo list = (sender as TreeListCombo)!;

            if (!e.Item.GotSubNodes || e.Item.Expanded)
                return;
            
            m_currentSuspend?.Dispose();
            m_currentSuspend = new SuspendDraw(this, true, false, true);

            int spaceAvailableForSubNodes = GetExtraHeightAvailableForUpdatingMaximumDisplayCount(e.Item);
            // Converts the free height into a row count using the expanding node's own row height.
            int maxDisplayCount = spaceAvailableForSubNodes / e.Item.Bounds.Height;

            if (maxDisplayCount >= e.Item.SubNodeCount)
                return;
            else if (maxDisplayCount < MinimumSubNodesDisplayedOnExpanding)
            {
                int displayDifference = MinimumSubNodesDisplayedOnExpanding - maxDisplayCount;

                IEnumerable<TreeListItem> previousItems = GetOverflowingNodes()
                    .OrderByDescending(x => x.MaximumDisplayCount)
                    .Concat(FirstNodesFromTrees.OrderByDescending(s => s.SubNodeCount));

                int difference = 0;

                // With 30 rows fitting, the shortfall is 70. A node with limit 50 gives up 48, and
                // a node with limit 40 gives up min(38, 22) = 22. The next pass sees 70 collected
                // and sets the expanding node to 100.
                foreach (var item in previousItems)
                {
                    if (difference >= displayDifference)
                    {
                        maxDisplayCount = MinimumSubNodesDisplayedOnExpanding;
                        break;
                    }
                    else if (item != e.Item && item.MaximumDisplayCount > MinimumSubNodesInGroup)
                    {
                        int reduction = Math.Min(item.MaximumDisplayCount - MinimumSubNodesInGroup, displayDifference - difference);

                        item.MaximumDisplayCount -= reduction;
                        difference += reduction;
                    }
                }
            }

            e.Item.MaximumDisplayCount = maxDisplayCount;
        }

        /// <summary>
        /// Recomputes every first node's display limit after an expand or collapse, then refreshes
        /// the banner. Collapsed nodes get an unlimited count.
        /// </summary>
        internal void RedistributeOverflowingNodes()
        {
            if (m_treeLists.Count == 0)
            {
                this.m_tooManyItemsBanner.Visible = false;
                return;
            }

            var verySmallestItem = m_treeLists[0].Items[0];
            // When something already overflows, nodes with the fewest sub-nodes are handled first.
            // Otherwise the nodes with the most sub-nodes go first.
            IOrderedEnumerable<TreeListItem> nodes = GetOverflowingNodes().Any() ? FirstNodesFromTrees.OrderBy(i => i.SubNodeCount) : FirstNodesFromTrees.OrderByDescending(i => i.SubNodeCount);

            foreach (TreeListItem item in nodes)
            {
                if (!item.Expanded)
                {
                    item.MaximumDisplayCount = int.MaxValue;
                    continue;
                }

                int spaceAvailableForSubNodes = GetExtraHeightAvailableForUpdatingMaximumDisplayCount(item);

                // With no free height, the limit is lifted only for a node whose sub-nodes already
                // all fit.
                if (spaceAvailableForSubNodes == 0)
                {
                    if (item.SubNodeCount <= item.MaximumDisplayCount)
                        item.MaximumDisplayCount = int.MaxValue;

                    continue;
                }

                // Together these lines compute floor division. For example, with -25 px and 10 px
                // rows, division gives -2 with a remainder of -5, and the decrement turns it into
                // -3 rows.
                int extraParts = spaceAvailableForSubNodes % verySmallestItem.Bounds.Height;
                int spaceAvailableForNewIndividual = spaceAvailableForSubNodes / verySmallestItem.Bounds.Height;

                if (spaceAvailableForNewIndividual < 0 && extraParts != 0)
                    spaceAvailableForNewIndividual--;

                // The new limit is the rows shown now plus the rows that fit, or minus the rows
                // that do not. Math.Max keeps at least two visible.
                int previousAvailableIndividual = Math.Min(item.SubNodeCount, item.MaximumDisplayCount);
                int newAvailableIndividual = previousAvailableIndividual + spaceAvailableForNewIndividual;

                item.MaximumDisplayCount = Math.Max(newAvailableIndividual, 2);
            }

            UpdateTooManyItemsBanner();
        }

        /// <summary>
        /// Hides the banner when nothing overflows. Otherwise the first CollapsedName entry of each
        /// overflowing node is passed to StringJoin with ", " and " and " as separators and placed
        /// in the message.
        /// </summary>
        private void UpdateTooManyItemsBanner()
        {
            var tooManyItemsDisplayed = GetOverflowingNodes().ToList();

            if (tooManyItemsDisplayed.Count == 0)
            {
                this.m_tooManyItemsBanner.Visible = false;
                return;
            }

            var names = tooManyItemsDisplayed.Select(k => k.CollapsedName[0]).StringJoin(", ", " and ");

            this.m_tooManyItemsBanner.Text = String.Format(TooManyItemsToDisplayMessage, names);
            this.m_tooManyItemsBanner.Visible = true;
        }

        /// <summary>
        /// Returns the height in pixels that an item's hidden sub-nodes may use: all of them when
        /// collapsed, or those beyond the limit when expanded. Every row is measured with the first
        /// item's height. The result is then capped, and the caps can make it zero or negative.
        /// </summary>
        private int GetExtraHeightAvailableForUpdatingMaximumDisplayCount(TreeListItem item)
        {
            var lastTreeList = (this.m_treeLists[this.m_treeLists.Count - 1]);
            var firstItem = m_treeLists[0].Items[0];

            int totalItemCount = item.Expanded ? Math.Max(item.SubNodeCount - item.MaximumDisplayCount, 0) : item.SubNodeCount;
            int spaceRequired = firstItem.Bounds.Height * totalItemCount;

            int totalSpaceRequired = m_treeLists.Sum(t => t.Items.Count * firstItem.Bounds.Height);

            int spaceAvailable = spaceRequired;

            // Example with 20 px rows: 5000 hidden sub-nodes need 100000 px, and 1000 rows across
            // all members make 20000. If the item is not in the last member and that member is
            // 4000 px high, 16000 + 100000 passes short.MaxValue, so the result becomes 32767 -
            // 16000 = 16767.
            if (item.TreeList != lastTreeList && (totalSpaceRequired - lastTreeList.Height + spaceRequired) >= short.MaxValue)
                spaceAvailable = Math.Min(spaceAvailable, 32767 - (totalSpaceRequired - lastTreeList.Height));

            // Continuing the example, 120000 reaches 65535, so the result is capped at 45535, and
            // 16767 stays. The member's own rows are then checked the same way.
            if (spaceRequired + totalSpaceRequired >= 65535)
                spaceAvailable = Math.Min(spaceAvailable, 65535 - totalSpaceRequired);

            var listItemSpace = item.TreeList.Items.Count * firstItem.Bounds.Height;

            if (spaceRequired + listItemSpace >= 65535)
                spaceAvailable = Math.Min(spaceAvailable, 65535 - listItemSpace);

            return spaceAvailable;
        }

        /// <summary>
        /// After the state change, overflow limits are redistributed and the sender's selected
        /// items are added back to the snapshot. The draw suspension opened in the changing handler
        /// ends here, and the event is re-raised with the member as sender.
        /// </summary>
        private void TreeList_ExpandedStateChanged(object sender, TreeListComboEventArgs e)
        {
            var list = sender as TreeListCombo;

            if (sender != null)
            {
                RedistributeOverflowingNodes();

                foreach (TreeListItem item in list!.Items)
                {
                    if (item.Selected)
                        m_currentSelectedItems.Add(item);
                }
            }

            m_currentSuspend?.Dispose();
	        m_currentSuspend = null;

	        TreeListComboExpandedStateChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Maps a screen point into the table and returns the member under it, or null when the
        /// point is not on a member.
        /// </summary>
        private TreeListComboGroupMember? GetTreeListAtPoint(Point screenCoords)
        {
            Point tablePoint = m_tableLayoutPanel.PointToClient(screenCoords);
            return m_tableLayoutPanel.GetChildAtPoint(tablePoint) as TreeListComboGroupMember;
        }

        /// <summary>
        /// Clears the selection and selects every item between FirstClickedItem and curItem by flat
        /// index, inclusive. An anchor at 3 and a click at 7 select 3..7; a click at 1 selects
        /// 1..3. With no anchor, it selects only curItem, makes it the anchor and returns false.
        /// </summary>
        private bool SelectRange(TreeListItem curItem)
        {
            ClearSelection();

            if (FirstClickedItem == null)
            {
                FirstClickedItem = LastClickedItem = curItem;
                curItem.Selected = true;

                return false;
            }

            int curIndex = GetItemIndex(curItem);
            int prevIndex = GetItemIndex(FirstClickedItem);

            int min = Math.Min(curIndex, prevIndex);
            int max = Math.Max(curIndex, prevIndex);

            if (min > -1 && max > -1)
            {
                for (int i = min; i <= max; i++)
                    this.GetItemAtIndex(i).Selected = true;
            }

            LastClickedItem = curItem;

            return true;
        }

        /// <summary>
        /// Copies the selected items in flat-index order as text. Sub-item texts are separated by
        /// tabs and rows by "\n", with no trailing newline. Nothing happens when the selection is
        /// empty.
        /// </summary>
        private void AddSelectionToClipBoard()
        {
            if (SelectedItems.Count > 0)
            {
                List<TreeListItem> selItems = new List<TreeListItem>(SelectedItems.OrderBy(x => GetItemIndex(x)));

                StringBuilder clipBoardContents = new StringBuilder();

                for (int i = 0; i < selItems.Count; i++)
                {
                    TreeListItem item = selItems[i];

                    for (int j = 0; j < item.SubItems.Count; j++)
                    {
                        clipBoardContents.Append(item.SubItems[j].Text);

                        if (j != item.SubItems.Count - 1)
                            clipBoardContents.Append("\t");
                    }

                    if (i != selItems.Count - 1)
                        clipBoardContents.Append("\n");
                }

                ClipboardUtils.Clear();
                ClipboardUtils.SetText(clipBoardContents.ToString());
            }
        }

        /// <summary>
        /// Finishes a press on an already selected item: the selection shrinks to the last clicked
        /// item. The handler then unsubscribes itself, so it runs once for each such press.
        /// </summary>
        private void ChangeSelectionOnMouseUp(object sender, MouseEventArgs e)
        {
            TreeListItem? lastClickedItem = LastClickedItem;

            ClearSelection();

            if (lastClickedItem != null)
            {
                lastClickedItem.Selected = true;
                FirstClickedItem = LastClickedItem = lastClickedItem;

                OnSelectionChangeCompleted();
            }

            if (sender is TreeListCombo tlc)
                tlc.MouseUp -= ChangeSelectionOnMouseUp;
        }

        /// <summary>
        /// Without Ctrl, the anchors are first taken from the focused item; if the focused list has
        /// no focused item, the first item is focused. At the top of the list the method returns
        /// without raising SelectionChangeCompleted.
        /// </summary>
        private void HandleUpKeyPressed()
        {
            if (ModifierKeys != Keys.Control)
            {
                if (FirstClickedItem == null || LastClickedItem == null)
                {
                    if (FocusedTreeList != null)
                    {
                        if (FocusedTreeList.FocusedItem == null)
                            FocusItem(Items[0]);

                        FirstClickedItem = LastClickedItem = (TreeListItem?)FocusedTreeList?.FocusedItem;
                    }
                }

                int lastItemIndex = GetItemIndex(LastClickedItem!);
                int firstItemIndex = GetItemIndex(FirstClickedItem!);

                if (lastItemIndex <= 0)
                    return;

                TreeListItem item = Items[lastItemIndex - 1];

                // Shift+Up with the anchor above the last item shrinks the range: anchor 5 and
                // last 8 deselect 8 and make 7 the last. Otherwise the range grows upward: anchor
                // 5 and last 5 select 4 and make it the last, so 4..5 stay selected.
                if (ModifierKeys == Keys.Shift)
                {
                    if (firstItemIndex < lastItemIndex)
                    {
                        this.FocusItem(item);
                        LastClickedItem!.Selected = false;
                        m_currentSelectedItems.Remove(LastClickedItem!);
                        LastClickedItem = item;
                        this.EnsureVisible(item);
                    }
                    else
                    {
                        if (FirstClickedItem == LastClickedItem)
                        {
                            ClearSelection();
                            LastClickedItem!.Selected = true;
                        }

                        item.Selected = true;
                        LastClickedItem = item;
                        FocusItem(item);
                        EnsureVisible(item);
                    }
                }
                else
                {
                    this.ClearSelection();
                    FirstClickedItem = LastClickedItem = item;
                    item.Selected = true;

                    item.TreeList.Focus();
                    item.Focused = true;
                    EnsureVisible(item);
                }
            }
            else
            {
                // With Ctrl, only focus moves up one item, starting from LastFocusedItem or from
                // the focused list's focused item. The selection is left alone.
                int? focusedIndex = null;

                if (LastFocusedItem != null)
                    focusedIndex = GetItemIndex(LastFocusedItem);
                else if (FocusedTreeList != null && FocusedTreeList.FocusedItem != null)
                    focusedIndex = GetItemIndex((TreeListItem)FocusedTreeList.FocusedItem);

                if (focusedIndex != null)
                {
                    if (focusedIndex <= 0)
                        return;

                    TreeListItem item = this.Items[focusedIndex.Value - 1];
                    FocusItem(item);
                }
            }

            OnSelectionChangeCompleted();
        }

        /// <summary>
        /// Mirrors HandleUpKeyPressed. An unfocused list gets its last item focused, and the bottom
        /// of the list ends the method early.
        /// </summary>
        private void HandleDownKeyPressed()
        {
            if (ModifierKeys != Keys.Control)
            {
                if (FirstClickedItem == null || LastClickedItem == null)
                {
                    if (FocusedTreeList != null)
                    {
                        if (FocusedTreeList.FocusedItem == null)
                            FocusItem(Items[Items.Count - 1]);

                        FirstClickedItem = LastClickedItem = (TreeListItem?)FocusedTreeList?.FocusedItem;
                    }
                }

                int lastItemIndex = GetItemIndex(LastClickedItem!);
                int firstItemIndex = GetItemIndex(FirstClickedItem!);

                if (lastItemIndex >= Items.Count - 1)
                    return;

                TreeListItem item = Items[lastItemIndex + 1];

                if (ModifierKeys == Keys.Shift)
                {
                    // With the anchor at or above the last item, Shift+Down grows the range
                    // downward. With the anchor below, it deselects the last item and moves up
                    // toward the anchor.
                    if (firstItemIndex <= lastItemIndex)
                    {
                        if (FirstClickedItem == LastClickedItem)
                        {
                            ClearSelection();
                            LastClickedItem!.Selected = true;
                        }

                        item.Selected = true;
                        LastClickedItem = item;

                        FocusItem(item);
                        EnsureVisible(item);
                    }
                    else
                    {
                        FocusItem(item);
                        LastClickedItem!.Selected = false;
                        m_currentSelectedItems.Remove(LastClickedItem!);
                        LastClickedItem = item;
                        EnsureVisible(item);
                    }

                }
                else
                {
                    ClearSelection();
                    FirstClickedItem = LastClickedItem = item;
                    item.Selected = true;

                    FocusItem(item);
                    EnsureVisible(item);
                }
            }
            else
            {
                int? focusedIndex = null;

                if (LastFocusedItem != null)
                    focusedIndex = GetItemIndex(LastFocusedItem);
                else if (FocusedTreeList != null && FocusedTreeList.FocusedItem != null)
                    focusedIndex = GetItemIndex((TreeListItem)FocusedTreeList.FocusedItem);

                if (focusedIndex != null)
                {
                    if (focusedIndex >= Items.Count - 1)
                        return;

                    TreeListItem item = Items[focusedIndex.Value + 1];
                    FocusItem(item);
                }
            }

            OnSelectionChangeCompleted();
        }

        /// <summary>
        /// Focuses the item's list and the item, then removes focus from any focused item in the
        /// other members, so at most one item in the group appears focused.
        /// </summary>
        private void FocusItem(TreeListItem item)
        {
            item.TreeList!.Focus();
            item.Focused = true;

            foreach (TreeListComboGroupMember list in m_treeLists)
            {
                if (list != item.TreeList && list.FocusedItem != null)
                    list.FocusedItem.Focused = false;
            }
        }

        /// <summary>
        /// An item's position in the table is its list's Y plus its bounds. Lists placed at or
        /// beyond short.MaxValue count as not visible with offset 0, so EnsureVisible scrolls by
        /// nothing. A positive offset scrolls down and a negative one scrolls up.
        /// </summary>
        private bool IsItemVisible(TreeListItem item, out int offset)
        {
            offset = 0;

            Point point = item.TreeList!.Location;

            if (point.Y >= short.MaxValue)
                return false;

            int bottomItemLocation = point.Y + item.Bounds.Bottom;
            int topItemLocation = point.Y + item.Bounds.Top;

            int scrollY = -m_panel.AutoScrollPosition.Y;

            // With the panel 300 px high and scrolled 100, an item with its bottom at 470 gives
            // 370 > 300, so the offset is 470 - 300 - 100 = 70.
            if (bottomItemLocation - scrollY > m_panel.Height)
            {
                offset = bottomItemLocation - m_panel.Height - scrollY;
                return false;
            }
            else if (topItemLocation - scrollY < 0)
            {
                offset = topItemLocation - scrollY;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records the focused item, rebuilds the snapshot from all members without duplicates, and
        /// then raises SelectionChangeCompleted. Handlers therefore see an up-to-date
        /// CurrentSelectedItems.
        /// </summary>
        protected void OnSelectionChangeCompleted()
        {
            if (FocusedTreeList != null)
                LastFocusedItem = FocusedTreeList.FocusedItem as TreeListItem;

            m_currentSelectedItems.Clear();

            foreach (TreeListItem item in SelectedItems)
            {
                if (!m_currentSelectedItems.Contains(item))
                    m_currentSelectedItems.Add(item);
            }

            SelectionChangeCompleted?.Invoke();
        }

        /// <summary>
        /// Adds the item counts of all earlier members to the item's own index. With members of 4
        /// and 6 items, index 2 in the second member becomes 6. An item whose list is not a member
        /// gets IndexOf -1 and keeps its own index.
        /// </summary>
        private int GetItemIndex(TreeListItem item)
        {
            int itemIndex = item.Index;

            TreeListComboGroupMember? list = item.TreeList as TreeListComboGroupMember;
            int listIndex = m_treeLists.IndexOf(list!);

            if (listIndex > 0)
            {
                for (int i = 0; i < listIndex; i++)
                    itemIndex += m_treeLists[i].Items.Count;
            }

            return itemIndex;
        }

        /// <summary>
        /// Inverse of GetItemIndex: skips whole members until the index falls inside one. With
        /// counts 4 and 6, index 6 maps to index 2 in the second member. Empty members are skipped,
        /// and an index past the last item throws.
        /// </summary>
        private TreeListItem GetItemAtIndex(int index)
        {
            int itemsBefore = 0;
            int treeListIndex = 0;
            int treeListCount = m_treeLists[0].Items.Count;

            while (itemsBefore + treeListCount <= index)
            {
                itemsBefore += treeListCount;
                treeListIndex++;
                treeListCount = m_treeLists[treeListIndex].Items.Count;
            }

            return (TreeListItem)m_treeLists[treeListIndex].Items[index - itemsBefore];
        }

        /// <summary>
        /// Standard designer disposal of the components container, followed by the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the scrolling panel, which fills the control, and the banner docked at the top,
        /// which starts hidden. The table auto-sizes with its members, so the panel's scroll range
        /// follows the height of the table.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panel = new TreeListComboGroupPanel(this);
            this.m_tableLayoutPanel = new TableLayoutPanel();
            this.m_panel.SuspendLayout();
            this.m_tooManyItemsBanner = new BannerPanel();
            this.SuspendLayout();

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

            this.m_tooManyItemsBanner.AutoSize = true;
            this.m_tooManyItemsBanner.Dock = DockStyle.Top;
            this.m_tooManyItemsBanner.Location = new Point(0, 0);
            this.m_tooManyItemsBanner.Name = "m_tooManyItemsBanner";
            this.m_tooManyItemsBanner.Size = new Size(150, 33);
            this.m_tooManyItemsBanner.TabIndex = 0;
            this.m_tooManyItemsBanner.Text = "Too many items to display";
            this.m_tooManyItemsBanner.Visible = false;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_tooManyItemsBanner);
            this.Margin = new Padding(0);
            this.Name = "TreeListComboGroup";
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
