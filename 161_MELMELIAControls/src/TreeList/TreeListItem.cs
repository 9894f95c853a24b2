/*
 * A list-view row that also acts as a node in a tree shown as a flat list. Each node keeps its sub
 * nodes: expanding inserts the first MaximumDisplayCount of them as rows directly below it, and
 * collapsing removes those rows and every descendant row shown beneath them. Row positions are
 * worked out from Index and TotalExpandedNodesCount, so a node's shown descendants must sit
 * directly after it in the owning TreeListCombo's Items. Adding or removing sub nodes rebuilds
 * that run of rows and resets folder icons. Colours, fonts and header text follow Expanded and the
 * highlight state, and the CompareTo methods order rows so siblings sort among themselves under
 * their shared ancestor.
 */
using MELMELIA.Controls.Lists;
using MELMELIA.Collections;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace MELMELIA.Controls.TreeList
{
    public class TreeListItem : MELMELIAListViewItem
    {
        /// <summary>
        /// ExpandedStateChanging is raised before Expanded changes and ExpandedStateChanged after
        /// it. A node expanded with no sub nodes returns before ExpandedStateChanged is raised, and
        /// nodes reopened through ExpandOnAdd raise neither event.
        /// </summary>
        public event EventHandler<TreeListComboEventArgs> ExpandedStateChanging;
        public event EventHandler<TreeListComboEventArgs> ExpandedStateChanged;

        /// <summary>
        /// Set only through Highlight and UnHighlight, each of which refreshes the item;
        /// GetBackColor and GetForeColor pick highlight colours from it.
        /// </summary>
        internal TreeListComboHighlightState HighlightState { get; private set; }

        public ReadonlyIndexedProperty<int, IComparer<string>> ColumnSorters { get; set; }

        /// <summary>
        /// int.MaxValue gives every sub node a row; a lower value caps the rows inserted under this
        /// node, though SubNodes still holds them all.
        /// </summary>
        private int m_maxDisplayCount = int.MaxValue;

        public int MaximumDisplayCount
        {
            get { return m_maxDisplayCount; }
            set
            {
                // An unchanged value returns early, since the update below can rebuild the whole
                // list.
                if (m_maxDisplayCount == value) return;

                m_maxDisplayCount = value;

                UpdateForMaximumDisplayCountChange();
            }
        }


        public bool DisplayExpandedHeaderInBold { get; set; } = true;

        public TreeListItem(string collapsedName)
            : this(new string[] { collapsedName })
        { }

        public TreeListItem(params string[] collapsedNames)
            : base(collapsedNames)
        {
            // Keys come from a counter shared by every instance and incremented before use, so the
            // first item built gets 1.
            PrimaryKey = 
                ++m_lastPrimaryKey;

            m_subNodes = new List<TreeListItem>();

            CollapsedName = collapsedNames;
            
            ImageIndex = (int)FolderIconIndex.Clear;
        }

        private static int m_lastPrimaryKey;

        public int PrimaryKey { get; private set; }

        private List<TreeListItem> m_subNodes;

        private bool m_isHeaderItem;

        public bool IsHeaderItem
        {
            get { return m_isHeaderItem; }
            set
            {
                m_isHeaderItem = value;
                // Header items take their font and colours from the owning list, so the row is
                // refreshed at once.
                RefreshItem();
            }
        }

        /// <summary>
        /// Fore colour set explicitly through ForeColor; while null, GetForeColor uses the list or
        /// header settings.
        /// </summary>
        private Color? m_foreColour;
        /// <summary>
        /// Writes go to both the stored override and the base item, so RefreshItem keeps this value
        /// instead of replacing it with the list's colour while no highlight is active.
        /// </summary>
        public Color BackColor
        {
            get { return m_backColour ?? base.BackColor; }
            set { m_backColour = base.BackColor = value; }
        }

        /// <summary>
        /// Back colour set explicitly through BackColor; while null, GetBackColor uses the list or
        /// header colour.
        /// </summary>
        private Color? m_backColour;
        public Color ForeColor
        {
            get { return m_foreColour ?? base.ForeColor; }
            set { m_foreColour = base.ForeColor = value; }
        }

        public IEnumerable<TreeListItem> SubNodes
        {
            get { return m_subNodes; }
        }

        public bool Expanded { get; private set; }

        /// <summary>
        /// Setting this recomputes m_areExpandedCollapsedNamesSame by comparing against the current
        /// CollapsedName. For example, collapsed {"A","B"} and expanded {"A","B"} leave the row
        /// text untouched on expand.
        /// </summary>
        public string[] ExpandedName
        {
            get { return m_expandedName; }
            set
            {
                m_expandedName = value;

                m_areExpandedCollapsedNamesSame = true;

                if (m_expandedName == null)
                {
                    m_areExpandedCollapsedNamesSame = false;
                    return;
                }

                if (! m_expandedName.SequenceEqual(CollapsedName))
                {
                    m_areExpandedCollapsedNamesSame = false;
                }
            }
        }
        
        public bool ExpandOnAdd { get; set; }

        public string[] CollapsedName { get; private set; }

        /// <summary>
        /// Joins the Text of each ancestor and of this node with '/', root first. A root "A", a
        /// child "B" and this node "C" give "A/B/C".
        /// </summary>
        public string Path
        {
            get
            {
                var builder = new StringBuilder(this.Text);
                var parent = this.Parent;
                while (parent != null)
                {
                    builder.Insert(0, parent.Text + "/");
                    parent = parent.Parent;
                }
                return builder.ToString();
            }
        }

        public bool GotSubNodes
        {
            get { return m_subNodes.Count > 0; }
        }

        public int SubNodeCount
        {
            get { return m_subNodes.Count; }
        }

        /// <summary>
        /// Counts the rows shown beneath this node under the current display limit; the node's own
        /// Expanded is not checked. With three sub nodes, MaximumDisplayCount 2 and the first sub
        /// node expanded over 4 rows, the count is (1 + 4) + 1 = 6.
        /// </summary>
        public int TotalExpandedNodesCount => CountRowsOfFirstSubNodes(SubNodesToDisplayCount());

        /// <summary>
        /// Counts the rows of the first subNodesShown sub nodes, each one row for itself plus the
        /// rows shown beneath it when it is expanded.
        /// </summary>
        private int CountRowsOfFirstSubNodes(int subNodesShown)
        {
            return m_subNodes.Take(subNodesShown).Sum(n => n.Expanded ? 1 + n.TotalExpandedNodesCount : 1);
        }

        /// <summary>
        /// Null while the item is not in a TreeListCombo, because of the as cast.
        /// </summary>
        public TreeListCombo TreeList => this.ListView as TreeListCombo;

        /// <summary>
        /// Assigned in AddSubNodes when this node is added under another; null for a top-level
        /// node.
        /// </summary>
        public TreeListItem Parent { get; private set; }

        /// <summary>
        /// Lazily yields this node first, then each ancestor up to the top-level node.
        /// </summary>
        public IEnumerable<TreeListItem> Hierarchy
        {
            get
            {
                var node = this;
                while (node != null)
                {
                    yield return node;
                    node = node.Parent;
                }
            }
        }

        public string DataValue { get; set; }

        /// <summary>
        /// Copies ExpandedName or CollapsedName into the sub item texts according to Expanded, so
        /// callers set Expanded first. SubItems is grown or trimmed to the array's length before
        /// the texts are written.
        /// </summary>
        private void ChangeName()
        {
            if (ExpandedName == null || ExpandedName.Length == 0 || m_areExpandedCollapsedNamesSame) return;

            // Save a temporary reference to the new string as it may change below
            var newString = Expanded ? ExpandedName : CollapsedName;

            // A positive value means surplus sub items and a negative one missing ones. For
            // example, 3 sub items and a 2-element array give 1, so one sub item is removed from
            // the end before the 2 texts are written.
            var difference = SubItems.Count - newString.Length;

            if (difference < 0)
            {
                // Add any missing sub items
                for (var i = difference; i < 0; ++i)
                {
                    // Initially they will contain an empty strings
                    SubItems.Add(new ListViewSubItem());
                }
            }
            else if (difference > 0)
            {
                for (var i = difference; i > 0; --i)
                {
                    // Trim off the surplus sub items
                    SubItems.RemoveAt(SubItems.Count - 1);
                }
            }
            
            for (var i = 0; i < SubItems.Count; ++i)
            {
                SubItems[i].Text = newString[i];
            }
        }

        /// <summary>
        /// Installs a new sub node list and, when the node is expanded, splices the list view so
        /// the rows under it match, then fixes the icons. The rows are rebuilt by clearing Items
        /// and adding the whole new array.
        /// </summary>
        private void ReplaceThisNodesSubNodes(List<TreeListItem> subNodesForThisNode,  bool collapseIfEmpty = true)
        {
            // Measured before m_subNodes is replaced, since the count walks the old list up to the
            // old display count, including the rows of expanded descendants.
            var totalSubNodesPreviouslyDisplayed = CountRowsOfFirstSubNodes(m_subNodesCurrentlyDisplayed);

            m_subNodes = subNodesForThisNode;
            
            if (Expanded)
            {
                var thisNodeIndex = TreeList.Items.IndexOf(this);
                var startDeletionIndex = thisNodeIndex + 1;
                // Rows of expanded grandchildren are counted here as well, so they are dropped
                // by the splice.
                var endDeletionIndex = thisNodeIndex + totalSubNodesPreviouslyDisplayed + 1;

                var allItemsInOriginalOrder = new TreeListItem[TreeList.Items.Count];
                TreeList.Items.CopyTo(allItemsInOriginalOrder, 0);

                for (var i = startDeletionIndex; i < endDeletionIndex; ++i)
                {
                    // Each removed row is marked as not expanded, and its former state is kept in
                    // ExpandOnAdd for when an ancestor expands again.
                    allItemsInOriginalOrder[i].NestedCollapse();
                }
                
                var subNodesToDisplayCount = SubNodesToDisplayCount();

                m_subNodesCurrentlyDisplayed = subNodesToDisplayCount; 
                
                // For example, this node at index 2 showing 3 rows in a list of 10, with a new
                // display count of 3, gives a length of 10 - (3 - 3) = 10. Rows 0-2 are kept, the
                // new sub nodes fill rows 3-5, and the old rows 6-9 follow.
                var newListViewItems = new TreeListItem[TreeList.Items.Count - (totalSubNodesPreviouslyDisplayed - subNodesToDisplayCount)];

                Array.Copy(allItemsInOriginalOrder, 0, newListViewItems, 0, startDeletionIndex); // copy upto the node that has been expanded/updated
                Array.Copy(m_subNodes.ToArray(), 0, newListViewItems, startDeletionIndex, subNodesToDisplayCount); // copy in the new subnodes in the correct order
                // copy in the rest of the original items
                Array.Copy(allItemsInOriginalOrder,
                           endDeletionIndex,
                           newListViewItems,
                           startDeletionIndex + subNodesToDisplayCount,
                           allItemsInOriginalOrder.Length - endDeletionIndex);
                
                // The selection is captured before Items is cleared and set again on the same
                // items afterwards.
                var selectedSubNodes = TreeList.SelectedItems.Cast<ListViewItem>().Select(subnode => subnode).ToList();
                var tree = TreeList;
                tree.Items.Clear();
                tree.Items.AddRange(newListViewItems);

                foreach (var item in selectedSubNodes)
                {
                    item.Selected = true;
                }
            }

            // An empty list shows the EmptyExpanded icon, and the node collapses unless
            // collapseIfEmpty is false.
            if (m_subNodes.Count == 0)
            {
                ImageIndex = (int)FolderIconIndex.EmptyExpanded;
                if (collapseIfEmpty)
                {
                    CollapseNode();
                }
            }
            else
            {
                if (Expanded)
                {
                    ImageIndex = (int)FolderIconIndex.OpenFolder;
                    if (m_subNodesCurrentlyDisplayed > 0)
                    {
                        // The last displayed sub node gets the LastInTree icon, as it ends the
                        // branch on screen.
                        m_subNodes[m_subNodesCurrentlyDisplayed - 1].ImageIndex = (int)FolderIconIndex.LastInTree;
                    }
                }
                else
                {
                    ImageIndex = (int)FolderIconIndex.ClosedFolder;
                }
            }

            // Column sizing is skipped while ControlUpdater reports that an update is in progress.
            if (TreeList != null && ! ControlUpdater.Updating)
            {
                TreeList.ResizeColumns(false);
            }
        }

        /// <summary>
        /// Gives the number of sub nodes that get rows; for example, 5 sub nodes with
        /// MaximumDisplayCount 2 gives 2.
        /// </summary>
        private int SubNodesToDisplayCount()
        {
            return Math.Min(MaximumDisplayCount, this.m_subNodes.Count);
        }

        /// <summary>
        /// Re-splices the same list so the new limit takes effect, then recomputes the icons of
        /// this node and of every sub node. With no sub nodes, the node collapses.
        /// </summary>
        private void UpdateForMaximumDisplayCountChange()
        {
            ReplaceThisNodesSubNodes(m_subNodes, collapseIfEmpty: true);
            
            RefreshIcon();

            foreach (var node in m_subNodes)
            {
                node.RefreshIcon();
            }
        }

        /// <summary>
        /// Header rows get the expanded header font only while expanded with
        /// DisplayExpandedHeaderInBold set, and the collapsed header font otherwise; the colours
        /// are then reapplied to the base item. Outside a TreeListCombo only the base refresh runs.
        /// </summary>
        internal override void RefreshItem()
        {
            base.RefreshItem();

            var parent = TreeList;

            if (parent == null) return;

            if (IsHeaderItem)
            {
                Font = Expanded
                           ? DisplayExpandedHeaderInBold ? parent.ExpandedHeaderFont : parent.CollapsedHeaderFont
                           : parent.CollapsedHeaderFont;
            }

            base.BackColor = this.GetBackColor(parent);
            base.ForeColor = this.GetForeColor(parent);
        }

        /// <summary>
        /// Picks the icon in order: an open or closed folder when there are sub nodes,
        /// EmptyExpanded for a top-level node without any, LastInTree when the next row is not a
        /// sibling, and Clear otherwise.
        /// </summary>
        internal void RefreshIcon()
        {
            if (GotSubNodes)
            {
                ImageIndex = Expanded
                    ? (int) FolderIconIndex.OpenFolder
                    : (int) FolderIconIndex.ClosedFolder;
                return;
            }

            if (Parent == null)
            {
                ImageIndex = (int)FolderIconIndex.EmptyExpanded;
                return;
            }

            if (IsLastSubNode())
            {
                ImageIndex = (int)FolderIconIndex.LastInTree;
                return;
            }

            ImageIndex = (int)FolderIconIndex.Clear;
            return;

            // True when this is the final row, the next row is top-level, or the next row has
            // another parent; false outside a TreeListCombo.
            bool IsLastSubNode()
            {
                if (TreeList == null) return false;
                if (TreeList.Items.Count == Index + 1) return true;
                var nextItem = TreeList.Items[Index + 1] as TreeListItem;
                return nextItem.Parent == null || (Parent != nextItem.Parent);
            }
        }

        /// <summary>
        /// Active highlights use the system selection colours, and inactive ones the control face
        /// colours.
        /// </summary>
        static readonly Color ActiveHighlightBackColor = SystemColors.Highlight;
        static readonly Color ActiveHighlightForeColor = SystemColors.HighlightText;
        static readonly Color InactiveHighlightBackColor = SystemColors.Control;
        static readonly Color InactiveHighlightForeColor = SystemColors.ControlText;

        /// <summary>
        /// Flagged rows keep the colour already on the base item. Without a highlight, an explicit
        /// BackColor wins, then the list colour for normal rows, then the expanded or collapsed
        /// header colour for header rows.
        /// </summary>
        private Color GetBackColor(TreeListCombo parent)
        {
            if (IsFlagged) return base.BackColor;


            if (HighlightState == TreeListComboHighlightState.None)
            {
                if (m_backColour.HasValue) return m_backColour.Value;

                if (!IsHeaderItem) return parent.BackColor;

                if (Expanded) return parent.ExpandedHeaderBackColor;

                return parent.CollapsedHeaderBackColor;
            }

            if (HighlightState == TreeListComboHighlightState.Active) return ActiveHighlightBackColor;

            return InactiveHighlightBackColor;
        }

        private Color GetForeColor(TreeListCombo parent)
        {
            // Dimmed rows also keep their fore colour, which GetBackColor does not do for the back
            // colour.
            if (IsFlagged || IsDimmed) return base.ForeColor;

            if (HighlightState == TreeListComboHighlightState.None)
            {
                if (m_foreColour.HasValue) return m_foreColour.Value;

                if (!IsHeaderItem) return parent.ForeColor;

                if (Expanded) return parent.ExpandedHeaderForeColor;

                return parent.CollapsedHeaderForeColor;
            }


            if (HighlightState == TreeListComboHighlightState.Active)
            {
                return ActiveHighlightForeColor;
            }
            else
            {
                return InactiveHighlightForeColor;
            }
        }

        /// <summary>
        /// Repeating the current state skips the refresh.
        /// </summary>
        public void Highlight(TreeListComboHighlightState state)
        {
            if (HighlightState == state) return;

            HighlightState = state;

            RefreshItem();
        }

        /// <summary>
        /// Does the same as Highlight with None.
        /// </summary>
        internal void UnHighlight()
        {
            if (HighlightState == TreeListComboHighlightState.None) return;

            HighlightState = TreeListComboHighlightState.None;

            RefreshItem();
        }

        /// <summary>
        /// Clears Expanded without touching any list rows, for nodes whose rows an ancestor
        /// removes. ExpandOnAdd records whether ExpandNode should reopen the node later.
        /// </summary>
        private void NestedCollapse()
        {
            ExpandOnAdd = Expanded;
            Expanded = false;
        }

        /// <summary>
        /// Copies the item's data, then merges sub nodes by Name. Existing sub nodes matching a new
        /// one are kept, re-added and updated recursively, unmatched new ones are adopted as they
        /// are, and existing ones with no match are dropped. With no existing sub nodes, the new
        /// item's sub nodes are added directly.
        /// </summary>
        public void CopyFromWithSubnodes(TreeListItem newItem)
        {
            CopyFrom(newItem);

            if (GotSubNodes)
            {
                if (newItem.GotSubNodes)
                {
                    var subNodes = SubNodes.ToList();

                    // Cleared without collapsing, so an expanded node stays expanded while its sub
                    // nodes are added back one at a time.
                    this.ClearAllSubNodes(collapseNode: false);

                    foreach (var subnode in newItem.SubNodes)
                    {
                        // The first existing sub node with the same Name is reused.
                        var existingSubnode = subNodes.FirstOrDefault(sn => sn.Name == subnode.Name);

                        if (existingSubnode != null)
                        {
                            this.AddSubNode(existingSubnode);
                            existingSubnode.CopyFromWithSubnodes(subnode);
                        }
                        else
                        {
                            this.AddSubNode(subnode);
                        }
                    }
                }
                else
                {
                    // We've already got subnodes and this item doesn't have any
                    ClearAllSubNodes(collapseNode: true);
                }
                return;
            }

            if (newItem.GotSubNodes)
            {
                this.AddSubNodes(newItem.SubNodes.ToList());
            }
        }


        /// <summary>
        /// Besides the base data, copies both name arrays and any colours the other item set
        /// explicitly; colours it left unset do not replace this item's own.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantCast")]
        public override void CopyFrom(MELMELIAListViewItem other)
        {
            base.CopyFrom(other);

            if (other is TreeListItem node)
            {
                // CollapsedName is assigned first because the ExpandedName setter compares against
                // it.
                CollapsedName = node.CollapsedName;
                ExpandedName = node.ExpandedName;

                if (node.m_backColour.HasValue)
                {
                    this.BackColor = node.BackColor;
                }
                if (node.m_foreColour.HasValue)
                {
                    this.ForeColor = node.ForeColor;
                }
            }
        }

        /// <summary>
        /// Appends sub nodes, giving each an indent one deeper than this node and this node as
        /// Parent, with the LastInTree icon on the final one. An empty list changes nothing. The
        /// rows are then spliced in through ReplaceThisNodesSubNodes.
        /// </summary>
        public void AddSubNodes(List<TreeListItem> subNodesToAdd)
        {
            if (subNodesToAdd.Count == 0)
            {
                return;
            }

            for (var i = 0; i < subNodesToAdd.Count; ++i)
            {
                subNodesToAdd[i].IndentCount = IndentCount + 1;
                subNodesToAdd[i].ImageIndex = (i == subNodesToAdd.Count - 1) ? (int)FolderIconIndex.LastInTree : (int)FolderIconIndex.Clear;
                subNodesToAdd[i].Parent = this;
            }

            // Either the former last sub node gives up its end-of-branch icon (unless it has sub
            // nodes of its own) or, when these are the first sub nodes, this node gets a folder
            // icon matching its state.
            if (m_subNodes.Count > 0)
            {
                var lastSubnode = m_subNodes[m_subNodes.Count - 1];

                if (!lastSubnode.GotSubNodes)
                {
                    lastSubnode.ImageIndex = (int)FolderIconIndex.Clear;
                }
            }
            else if (Expanded)
            {
                ImageIndex = (int)FolderIconIndex.OpenFolder;
            }
            else
            {
                ImageIndex = (int)FolderIconIndex.ClosedFolder;
            }

            var newSubNodes = new List<TreeListItem>(m_subNodes);

            newSubNodes.AddRange(subNodesToAdd);

            ReplaceThisNodesSubNodes(newSubNodes);

            if (Expanded && TreeList.ReSelectOnAddRemove)
            {
                foreach (var newNode in subNodesToAdd)
                {
                    newNode.Selected = true;
                }
            }

            if (Expanded)
            {
                // The last added sub node is scrolled into view.
                subNodesToAdd[subNodesToAdd.Count - 1].EnsureVisible();
            }
        }

        public void AddSubNode(TreeListItem item)
        {
            AddSubNodes(new List<TreeListItem> { item });
        }

        /// <summary>
        /// Removes the given sub nodes and splices the list to match; an empty list changes
        /// nothing. The list's first and last clicked items are reset if either is being removed.
        /// Each current sub node may appear only once, as Dictionary.Add throws on a repeated key.
        /// </summary>
        public void RemoveSubNodes(List<TreeListItem> subNodesToRemove, bool collapseIfEmpty = true)
        {
            if (subNodesToRemove.Count == 0)
            {
                return;
            }

            if (TreeList != null && TreeList.FirstClickedItem != null && TreeList.LastClickedItem != null)
            {
                if (subNodesToRemove.Contains(TreeList.FirstClickedItem) || subNodesToRemove.Contains(TreeList.LastClickedItem))
                {
                    TreeList.FirstClickedItem = null;
                    TreeList.LastClickedItem = null;
                }
            }

            var currentSubNodes = new Dictionary<TreeListItem, TreeListItem>();

            foreach (var item in m_subNodes)
            {
                currentSubNodes.Add(item, item);
            }

            foreach (var node in subNodesToRemove)
            {
                currentSubNodes.Remove(node);
            }

            ReplaceThisNodesSubNodes(currentSubNodes.Values.ToList(), collapseIfEmpty);
        }

        internal void RemoveSubNode(TreeListItem subNodeToRemove, bool collapseIfEmpty = true)
        {
            RemoveSubNodes(new List<TreeListItem> { subNodeToRemove }, collapseIfEmpty);
        }

        /// <summary>
        /// Removes every sub node and collapses the node.
        /// </summary>
        public void ClearAllSubNodes()
        {
            RemoveSubNodes(m_subNodes);
        }

        /// <summary>
        /// Passing collapseNode false keeps an expanded node open with no sub nodes.
        /// </summary>
        public void ClearAllSubNodes(bool collapseNode)
        {
            RemoveSubNodes(m_subNodes, collapseNode);
        }

        /// <summary>
        /// Expands the node and raises the expanded-state events.
        /// </summary>
        public void ExpandNode()
        {
            ExpandNode(true);
        }

        
        /// <summary>
        /// Raises ExpandedStateChanging and sets Expanded. With sub nodes, it also inserts their
        /// rows and swaps the header text under a list update, wait cursor and fixed scroll
        /// position. Sub nodes whose ExpandOnAdd was set when they were collapsed are then reopened
        /// without events, each inserting its rows right after itself.
        /// </summary>
        private void ExpandNode(bool fireEvents)
        {
            // When the node is already expanded or not in a TreeListCombo, nothing happens and no
            // events are raised.
            if (Expanded || TreeList == null) return;

            if (fireEvents && (ExpandedStateChanging != null))
            {
                ExpandedStateChanging(this, new TreeListComboEventArgs(this));
            }
            Expanded = true;

            // Without sub nodes, Expanded is set but no rows, text or icon change.
            if (!GotSubNodes) return;

            using (this.TreeList.GetUpdater())
            {
                using (CursorManager.Wait())
                {
                    using (new ListViewScrollPositionLock(this.TreeList))
                    {
                        using (new ControlUpdater())
                        {
                            ChangeName();
                            RefreshItem();
                            AddSubNodes();

                            ImageIndex = (int)FolderIconIndex.OpenFolder;

                            TreeList.SetSortData(Name, null);
                        }
                    }
                }
            }

            foreach (var subNode in m_subNodes)
            {
                if (subNode.ExpandOnAdd)
                {
                    subNode.ExpandNode(false);
                }
            }

            if (fireEvents && (ExpandedStateChanged != null))
            {
                ExpandedStateChanged(this, new TreeListComboEventArgs(this));
            }
        }
        
        private int m_subNodesCurrentlyDisplayed;
        private string[] m_expandedName;
        /// <summary>
        /// True only when ExpandedName is non-null and matches CollapsedName element by element;
        /// ChangeName then leaves the texts alone.
        /// </summary>
        private bool m_areExpandedCollapsedNamesSame;

        /// <summary>
        /// Inserts rows for the first SubNodesToDisplayCount sub nodes right after this row. With
        /// all sub nodes collapsed, TotalExpandedNodesCount equals the number of rows inserted. For
        /// example, with this node at index 4 and 3 sub nodes, the rows are 5, 6 and 7, and a
        /// childless sub node at 7 gets LastInTree.
        /// </summary>
        private void AddSubNodes()
        {
            var indexOfThisNode = Index;
            var indexOfLastChildToInsert = indexOfThisNode + TotalExpandedNodesCount;
            var subNodesToDisplayCount = SubNodesToDisplayCount();

            // Recorded so a later ReplaceThisNodesSubNodes knows how many sub node rows to take
            // out.
            m_subNodesCurrentlyDisplayed = subNodesToDisplayCount;

            for (var i = 0; i < subNodesToDisplayCount; ++i)
            {
                var subNode = m_subNodes[i];
                subNode.IndentCount = IndentCount + 1;

                TreeList.Items.Insert(++indexOfThisNode, subNode);

                if (subNode.GotSubNodes)
                {
                    subNode.ImageIndex = (int)FolderIconIndex.ClosedFolder;
                }
                else
                {
                    if (indexOfThisNode == indexOfLastChildToInsert)
                    {
                        subNode.ImageIndex = (int) FolderIconIndex.LastInTree;
                    }
                    else
                    {
                        subNode.ImageIndex = (int) FolderIconIndex.Clear;
                    }
                }
            }
        }

        /// <summary>
        /// Collapses the node, raising both events and removing every row shown beneath it. Expects
        /// the node to be in a TreeListCombo, since TreeList is used without a null check.
        /// </summary>
        public void CollapseNode()
        {
            if (!Expanded) return;
            ExpandedStateChanging?.Invoke(this, new TreeListComboEventArgs(this));

            using (TreeList.GetUpdater(true))
            {
                using (CursorManager.Wait())
                {
                    using (new ListViewScrollPositionLock(TreeList))
                    {
                        Expanded = false;
                        RefreshItem();

                        ChangeName();
                        RemoveSubnodes();
                        
                        // Only the open folder icon is swapped, so EmptyExpanded and LastInTree
                        // stay as set.
                        if (ImageIndex == (int) FolderIconIndex.OpenFolder)
                        {
                            ImageIndex = (int) FolderIconIndex.ClosedFolder;
                        }
                    }
                }
            }
            ExpandedStateChanged?.Invoke(this, new TreeListComboEventArgs(this));
        }

        /// <summary>
        /// Walks backwards from the last row belonging to this node to the row just after it, so
        /// removals never shift rows still to visit. For example, with this node at index 2 and 3
        /// rows below it, rows 5, 4 and 3 are removed. The start is computed once, before
        /// NestedCollapse clears Expanded on descendants and shrinks the count.
        /// </summary>
        private void RemoveSubnodes()
        {
            var firstIndex = TreeList.Items.IndexOf(this);
            for (var i = firstIndex + TotalExpandedNodesCount; i > firstIndex; --i)
            {
                var node = TreeList.Items[i] as TreeListItem;
                node.NestedCollapse();

                TreeList.Items.Remove(node);
            }
        }

        /// <summary>
        /// Searches all sub nodes, displayed or not, and returns null when no Name matches.
        /// </summary>
        public TreeListItem GetSubNodeByName(string name)
        {
            return SubNodes.FirstOrDefault(n => n.Name == name);
        }

        /// <summary>
        /// Walks depth-first, each parent before its sub nodes, over every descendant regardless of
        /// expansion or display limit.
        /// </summary>
        public IEnumerable<TreeListItem> Flatten()
        {
            yield return this;

            foreach (var node in SubNodes.SelectMany(n => n.Flatten()))
            {
                yield return node;
            }
        }

        /// <summary>
        /// Orders two rows for sorting, where node is the one whose sub nodes are being sorted, or
        /// null. With node null and data.Key null, the hierarchy-aware comparison runs; with
        /// data.Key set, Index order is kept.
        /// </summary>
        public virtual int CompareTo(TreeListItem other, ExpandAndSortData data, TreeListItem node, ListViewSorter sorter)
        {
            if (node == null)
            {
                if (data.Key == null)
                {
                    return NullItemCompareTo(other, data.CanSort, sorter);
                }
                return Index - other.Index;
            }

            return NonNullItemCompareTo(other, data.CanSort, node, sorter);
        }

        /// <summary>
        /// Rows are sorted only against siblings. Rows under different parents are compared through
        /// their ancestors that are siblings beneath the lowest shared ancestor, and an ancestor
        /// and its descendant keep their Index order. For root A with sub nodes B and C, and D
        /// under B, comparing D with C compares B with C, so D moves with B.
        /// </summary>
        private int NullItemCompareTo(TreeListItem other, bool canSort, ListViewSorter sorter)
        {
            var thisParent = Parent;
            var otherParent = other.Parent;

            if (thisParent == otherParent)
            {
                return DirectCompare(other, canSort, null, sorter);
            }

            var thisParentsParents = GetParents(this);
            var otherParentsParents = GetParents(other);

            // Both lists start with the node itself, so the match can be this node or other.
            var lowestMatchingAncestor = thisParentsParents.FirstOrDefault(tli => otherParentsParents.Contains(tli));

            if (lowestMatchingAncestor == null)
            {
                // Both nodes are top level
                var thisParentsTopLevelAncestor = thisParentsParents.Last();
                var otherParentsTopLevelAncestor = otherParentsParents.Last();
                return thisParentsTopLevelAncestor.DirectCompare(otherParentsTopLevelAncestor, canSort, null, sorter);
            }

            if (this == lowestMatchingAncestor || other == lowestMatchingAncestor)
            {
                return Index - other.Index;
            }

            var myStepUp = thisParentsParents.First(tli => tli.Parent == lowestMatchingAncestor);
			var otherStepUp = otherParentsParents.First(tli => tli.Parent == lowestMatchingAncestor);
            return myStepUp.DirectCompare(otherStepUp, canSort, null, sorter);
        }

        /// <summary>
        /// Works like the null-node case but only reorders within node's subtree; rows whose lowest
        /// shared ancestor is not node keep their Index order.
        /// </summary>
        private int NonNullItemCompareTo(TreeListItem other, bool canSort, TreeListItem node, ListViewSorter sorter)
        {
            var thisParent = Parent;
            var otherParent = other.Parent;

            if (thisParent == otherParent && thisParent == node)
            {
                return DirectCompare(other, canSort, node, sorter);
            }

            var thisParentsParents = GetParents(this);
            var otherParentsParents = GetParents(other);

            var lowestMatchingAncestor = thisParentsParents.FirstOrDefault(tli => otherParentsParents.Contains(tli));

            if (lowestMatchingAncestor == node)
            {
                if (this == lowestMatchingAncestor || other == lowestMatchingAncestor)
                {
                    return Index - other.Index;
                }

                var myStepUp = thisParentsParents.First(tli => tli.Parent == lowestMatchingAncestor);
                var otherStepUp = otherParentsParents.First(tli => tli.Parent == lowestMatchingAncestor);
                return myStepUp.DirectCompare(otherStepUp, canSort, node, sorter);
            }

            return Index - other.Index;
        }

        /// <summary>
        /// Returns the node itself followed by each ancestor up to the top level.
        /// </summary>
        private static List<TreeListItem> GetParents(TreeListItem tli)
        {
            var retVal = new List<TreeListItem>();
            while (tli != null)
            {
                retVal.Add(tli);
                tli = tli.Parent;
            }

            return retVal;
        }

        /// <summary>
        /// A false canSort reports the rows as equal. Two top-level rows keep their Index order
        /// while a specific node's sub nodes are sorted; otherwise sorter decides.
        /// </summary>
        private int DirectCompare(TreeListItem other, bool canSort, TreeListItem node, ListViewSorter sorter)
        {
            if (!canSort) return 0;
            if (Parent == null && other.Parent == null && node != null)
            {
                return Index - other.Index;
            }
            return sorter.Compare(this, other);
        }
    }
}
