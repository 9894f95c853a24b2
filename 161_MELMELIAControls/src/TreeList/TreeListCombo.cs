/*
 * Shows hierarchical rows in a details-mode list view as expandable tree nodes. Setting Model
 * turns each TreeListComboRow or TreeListComboTable into a TreeListItem through PopulateVisitor
 * and adds them in one batch. UpdateRows merges changed rows by name, and each added item gets
 * enough blank columns and a plus/minus image. Sorting builds a Sorter from the ExpandAndSortData
 * stored in DataDisplayInformation, which also records each node's expanded state. Clicks on a
 * row's first-column image and Left/Right keys toggle nodes, and the updater objects suspend
 * drawing, sorting and reselection around batch changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Win32;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Properties;
using ListView = System.Windows.Forms.ListView;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>
    /// Because this class is abstract, these attributes point design-time type description at
    /// ConcreteTreeListCombo, declared further down.
    /// </summary>
    [ConcreteClass(typeof(ConcreteTreeListCombo))]
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    public abstract class TreeListCombo : Lists.MELMELIAListView
    {
        /// <summary>
        /// These indices must match the order in which GetImageList adds images to SmallImageList.
        /// </summary>
        internal const int IMAGE_COLLAPSED    = 0;
        internal const int IMAGE_EXPANDED     = 1;
        internal const int IMAGE_SUBITEM      = 2;
        internal const int IMAGE_LASTSUBITEM  = 3;
        internal const int IMAGE_NOSUBITEM    = 4;

        /// <summary>
        /// Filled by OnSelectionChangeCompleted and emptied by ClearSelection, which first
        /// deselects every item held here.
        /// </summary>
        protected readonly List<TreeListItem> m_previousSelectedItems = new List<TreeListItem>();

        private Font m_expandedHeaderFont;
        /// <summary>
        /// A bold copy of Font, rebuilt in OnFontChanged, used when no explicit expanded header
        /// font is set.
        /// </summary>
        private Font m_defaultExpandedHeaderFont;
        /// <summary>
        /// Null colour fields mean "follow the control's BackColor or ForeColor", so unset values
        /// track later changes to those.
        /// </summary>
        private Color? m_expandedHeaderBackColor;
        private Color? m_expandedHeaderForeColor;

        private Font m_collapsedHeaderFont;
        private Color? m_collapsedHeaderBackColor;
        private Color? m_collapsedHeaderForeColor;

        private IContainer components;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract IDisplayDataCollection DataDisplayInformation { get; set; }

        public event Action SelectionChangeCompleted;

        public TreeListItem LastClickedItem { get; set; }
        public TreeListItem FirstClickedItem { get; set; }

        [Browsable(true)]
        [Category("Appearance")]
        public Font ExpandedHeaderFont
        {
            get { return m_expandedHeaderFont ?? m_defaultExpandedHeaderFont; }
            set { m_expandedHeaderFont = value; }
        }

        /// <summary>
        /// The designer finds ShouldSerializeX and ResetX by naming convention. A font equal to the
        /// bold default is not persisted even when it was set explicitly.
        /// </summary>
        private bool ShouldSerializeExpandedHeaderFont()  
        {
             return m_expandedHeaderFont != null && !m_expandedHeaderFont.Equals(m_defaultExpandedHeaderFont);
        }

        private void ResetExpandedHeaderFont()
        {
            // Clearing the field makes the getter fall back to the bold default again.
            m_expandedHeaderFont = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color ExpandedHeaderBackColor
        {
            get { return m_expandedHeaderBackColor ?? BackColor; }
            set { m_expandedHeaderBackColor = value; }
        }

        private bool ShouldSerializeExpandedHeaderBackColor()
        {
            // For example, with BackColor White, setting this to White is not written out, while
            // Gray is.
            return (m_expandedHeaderBackColor.HasValue && m_expandedHeaderBackColor != BackColor);
        }

        private void ResetExpandedHeaderBackColor()
        {
            m_expandedHeaderBackColor = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color ExpandedHeaderForeColor
        {
            get { return m_expandedHeaderForeColor ?? ForeColor; }
            set { m_expandedHeaderForeColor = value; }
        }

        private bool ShouldSerializeExpandedHeaderForeColor()
        {
            return (m_expandedHeaderForeColor.HasValue && m_expandedHeaderForeColor != ForeColor);
        }

        private void ResetExpandedHeaderForeColor()
        {
            m_expandedHeaderForeColor = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Font CollapsedHeaderFont
        {
            // Unlike the expanded header font, the collapsed one falls back to the plain control
            // Font.
            get { return m_collapsedHeaderFont ?? Font; }
            set { m_collapsedHeaderFont = value; }
        }

        private bool ShouldSerializeCollapsedHeaderFont()
        {
            return m_collapsedHeaderFont != null && !m_collapsedHeaderFont.Equals(Font);
        }

        private void ResetCollapsedHeaderFont()
        {
            m_collapsedHeaderFont = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color CollapsedHeaderBackColor
        {
            get { return m_collapsedHeaderBackColor ?? BackColor; }
            set { m_collapsedHeaderBackColor = value; }
        }

        private bool ShouldSerializeCollapsedHeaderBackColor()
        {
            return (m_collapsedHeaderBackColor.HasValue && m_collapsedHeaderBackColor != BackColor);
        }

        private void ResetCollapsedHeaderBackColor()
        {
            m_collapsedHeaderBackColor = null;
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color CollapsedHeaderForeColor
        {
            get { return m_collapsedHeaderForeColor ?? ForeColor; }
            set { m_collapsedHeaderForeColor = value; }
        }

        private bool ShouldSerializeCollapsedHeaderForeColor()
        {
            return (m_collapsedHeaderForeColor.HasValue && m_collapsedHeaderForeColor != ForeColor);
        }

        private void ResetCollapsedHeaderForeColor()
        {
            m_collapsedHeaderForeColor = null;
        }

        /// <summary>
        /// Source rows in display order. UpdateRows finds rows here by position through GetIndexOf.
        /// </summary>
        private List<TreeListComboRow> m_model = new List<TreeListComboRow>();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IEnumerable<TreeListComboRow> Model
        {
            get { return m_model; }
            set
            {
                // Existing items are cleared and the display information dropped before any new
                // rows are built.
                Items.Clear();
                DataDisplayInformation = null;
                if (value != null)
                {
                    // ToList copies the sequence into a new list, so later changes to the caller's
                    // collection do not change the model.
                    m_model = value.ToList();
                    //Set the DataDisplayInformation before adding rows.
                    var toAdd = new List<TreeListItem>(m_model.Count);
                    // Only top-level items reach the callback. Tables build their nested items
                    // inside CreateTable.
                    var visitor = new PopulateVisitor(x => toAdd.Add(x));
                    m_model.ForEach(e => e.Accept(visitor));
                    AddNodes(toAdd);
                }
                else
                {
                    // A null model leaves the list empty, because Items was already cleared above.
                    m_model = new List<TreeListComboRow>();
                }
            }
        }

        /// <summary>
        /// Merges rows by Name inside both a ControlUpdater and a GetUpdater scope, so reselection
        /// and the sorter stay off until the end. A row with an unknown name is appended, and a
        /// known one replaces its model entry. If a displayed item with the same Name exists, it
        /// takes the new content including subnodes and keeps its place; otherwise the new item is
        /// added.
        /// </summary>
        public void UpdateRows(IEnumerable<TreeListComboRow> updatedRows)
        {
            using (new ControlUpdater())
            using (GetUpdater())
            {
                foreach (var row in updatedRows)
                {
                    var index = GetIndexOf(row.Name);
                    if (index < 0)
                    {
                        m_model.Add(row);
                        // After appending, index points at the new last slot, so the shared
                        // assignment below serves both cases.
                        index = m_model.Count - 1;
                    }
                    m_model[index] = row;
                    var visitor = new PopulateVisitor(item =>
                    {
                        var displayedItem = Items.FirstOrDefault(lvi => lvi.Name == item.Name) as TreeListItem;
                        if (displayedItem != null)
                        {
                            displayedItem.CopyFromWithSubnodes(item);
                            // Switching to the displayed item makes the column and image updates
                            // below apply to the item actually in the list.
                            item = displayedItem;
                        }
                        else
                        {
                            Items.Add(item);
                        }
                        IncreaseColumnsIfNecessary(item);
                        SetItemImage(item);
                    });
                    m_model[index].Accept(visitor);
                }
            }
        }

        /// <summary>
        /// Linear scan by ordinal string equality. It returns the first match, so with duplicate
        /// names only the earliest row is ever updated, and it returns -1 when no row matches.
        /// </summary>
        private int GetIndexOf(string name)
        {
            var i = 0;
            foreach (var row in m_model)
            {
                if (row.Name == name)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }

        /// <summary>
        /// Scope object for batch changes: construction calls BeginUpdate, saves the current sorter
        /// and can clear it and ReSelectOnAddRemove, and Dispose restores them and calls EndUpdate.
        /// </summary>
        private class TreeListComboUpdater : IDisposable
        {
            private readonly TreeListCombo m_treeList;
            /// <summary>
            /// Has a value only when reselection was disabled, which tells EndUpdate whether there
            /// is anything to restore.
            /// </summary>
            private bool? m_reselectOnAddRemoveBackup;
            private readonly bool m_removeSorter;
            private IComparer m_sorter;
            private bool m_isDisposed;

            internal TreeListComboUpdater(TreeListCombo tlc, bool disableReselect, bool removeSorter)
            {
                m_treeList = tlc;
                m_removeSorter = removeSorter;
                BeginUpdate(disableReselect);
            }

            public void Dispose()
            {
                Dispose(true);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!m_isDisposed)
                {
                    if (disposing)
                    {
                        EndUpdate();
                    }
                }
                // The flag makes repeated Dispose calls do nothing, so EndUpdate pairs with
                // exactly one BeginUpdate.
                m_isDisposed = true;
            }

            private void BeginUpdate(bool disableReselect)
            {
                m_treeList.BeginUpdate();
                // The sorter is saved even when it is not removed, but it is only put back when
                // removeSorter was set.
                m_sorter = m_treeList.ListViewItemSorter;
                if (m_removeSorter)
                {
                    m_treeList.ListViewItemSorter = null;
                }
                if (disableReselect)
                {
                    m_reselectOnAddRemoveBackup = m_treeList.ReSelectOnAddRemove;
                    m_treeList.ReSelectOnAddRemove = false;
                }
            }

            private void EndUpdate()
            {
                if (m_reselectOnAddRemoveBackup.HasValue)
                {
                    m_treeList.ReSelectOnAddRemove = m_reselectOnAddRemoveBackup.Value;
                }
                // The saved sorter is restored only if nothing installed a new one during the
                // scope, so a SetSortData call inside the scope wins.
                if (m_removeSorter && m_treeList.ListViewItemSorter == null)
                {
                    m_treeList.ListViewItemSorter = m_sorter;
                }
                m_treeList.EndUpdate();
            }
        }

        public override IDisposable GetUpdater()
        {
            // Defaults to disabling reselection and removing the sorter. AddNodes and InsertNode
            // pass false to keep reselection active.
            return GetUpdater(true);
        }

        public IDisposable GetUpdater(bool disableReselect)
        {
            return GetUpdater(disableReselect, true);
        }

        public IDisposable GetUpdater(bool disableReselect, bool removeSorter)
        {
            return new TreeListComboUpdater(this, disableReselect, removeSorter);
        }

        public TreeListItem GetItemAt(int x, int y)
        {
            // Returns null when the hit item is not a TreeListItem.
            return base.GetItemAt(x, y) as TreeListItem;
        }

        /// <summary>
        /// Per-column string comparers, looked up by column index as the default in SetSortData and
        /// passed explicitly by SortItemByColumn.
        /// </summary>
        public IndexedProperty<int, IComparer<string>> ColumnSorters = ColumnSortersFactory.Create();

        /// <summary>
        /// Comparer installed as ListViewItemSorter. It wraps a TreeListComboSorter for the primary
        /// and secondary columns and directions, plus the item named by the sort data's Key.
        /// </summary>
        private class Sorter : IComparer
        {
            private readonly ExpandAndSortData m_data;
            private readonly TreeListComboSorter m_sorter;
            private readonly TreeListItem m_node;
         
            public Sorter(ExpandAndSortData data, ListView.ListViewItemCollection col, IComparer<string> comparer1 = null, IComparer<string> comparer2 = null)
            {
                m_data = data;
                m_sorter = new TreeListComboSorter(new ListViewSortOrder(data.Column, data.Ascending, data.SecondaryColumn, data.SecondaryAscending), comparer1, comparer2);
                // The keyed node is resolved once here. If no item carries that name, m_node is
                // null when passed to CompareTo.
                m_node = FindNodeByName(col, m_data.Key);
            }

            public int Compare(object x, object y)
            {
                var item1 = x as TreeListItem;
                var item2 = y as TreeListItem;
                if (x == null || y == null)
                {
                    throw new ArgumentException();
                }

                // Ordering is delegated to TreeListItem.CompareTo with the sort data, keyed node
                // and column sorter. Null arguments throw ArgumentException before that.
                return item1.CompareTo(item2, m_data,m_node, m_sorter);
            }


            /// <summary>
            /// Returns the first item in collection order whose Name equals key, or null.
            /// </summary>
            private TreeListItem FindNodeByName(ListView.ListViewItemCollection col, string key)
            {
                foreach (var item in col)
                {
                    var tli = item as TreeListItem;
                    if (tli.Name == key)
                    {
                        return item as TreeListItem;
                    }
                }
                return null;
            }
        }

        public void SetSortData(string key, IComparer<string> sorter = null, bool clearAfterSorting = false)
        {
            // With no DataDisplayInformation the sort data is null, and the overload below then
            // leaves the current sorter unchanged.
            ExpandAndSortData sort = DataDisplayInformation?.GetExpandAndSortData(key);
            SetSortData(sort, sorter, clearAfterSorting);
        }

        /// <summary>
        /// Assigning ListViewItemSorter makes the ListView sort immediately. clearAfterSorting
        /// removes the sorter straight away, giving a one-time sort that later inserts do not
        /// follow. When CanSort is false, items keep their insertion order.
        /// </summary>
        public void SetSortData(ExpandAndSortData sort, IComparer<string> sorter = null, bool clearAfterSorting = false)
        {
            if (sort == null)
            {
                return;
            }

            if (sort.CanSort)
            {
                // The column's default comparer is used only when the caller passes none.
                var defaultSort = ColumnSorters[sort.Column];
                ListViewItemSorter = new Sorter(sort, Items, sorter ?? defaultSort);
                if (clearAfterSorting)
                {
                    ListViewItemSorter = null;
                }
            }
            else
            {
                ListViewItemSorter = null;
            }
        }

        public void AddNode(TreeListItem tli)
        {
            // Appending is an insert at index Items.Count.
            InsertNode(tli, Items.Count);
        }

        /// <summary>
        /// Adds a batch with reselection left on and the sorter removed until the scope ends. The
        /// sequence is enumerated once via ToArray. Columns and images are set up before AddRange,
        /// and expansion runs only after the items are in the list.
        /// </summary>
        public void AddNodes(IEnumerable<TreeListItem> items)
        {
            using (GetUpdater(false))
            {
                var itemsToAdd = items.ToArray();
                foreach (var item in itemsToAdd)
                {
                    IncreaseColumnsIfNecessary(item);
                    SetItemImage(item);
                }
                Items.AddRange(itemsToAdd, true);
                ExpandNodesOnAdd(itemsToAdd);
            }
        }

        /// <summary>
        /// Null is ignored, and index must be valid for Items.Insert, from 0 to Count. Only the
        /// expansion step runs inside the updater scope; the insert itself does not.
        /// </summary>
        public void InsertNode(TreeListItem tli, int index)
        {
            if (tli == null) return;

            IncreaseColumnsIfNecessary(tli);
            Items.Insert(index, tli);
            SetItemImage(tli);
            using (GetUpdater(false))
            {
                if (tli.ExpandOnAdd)
                {
                    tli.ExpandNode();
                }
                ExpandNodesOnAdd(tli.SubNodes);
            }
        }

        /// <summary>
        /// Deselects items remembered from earlier selection-complete calls as well as the current
        /// ones.
        /// </summary>
        public void ClearSelection()
        {
            foreach (var item in m_previousSelectedItems)
            {
                item.Selected = false;
            }
            m_previousSelectedItems.Clear();
            SelectedItems.Clear();
        }

        /// <summary>
        /// Adds to the existing selection without clearing it, then raises completion, which
        /// records these items as previously selected.
        /// </summary>
        public void SelectItems(IEnumerable<TreeListItem> items)
        {
            foreach (var item in items)
            {
                item.Selected = true;
            }
            OnSelectionChangeCompleted();
        }

        /// <summary>
        /// Depth-first, parent before children. Subnodes are visited even when their parent is not
        /// flagged ExpandOnAdd.
        /// </summary>
        private void ExpandNodesOnAdd(IEnumerable<TreeListItem> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.ExpandOnAdd)
                {
                    node.ExpandNode();
                }
                ExpandNodesOnAdd(node.SubNodes);
            }
        }

        public static void RefreshIcons(IEnumerable<TreeListItem> itemsToRefresh)
        {
            foreach (var item in itemsToRefresh)
            {
                item.RefreshIcon();
            }
        }

        public void RefreshIcons()
        {
            // OfType skips any entry that is not a TreeListItem.
            RefreshIcons(Items.OfType<TreeListItem>());
        }

        /// <summary>
        /// Expands every entry of Items together with its whole subtree.
        /// </summary>
        public void ExpandAllNodes()
        {
            foreach (TreeListItem item in Items)
            {
                ExpandNode(item);
            }
        }

        /// <summary>
        /// Expands the nodes of node.Hierarchy in the reverse of the order Hierarchy yields them,
        /// then scrolls node into view if asked.
        /// </summary>
        public void ExpandToNode(TreeListItem node, bool ensureVisible)
        {
            foreach (var n in node.Hierarchy.Reverse())
            {
                n.ExpandNode();
            }
            if (ensureVisible)
            {
                EnsureVisible(node.Index);
            }
        }

        /// <summary>
        /// Pre-order: a node opens before its children.
        /// </summary>
        public void ExpandNode(TreeListItem node)
        {
            node.ExpandNode();
            foreach (TreeListItem n in node.SubNodes)
            {
                ExpandNode(n);
            }
        }

        public void CollapseAllNodes()
        {
            foreach (TreeListItem item in Items)
            {
                CollapseNode(item);
            }
        }

        /// <summary>
        /// x and y are client coordinates. The result is true only over the first-column image of
        /// an item.
        /// </summary>
        public bool PlusMinusSignAtPoint(int x, int y)
        {
            return PlusMinusSignWasClicked(GetHitInfo(new Point(x, y)));
        }

        /// <summary>
        /// Post-order: the deepest nodes collapse first and the given node last.
        /// </summary>
        private void CollapseNode(TreeListItem node)
        {
            foreach (TreeListItem n in node.SubNodes)
            {
                CollapseNode(n);
            }
            node.CollapseNode();
        }

        /// <summary>
        /// Ensures Columns.Count is at least the longer of CollapsedName and ExpandedName for this
        /// item and all its subnodes. For example, with 3 columns, CollapsedName length 2 and
        /// ExpandedName length 5, two columns are added. Columns are never removed.
        /// </summary>
        private void IncreaseColumnsIfNecessary(TreeListItem tli)
        {
            var numColumnsToCreate = tli.CollapsedName.Length - Columns.Count;

            if ((tli.ExpandedName != null) && (tli.ExpandedName.Length > tli.CollapsedName.Length))
            {
                numColumnsToCreate = tli.ExpandedName.Length - Columns.Count;
            }

            if (numColumnsToCreate > 0)
            {
                AddColumns(numColumnsToCreate);
            }

            // Check all sub-nodes and create as many columns as we have nodes deep
            foreach (TreeListItem item in tli.SubNodes)
            {
                IncreaseColumnsIfNecessary(item);
            }
        }

        /// <summary>
        /// Public-facing construction installs the default sort, while ConcreteTreeListCombo passes
        /// false.
        /// </summary>
        protected TreeListCombo() : this(true)
        {
        }

        protected TreeListCombo(bool setDefaultSort)
        {
            // InitializeComponent runs first so the components container exists before anything
            // else can need it.
            InitializeComponent();
            DoubleBuffered = true;
            View = View.Details;

            FullRowSelect = true;
            GetImageList();
            // Builds the bold default so ExpandedHeaderFont returns a font from the start.
            UpdateDefaultExpandedHeaderFont();
            
            if (setDefaultSort)
            {
                // The instance exists only to obtain the default Key. SetSortData then looks that
                // key up through DataDisplayInformation, and nothing changes if that yields null.
                ExpandAndSortData sort = new ExpandAndSortData(null);
                SetSortData(sort.Key);
            }
        }

        /// <summary>
        /// Requires DataDisplayInformation to be set, since it is dereferenced without a null
        /// check. It applies the default sort first, then each node's stored expand state.
        /// </summary>
        protected void ResetByDisplayInformation()
        {
            var defaultSort = DataDisplayInformation.GetExpandAndSortData(null);
            SetSortData(defaultSort);
            ApplyNodeExpandAndSortData();
        }

        /// <summary>
        /// Image 4 marks a leaf, 1 an expanded node and 0 a collapsed one, applied to the whole
        /// subtree.
        /// </summary>
        private void SetItemImage(TreeListItem tli)
        {
            if (!tli.GotSubNodes)
            {
                tli.ImageIndex = IMAGE_NOSUBITEM;
            }
            else if (tli.Expanded)
            {
                tli.ImageIndex = IMAGE_EXPANDED;
            }
            else
            {
                tli.ImageIndex = IMAGE_COLLAPSED;
            }

            foreach (TreeListItem item in tli.SubNodes)
            {
                SetItemImage(item);
            }
        }

        /// <summary>
        /// Count is read on every pass, so items that join Items while the loop runs are also
        /// visited. Nodes with no stored data are left alone. A node stored as expanded is opened
        /// if it is collapsed, and its own sort data is applied only when it was already expanded.
        /// </summary>
        protected void ApplyNodeExpandAndSortData()
        {
            for (var i = 0; i < Items.Count; i++)
            {
                var node = Items[i] as TreeListItem;
                if (node != null)
                {
                    var expandAndSortData = DataDisplayInformation.GetExpandAndSortData(node.Name);
                    if (expandAndSortData != null)
                    {
                        if (!expandAndSortData.ItemExpanded)
                        {
                            node.CollapseNode();
                        }
                        else
                        {
                            if (expandAndSortData.ItemExpanded && node.GotSubNodes)
                            {
                                if (!node.Expanded)
                                {
                                    node.ExpandNode();
                                }
                                else
                                {
                                    SetSortData(expandAndSortData);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new ImageList, in the order the IMAGE_ constants expect.
        /// </summary>
        protected void GetImageList()
        {
            var imageList = new ImageList();
            imageList.Images.Add(Resources.treeview_collapsed);
            imageList.Images.Add(Resources.treeview_expanded);
            imageList.Images.Add(Resources.treeview_subItem);
            imageList.Images.Add(Resources.treeview_lastSubItem);
            imageList.Images.Add(Resources.treeview_noSubItem);

            SmallImageList = imageList;
        }

        /// <summary>
        /// Columns get empty header text and are added in one AddRange call; zero or negative
        /// counts do nothing.
        /// </summary>
        private void AddColumns(int number)
        {
            if (number > 0)
            {
                var columns = new ColumnHeader[number];

                for (var i = 0; i < number; i++)
                {
                    columns[i] = new ColumnHeader() { Text = "" };
                }
                Columns.AddRange(columns);
            }
        }

        /// <summary>
        /// True only when the hit lands on the Image area of subitem 0, where SetItemImage places
        /// the plus/minus icon. Misses and unknown subitems return false.
        /// </summary>
        protected bool PlusMinusSignWasClicked(ListViewHitTestInfo hitInfo)
        {
            if (hitInfo?.Item == null)
            {
                return false;
            }

            var index = hitInfo.Item.SubItems.IndexOf(hitInfo.SubItem);

            if (index == -1)
            {
                return false;
            }

            return index == 0 && hitInfo.Location == ListViewHitTestLocations.Image;
        }

        protected override void ItemAdded(ListViewItem item)
        {
            var tli = item as TreeListItem;
            if (tli != null)
            {
                // Removing before adding keeps one subscription per handler if the same item is
                // added more than once.
                tli.ExpandedStateChanging -= ItemExpandedStateChanging;
                tli.ExpandedStateChanging += ItemExpandedStateChanging;
                tli.ExpandedStateChanged -= ItemExpandedStateChanged;
                tli.ExpandedStateChanged += ItemExpandedStateChanged;
            }
        }

        protected override void ItemRemoved(ListViewItem item)
        {
            var tli = item as TreeListItem;
            if (tli != null)
            {
                tli.ExpandedStateChanging -= ItemExpandedStateChanging;
                tli.ExpandedStateChanged -= ItemExpandedStateChanged;
            }
        }

        private void ItemExpandedStateChanged(object sender, TreeListComboEventArgs e)
        {
            // The new state is stored under the item's Name so ApplyNodeExpandAndSortData can
            // restore it later. It is then re-raised with this control as sender.
            DataDisplayInformation?.SetExpanded(e.Item.Name, e.Item.Expanded);
            if (ExpandedStateChanged != null)
            {
                ExpandedStateChanged(this, e);
            }
        }

        private void ItemExpandedStateChanging(object sender, TreeListComboEventArgs e)
        {
            ExpandedStateChanging?.Invoke(this, e);
        }

        public event EventHandler<TreeListComboEventArgs> ExpandedStateChanged;
        public event EventHandler<TreeListComboEventArgs> ExpandedStateChanging;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left/Right are handled before the base call, so KeyDown subscribers already see
            // Handled set.
            HandleLeftRightKeyDown(ref e);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Acts on the last entry of SelectedItems, and only when that item has subnodes.
        /// </summary>
        protected virtual void HandleLeftRightKeyDown(ref KeyEventArgs e)
        {
            if (SelectedItems.Count > 0)
            {
                var col = SelectedItems;
                var item = col?[col.Count - 1] as TreeListItem;
                if (item != null && item.GotSubNodes)
                {
                    PerformKeyPressExpandCollapse(ref e, item);
                }
            }
        }

        /// <summary>
        /// Left collapses an expanded node and Right expands a collapsed one. Any other case leaves
        /// e untouched so normal key handling continues, and focus is put back on the toggled item.
        /// </summary>
        protected void PerformKeyPressExpandCollapse(ref KeyEventArgs e, TreeListItem item)
        {
            switch (e.KeyCode)
            {
                // Expand/collapse on left/right arrow
                case Keys.Left:
                {
                    // Collapse on left arrow if we are expanded
                    if (item.Expanded)
                    {
                        item.CollapseNode();
                        item.Focused = true;
                        e.Handled = true;
                    }
                    break;
                }
                case Keys.Right:
                {
                    // Expand on right arrow if we are collapsed
                    if (!item.Expanded)
                    {
                        item.ExpandNode();
                        item.Focused = true;
                        e.Handled = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Merges the current selection into m_previousSelectedItems without duplicates (a linear
        /// Contains check), then raises SelectionChangeCompleted.
        /// </summary>
        protected void OnSelectionChangeCompleted()
        {
            foreach (var o in SelectedItems)
            {
                var item = o as TreeListItem;
                if(item != null && !m_previousSelectedItems.Contains(item))
                   m_previousSelectedItems.Add(item);
            }

            if (SelectionChangeCompleted != null)
            {
                SelectionChangeCompleted();
            }
        }

        /// <summary>
        /// Each Visit overload builds one TreeListItem from a row or table and passes it to the
        /// callback given at construction.
        /// </summary>
        class PopulateVisitor : ITreeListComboVisitor
        {
            private readonly Action<TreeListItem> m_visitHandler;

            public PopulateVisitor(Action<TreeListItem> visitHandler)
            {
                m_visitHandler = visitHandler;
            }

            public void Visit(TreeListComboRow row)
            {
                var item = CreateRow(row);
                m_visitHandler(item);
            }

            public void Visit(TreeListComboTable table)
            {
                var item = CreateTable(table);
                m_visitHandler(item);
            }

            private TreeListItem CreateRow(TreeListComboRow row)
            {
                // Every RowData cell becomes a subitem, the first cell is also the Text, and only
                // the first tooltip is used.
                var item = new TreeListItem(row.RowData.ToArray())
                {
                    Text = row.RowData.FirstOrDefault(),
                    IsFlagged = row.FlagItem,
                    Tag = row.Tag,
                    Name = row.Name,
                    IsDimmed = row.DimItem,
                    DataValue = row.DataValue,
                    DisplayExpandedHeaderInBold = row.ExpandedHeaderFontBold,
                    ToolTipText = row.ToolTips.FirstOrDefault()
                };
                return item;
            }

            /// <summary>
            /// A table becomes a header item whose subnodes are built recursively, so nested tables
            /// become nested nodes. ExpandedName sets how many columns the expanded header needs.
            /// </summary>
            private TreeListItem CreateTable(TreeListComboTable table)
            {
                var item = CreateRow(table);
                item.IsHeaderItem = true;
                item.Name = table.Name;
                item.ExpandedName = table.ExpandedTableColumnNames.ToArray();
                item.ExpandOnAdd = table.ExpandOnAdd;
                
                item.AddSubNodes(table.TableRows.Select(row =>
                {
                    var table1 = row as TreeListComboTable;
                    if (table1 != null)
                    {
                        return CreateTable(table1);
                    }
                    
                    return CreateRow(row);
                }).ToList());
                return item;
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// components is disposed only on explicit disposal, and the finally block makes sure
        /// base.Dispose runs even if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                    components?.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Keeps the bold default in step with Font, so an unset ExpandedHeaderFont follows
            // font changes.
            UpdateDefaultExpandedHeaderFont();
        }

        private void UpdateDefaultExpandedHeaderFont()
        {
            m_defaultExpandedHeaderFont = new Font(Font, FontStyle.Bold);
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            // Sorts the top level (null key). The base method is not called, so ColumnClick
            // subscribers are not notified.
            SortItemByColumn(null, e.Column);
        }

        /// <summary>
        /// Stores the criteria first, because SetSortData reads them back through
        /// DataDisplayInformation. A non-null key gives a one-time sort, while a null key keeps the
        /// sorter installed for later inserts.
        /// </summary>
        public virtual void SortItemByColumn(string key, int column)
        {
            DataDisplayInformation.SetSortCriteria(key, column);
            SetSortData(key, ColumnSorters[column], key != null);
        }

        protected override void WndProc(ref Message message)
        {
            switch ((WindowsMessage)message.Msg)
            {
                case WindowsMessage.WM_LBUTTONDOWN:
                {
                    // WM_LBUTTONDOWN packs x in the low word and y in the high word of LParam,
                    // which Point(int) splits. The cast through long takes the low 32 bits of a
                    // 64-bit pointer.
                    var lvhti = GetHitInfo(new System.Drawing.Point(unchecked((int)(long)message.LParam)));
                    if (lvhti?.Item != null)
                    {
                        if (PlusMinusSignWasClicked(lvhti))
                        {
                            // Are we expanded?
                            TreeListItem item = lvhti.Item as TreeListItem;
                            // Focus is captured before toggling and restored afterwards if the
                            // item had it.
                            var hasFocus = item.Focused;
                            if (item.Expanded)
			                {
                                item.CollapseNode();
			                }
			                else
			                {
                                item.ExpandNode();
			                }
                            if (hasFocus)
                            {
                                item.Focused = true;
                            }
                            // Returning without calling the base keeps the native control from
                            // treating a plus/minus click as a normal click.
                            return;
                        }
                    }
                    break;
                }
                case WindowsMessage.WM_THEMECHANGED:
                {
                    // The base handles the theme change first, then the item icons are refreshed.
                    base.WndProc(ref message);
                    RefreshIcons();
                    return;
                }
            }

            base.WndProc(ref message);
        }
    }
 
    /// <summary>
    /// Non-abstract form used at design time. It skips the default sort, and its
    /// DataDisplayInformation starts as null.
    /// </summary>
    class ConcreteTreeListCombo : TreeListCombo
    {
        public ConcreteTreeListCombo() : base(false)
        {
            
        }

        public override IDisplayDataCollection DataDisplayInformation { get; set; }
    }

    /// <summary>
    /// Carries the TreeListItem whose expanded state is changing or has changed.
    /// </summary>
    public class TreeListComboEventArgs : EventArgs
    {
        public TreeListItem Item { get; private set; }

        public TreeListComboEventArgs(TreeListItem item)
        {
            Item = item;
        }
    }
}
