/*
 * Presents a filterable tree of elements grouped by category, with a text filter, a board selector
 * and two checkboxes that narrow or regroup what is shown. PopulateControl loads every element
 * from GetElements, records which categories each belongs to and parks them all in
 * m_invisibleElements. ProcessFilterChanged then moves elements between the invisible and visible
 * dictionaries and rebuilds each category's nodes through RefreshCategory and AddNodes. Filter
 * edits and checkbox changes re-enter ProcessFilterChanged, but checkbox changes are ignored while
 * PopulateControl runs. Subclasses supply nodes, element text and board names through the abstract
 * members, and can hook the refresh and filter steps through the virtual ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public abstract partial class SelectorBase<TElement, TTree, TNode> : UserControl
        where TElement : class
        where TTree : ITreeControl
        where TNode : ITreeNode
    {

        /// <summary>
        /// Holds the filter text split at its first dot: index 0 is matched against each element's
        /// filter text, and index 1 is the text after the dot or empty.
        /// </summary>
        string[] m_filterParts;
        /// <summary>
        /// Filter panel height as laid out by the designer, restored when sub-categories are
        /// enabled.
        /// </summary>
        int m_filterPanelFullHeight;
        /// <summary>
        /// Set while PopulateControl runs so the checkbox handlers do not start their own
        /// ProcessFilterChanged.
        /// </summary>
        bool m_internalUpdating;

        /// <summary>
        /// Raised by OnSelectionChanged, which runs both from Selector_SelectionChanged and when an
        /// item drag starts.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raised at the end of ProcessFilterChanged once the tree is rebuilt; not raised when
        /// there are no boards.
        /// </summary>
        public event EventHandler FilterChanged;

        public event EventHandler SelectionDoubleClick;

        /// <summary>
        /// Receives the text after the first dot of the filter, or an empty string once a dot is
        /// removed.
        /// </summary>
        public event Action<string> TextAfterDotChanged;

        protected ViewToolStripItems m_viewItems;

        /// <summary>
        /// Maps each category to the node that shows it; PopulateControl and ProcessFilterChanged
        /// enumerate it and SelectItem looks nodes up in it.
        /// </summary>
        protected Dictionary<Category<TElement>, CategoryNode> m_categoryList;

        private IContainer components;
        private Panel m_panelFilter;
        private NetlistElementFilter m_filter;
        private CheckBox m_checkSubComponents;
        private CheckBox m_checkAccessibleOnly;
        private XJPanel m_panelTop;
        protected Panel m_selectorPanel;
        protected ContextMenuStrip m_contextMenuStrip;
        protected TTree m_treeSelector;

        [Autowire]
        protected IBomController BomController { get; private set; } 

        [Autowire]
        protected Func<IViewItemsStateController> ViewItemsControllerFactory { get; private set; }

		/// <summary>
		/// True in the same case in which ProcessFilterChanged filters by the selected board.
		/// </summary>
		public bool BoardNameRequired
		{
			get
			{
				return m_filter.Boards.Count > 1;
			}
		}

        public bool HasItems
        {
            get
            {
                return m_visibleElements.Any();
            }
        }


	    protected NetlistElementFilter Filter
		{
            get
            {
                return m_filter;
            }
		}

		public Action<DragEventArgs> DragDropHdlr { get; set; }

        protected bool AccessibleDevicesVisible
        {
            get
            {
                return m_checkAccessibleOnly.Visible;
            }

            set
            {
                m_checkAccessibleOnly.Visible = value;
            }
        }

	    public bool AccessibleDevicesChecked
		{
			get
			{
				return m_checkAccessibleOnly.Checked;
			}
			set
			{
				m_checkAccessibleOnly.Checked = value;
			}
		}

	    public bool AccessibleDevicesEnabled
		{
			get
			{
				return m_checkAccessibleOnly.Enabled;
			}
			set
			{
				m_checkAccessibleOnly.Enabled = value;
			}
		}

	    /// <summary>
	    /// RefreshCategory groups elements into sub-category nodes only when this is true.
	    /// </summary>
	    public bool ShowSubCategoriesCheckedAndVisible
		{
			get
			{
				return m_checkSubComponents.Visible && m_checkSubComponents.Checked;
			}
		}

	    public bool ShowSubCategoriesChecked
		{
			get
			{
				return m_checkSubComponents.Checked;
			}
			set
			{
				// Setting has no effect while the checkbox is disabled.
				if (m_checkSubComponents.Enabled)
				{
					m_checkSubComponents.Checked = value;
				}
			}
		}

	    public bool ShowSubCategoriesEnabled
		{
			get
			{
				return m_checkSubComponents.Enabled;
			}
			set
			{
				m_checkSubComponents.Enabled = value;
				// Disabling shrinks the panel to the checkbox's top edge so the checkbox is
				// clipped out of view; with the designer layout that is 79 pixels enabled and 54
				// disabled.
				m_panelFilter.Height = value ? m_filterPanelFullHeight : m_checkSubComponents.Top;
			}
		}



	    public HeaderStripStyle HeaderStyle
		{
			get
			{
				return m_panelTop.HeaderStyle;
			}
			set
			{
				m_panelTop.HeaderStyle = value;
			}
		}

	    /// <summary>
	    /// Set by ProcessFilterChanged to the part of the filter after the first dot.
	    /// </summary>
	    public string TextAfterDot { get; protected set; }

	    /// <summary>
	    /// When true, filter text containing a dot is split at the first dot and only the part
	    /// before it is matched.
	    /// </summary>
	    protected bool SplitFilter { get; set; }

		/// <summary>
		/// Applied after FilterElementCore and only to elements it accepts; null adds no
		/// restriction.
		/// </summary>
		public Predicate<TElement> AdditionalFilter { get; set; }

        public SelectorBase(string headerText)
            : this()
        {
            m_panelTop.HeaderText = headerText;
            // The full height must be captured before ShowSubCategoriesEnabled is set false,
            // because that setter shrinks the panel.
            m_filterPanelFullHeight = m_panelFilter.Height;
            ShowSubCategoriesEnabled = false;
            TextAfterDot = string.Empty;
            SplitFilter = true;
            m_filterParts = new[] { Filter.FilterText, string.Empty };
        }

		/// <summary>
		/// Each loaded element sits in one of these two dictionaries, keyed by element and holding
		/// the category nodes it belongs to.
		/// </summary>
		protected Dictionary<TElement, List<CategoryNode>> m_visibleElements = new Dictionary<TElement, List<CategoryNode>>();
		protected Dictionary<TElement, List<CategoryNode>> m_invisibleElements = new Dictionary<TElement, List<CategoryNode>>();

		public SelectorBase()
        {
            InitializeComponent();
            m_contextMenuStrip.Opening += m_contextMenuStrip_Opening;
        }

        [PostAutowireInitialiser]
        public virtual void PostAutowire()
        {
            // AddContextMenuItems calls ViewItemsControllerFactory, which the constructors do not
            // set, so the menu is built here.
            AddContextMenuItems();
        }

		/// <summary>
		/// An element is visible only when its filter text without board name contains the filter
		/// part case-insensitively, its board matches and FilterElement accepts it.
		/// </summary>
		public virtual void ProcessFilterChanged()
		{
			using (CursorManager.Wait())
			{
				using (m_treeSelector.GetUpdater())
				{
					m_treeSelector.ClearSelection();

                    var visibleElements = new Dictionary<TElement, List<CategoryNode>>();
                    var invisibleElements = new Dictionary<TElement, List<CategoryNode>>();

					// With no boards the method leaves through the using blocks: the selection is
					// cleared, nothing is moved and FilterChanged is not raised.
					if (Filter.Boards.Count == 0)
					{
						return;
					}

                    // A single board counts as all boards, so board names never exclude anything
                    // then.
                    var boardSelection = Filter.Boards.Count == 1 ? "All Boards" : Filter.SelectedBoard;
					if (SplitFilter && Filter.FilterText.Contains("."))
					{
                        // Splitting into at most two parts keeps later dots: "U1.A.B" gives "U1"
                        // and "A.B".
                        m_filterParts = Filter.FilterText.Split(new [] { '.' }, 2);
						TextAfterDot = m_filterParts[1];
						OnTextAfterDotChanged(TextAfterDot);
					}
					else
					{
						m_filterParts[0] = Filter.FilterText;
						m_filterParts[1] = string.Empty;
						// The event is raised only when an earlier split left text after the dot,
						// so repeated undotted filters stay quiet.
						if (!string.IsNullOrEmpty(TextAfterDot))
						{
							TextAfterDot = string.Empty;
							OnTextAfterDotChanged(TextAfterDot);
						}
					}

                    // Changes are gathered in the local dictionaries first because a Dictionary
                    // cannot be modified while it is being enumerated.
                    foreach (var item in m_visibleElements)
                    {
                        // !AccessibleDevicesChecked is passed as showAll, so checking the box lets
                        // FilterElementCore narrow the set.
                        if ((!GetFilterText(item.Key, false).Contains(m_filterParts[0], StringComparison.OrdinalIgnoreCase))
                            || ((boardSelection != "All Boards" && boardSelection != GetBoardName(item.Key)) || !FilterElement(item.Key, !AccessibleDevicesChecked)))
                        {
                            AddElement(invisibleElements, item, true);
                        }
                    }

                    foreach(var item in m_invisibleElements)
                    {
                        var matchesFilter = GetFilterText(item.Key, false).Contains(m_filterParts[0], StringComparison.OrdinalIgnoreCase);

                        if(matchesFilter)
                        {
                            if ((boardSelection == "All Boards" || boardSelection == GetBoardName(item.Key)))
                            {
                                if (FilterElement(item.Key, !AccessibleDevicesChecked))
                                {
                                    AddElement(visibleElements, item, true);
                                }
                            }
                        }
                    }

                    // Each moved element gets a fresh copy of its category list in the destination
                    // and is removed from the source.
                    foreach (var item in visibleElements)
                    {
                        m_visibleElements.Add(item.Key, new List<CategoryNode>(item.Value));
                        m_invisibleElements.Remove(item.Key);
                    }

                    foreach (var item in invisibleElements)
                    {
                        m_invisibleElements.Add(item.Key, new List<CategoryNode>(item.Value));
                        m_visibleElements.Remove(item.Key);
                    }

					using (m_treeSelector.GetUpdater())
					{
						using (var updater = new ControlUpdater())
						{
                            // The two hooks bracket the rebuild of every category so subclasses
                            // can act around it.
                            OnCategoriesRefreshing();

							// Display new categories and elements
                            foreach (var item in m_categoryList)
                            {
                                RefreshCategory(item);
                            }

                            OnCategoriesRefreshed();
                        }
					}
				}

				OnFilterChanged();
			}
		}

		/// <summary>
		/// Only visible elements can be selected; for each category the element belongs to, the
		/// category node is expanded and any direct child tagged with the element is selected.
		/// </summary>
		public void SelectItem(TElement item)
		{
            foreach(var entry in m_visibleElements)
            {
                var element = entry.Key;

                if(element.Equals(item))
                {
                    foreach(var cat in entry.Value)
                    {
                        var category = cat.Category;

                        if(category != null)
                        {
                            // The indexer throws KeyNotFoundException if the category is not in
                            // m_categoryList.
                            var node = m_categoryList[category];

                            if (!node.IsExpanded)
                            {
                                node.TreeNode.ExpandNode();
                            }

                            foreach (var subNode in node.TreeNode.SubNodes)
                            {
                                if (subNode.Tag.Equals(item))
                                {
                                    subNode.Selected = true;
                                }
                            }
                        }
                    }
                }
            }
		}

        public void ClearSelection()
        {
            this.m_treeSelector.ClearSelection();
        }

        protected virtual void AddContextMenuItems()
        {
            // The factory is called on each rebuild, and existing menu items are cleared before
            // ViewToolStripItems is built on the strip.
            var controller = this.ViewItemsControllerFactory();

            m_contextMenuStrip.Items.Clear();
            m_viewItems = new ViewToolStripItems(controller, this.m_contextMenuStrip, -1);
        }

        protected virtual void OnCategoriesRefreshing()
        {

        }

        protected virtual void OnCategoriesRefreshed()
        {

        }

        /// <summary>
        /// Categories are worked out once per load here; ProcessFilterChanged then decides
        /// visibility starting from all elements invisible.
        /// </summary>
        protected void PopulateControl(IEnumerable<string> boardNames)
		{
		    m_internalUpdating = true;

		    Filter.PopulateBoardsComboBox(boardNames);

			// Create a list of devices and add them to the category lists
			m_invisibleElements.Clear();
			m_visibleElements.Clear();
            KeyValuePair<TElement, List<CategoryNode>> element;
			foreach (var elementEntry in GetElements())
			{
                element = new KeyValuePair<TElement, List<CategoryNode>>(elementEntry, new List<CategoryNode>());

				// Determine category
				foreach (var category in m_categoryList)
				{
					// An element can join several categories or none; one with none stays in the
					// dictionaries but gets no node in RefreshCategory.
					if (category.Key.ElementInCategory(BomController, elementEntry))
					{
						element.Value.Add(category.Value);
					}
				}

				m_invisibleElements.Add(element.Key, element.Value);
            }

			// Refresh from the empty state and repopulate
			ProcessFilterChanged();

			m_internalUpdating = false;
		}

        protected abstract ITreeNode CreateNode(string text);
        protected abstract ITreeNode CreateElementNode(TElement element, Category<TElement> category);

        protected abstract ITreeNode GetNodeAt(int x, int y);

        protected abstract void SetExplorerMenuItem(ViewToolStripItems view, TElement item);

        protected abstract IEnumerable<TElement> GetElements();

        protected abstract string GetBoardName(TElement element);

        /// <summary>
        /// The base class only ever passes false for includeBoardName.
        /// </summary>
        protected abstract string GetFilterText(TElement element, bool includeBoardName);

        /// <summary>
        /// Unlike visibility, which is a substring test, this needs the whole text to match: filter
        /// "U1" shows "U1" and "U10" but only "U1" matches here.
        /// </summary>
        protected bool ElementMatchesFilter(TElement element)
		{
			return string.Equals(GetFilterText(element, false), m_filterParts[0], StringComparison.OrdinalIgnoreCase);
		}

		protected virtual void OnSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnFilterChanged()
		{
			if (FilterChanged != null)
			{
				FilterChanged(this, EventArgs.Empty);
			}
		}

		protected virtual void OnSelectionDoubleClick()
		{
			if (SelectionDoubleClick != null)
			{
				SelectionDoubleClick(this, EventArgs.Empty);
			}
		}

		protected virtual void OnTextAfterDotChanged(string newText)
		{
			if (TextAfterDotChanged != null)
			{
				TextAfterDotChanged(newText);
			}
		}

		protected void AddSubCategoryOption(string name)
		{
			ShowSubCategoriesEnabled = true;

			m_checkSubComponents.Text = name;
		}

		protected virtual void OnDragEnterSelector(DragEventArgs e)
		{
			// Every drag over the control is offered as a move.
			e.Effect = DragDropEffects.Move;
		}

		protected virtual void OnItemDragSelector(ItemDragEventArgs e)
		{
			// Starting an item drag is reported as a selection change.
			OnSelectionChanged();
		}

		/// <summary>
		/// Called with the node under the mouse; no node cancels the menu.
		/// </summary>
		protected virtual void OnContextMenuOpening(CancelEventArgs e, ITreeNode tn)
		{
			TElement data = null;
            if (tn == null)
            {
                e.Cancel = true;
                return;
            }

            // A node whose Tag is not a TElement, such as a sub-category node, gives null here,
            // and SetExplorerMenuItem is still called with it.
            data = tn.Tag as TElement;
			SetExplorerMenuItem(m_viewItems, data);

            if (data == null)
            {
                m_viewItems.ShowViewMenuItems(false);

                // If hiding the view items leaves nothing available, the menu is cancelled instead
                // of opening empty.
                if (!m_contextMenuStrip.Items.Cast<ToolStripItem>().Any(i => i.Available))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                m_viewItems.ShowViewMenuItems(true);
            }
		}

		/// <summary>
		/// Expects a non-empty element list, since it calls First on both the elements and the new
		/// nodes.
		/// </summary>
		private void AddNodes(IEnumerable<TElement> elements, CategoryNode category, ITreeNode parent, bool forceSelection)
		{
			// Create all nodes
			var nodes = new List<ITreeNode>();

			foreach (var element in elements)
			{
                var node = CreateElementNode(element, category.Category);

				node.Tag = element;
				// Node names come from the element's hash code, not its text.
				node.Name = element.GetHashCode().ToString();

				nodes.Add(node);
			}

			// Add the subnodes to the parent
			parent.AddSubNodes(nodes);

			if (forceSelection)
			{
				nodes.ForEach(n => n.Selected = true);
			}

			// Select the node if it meets the filter criteria
            var testEl = elements.First();

			if (ElementMatchesFilter(testEl))
			{
				nodes.First().Selected = true;
				
				if (!category.IsExpanded)
				{
					category.TreeNode.ExpandNode();
				}
			}
		}

		/// <summary>
		/// The base accepts every element whatever showAll is; an override can use showAll to hide
		/// elements.
		/// </summary>
		protected virtual bool FilterElementCore(TElement element, bool showAll)
		{
			return true;
		}

		/// <summary>
		/// Rebuilds one category's nodes from the visible elements, batching runs of consecutive
		/// elements bound for the same parent so AddNodes runs once per run.
		/// </summary>
		private void RefreshCategory(KeyValuePair<Category<TElement>, CategoryNode> category)
		{
			var cat = category.Key;
			var node = category.Value;

            var expanded = node.IsExpanded;

            // Sub-categories and nodes are cleared so the rebuild starts empty and sub-category
            // nodes are created anew when first needed.
            cat.ClearSubCategories();

			// Delete all nodes
			node.TreeNode.ClearAllSubNodes();

            ITreeNode lastSubNode = null;
            var subElements = new List<TElement>();

            // Example: visible A and B in sub-category X, C with none, then D in X gives three
            // batches: [A,B] under X, [C] under the category node, [D] under X again, with X
            // reused by name.
            foreach(var entry in m_visibleElements)
            {
                ITreeNode subNode = null;

                if (cat.ElementInCategory(BomController, entry.Key))
                {
                    if (ShowSubCategoriesCheckedAndVisible)
                    {
                        var subCategoryName = cat.GetSubCategoryName(entry.Key);

                        // An empty sub-category name puts the element directly under the category
                        // node.
                        if (subCategoryName.Length > 0)
                        {
                            var subCat = cat.GetSubCategory(subCategoryName);

                            var subCatNode = CreateSubCategoryNode(subCategoryName, subCat, node);

                            subNode = subCatNode;
                        }
                    }

                    if(subNode == null)
                    {
                        subNode = node.TreeNode;
                    }

                    // The batch is flushed when the target node changes; for the first element
                    // there is no previous target, so nothing is flushed yet.
                    if(lastSubNode != null && !subNode.Equals(lastSubNode) && subElements.Any())
                    {
                        AddNodes(subElements, node, lastSubNode, false);

                        subElements.Clear();
                    }

                    if(subNode != null)
                    {
                        subElements.Add(entry.Key);
                    }

                    lastSubNode = subNode;
                }
            }

            // Flushes the last batch, which the loop never flushes itself.
            if(subElements.Any())
            {
                AddNodes(subElements, node, lastSubNode, false);
            }

            // Restore expansion state
            if (expanded)
            {
                node.TreeNode.ExpandNode();
            }
        }

        /// <summary>
        /// Finds the sub-category node by name under the category node, creating and adding it on
        /// first use, so elements of one sub-category share a node.
        /// </summary>
        ITreeNode CreateSubCategoryNode(string name, SubCategory<TElement> subCat, CategoryNode catNode)
        {
            var node = catNode.TreeNode.GetSubNodeByName(name);

            if(node == null)
            {
                node = CreateNode(name);
                node.Tag = subCat;
                node.Name = name;
                catNode.TreeNode.AddSubNode(node);
            }

            return node;
        }

        private bool FilterElement(TElement element, bool showAll)
		{
			// show all or show only accessible and (accessible elements or patches) if "Show only accessible" is checked
			var show = FilterElementCore(element, showAll);

			if (show && AdditionalFilter != null)
			{
				show = AdditionalFilter(element);
			}

			return show;
		}

		/// <summary>
		/// Stores a copy of the category list so the destination does not share the list instance
		/// with the source.
		/// </summary>
		private void AddElement(Dictionary<TElement, List<CategoryNode>> list, KeyValuePair<TElement, List<CategoryNode>> element, bool useFilter)
		{
			list.Add(element.Key, new List<CategoryNode>(element.Value));
		}

		/// <summary>
		/// Pairs a category with the tree node that shows it; IsExpanded starts false and
		/// RefreshCategory reads it to decide whether to re-expand.
		/// </summary>
		protected class CategoryNode
		{
			public Category<TElement> Category;
			public TNode TreeNode;
			public bool IsExpanded;

			public CategoryNode(Category<TElement> category, TNode treeNode)
			{
				Category = category;
				TreeNode = treeNode;
				IsExpanded = false;
			}
		}

		private void m_checkAccessibleOnly_CheckChanged(object sender, EventArgs e)
		{
			// Ignored during PopulateControl, which calls ProcessFilterChanged itself once loading
			// is done.
			if (!m_internalUpdating)
			{
				ProcessFilterChanged();
			}
		}

		private void m_checkSubComponents_CheckChanged(object sender, EventArgs e)
		{
			if (!m_internalUpdating)
			{
				ProcessFilterChanged();
			}
		}

		protected void Selector_DoubleClick(object sender, EventArgs e)
		{
			OnSelectionDoubleClick();
		}

		protected void Selector_DragDrop(object sender, DragEventArgs e)
		{
			// Shows the wait cursor while the assigned handler runs; with no handler the drop does
			// nothing.
			using (CursorManager.Wait())
			{
				if (DragDropHdlr != null)
				{
					DragDropHdlr(e);
				}
			}
		}

		protected void Selector_DragEnter(object sender, DragEventArgs e)
		{
			OnDragEnterSelector(e);
		}

		protected void Selector_ItemDrag(object sender, ItemDragEventArgs e)
		{
			OnItemDragSelector(e);
		}

		protected void Selector_SelectionChanged()
		{
			OnSelectionChanged();
		}

        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is disposed only on explicit disposal, and the finally block makes
                // base.Dispose run even if that throws.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Lays out the filter panel docked at the top with the selector panel filling the rest,
        /// and wires the filter's FilterChanged and both checkboxes' CheckedChanged to the handlers
        /// that run ProcessFilterChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_panelFilter = new System.Windows.Forms.Panel();
            this.m_filter = new NetlistElementFilter();
            this.m_checkSubComponents = new System.Windows.Forms.CheckBox();
            this.m_checkAccessibleOnly = new System.Windows.Forms.CheckBox();
            this.m_panelTop = new MELMELIA.Controls.XJPanel();
            this.m_selectorPanel = new System.Windows.Forms.Panel();
            this.m_panelFilter.SuspendLayout();
            this.m_panelTop.ContentPanel.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // m_panelFilter
            // 
            this.m_panelFilter.Controls.Add(this.m_filter);
            this.m_panelFilter.Controls.Add(this.m_checkSubComponents);
            this.m_panelFilter.Controls.Add(this.m_checkAccessibleOnly);
            this.m_panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelFilter.Location = new System.Drawing.Point(0, 0);
            this.m_panelFilter.Name = "m_panelFilter";
            this.m_panelFilter.Size = new System.Drawing.Size(495, 79);
            this.m_panelFilter.TabIndex = 0;
            // 
            // m_filter
            // 
            this.m_filter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_filter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_filter.Location = new System.Drawing.Point(0, 0);
            this.m_filter.MinimumSize = new System.Drawing.Size(60, 0);
            this.m_filter.Name = "m_filter";
            this.m_filter.Size = new System.Drawing.Size(493, 26);
            this.m_filter.TabIndex = 0;
            this.m_filter.FilterChanged += new NetlistElementFilter.FilterHandler(this.ProcessFilterChanged);
            // 
            // m_checkSubComponents
            // 
            this.m_checkSubComponents.AutoSize = true;
            this.m_checkSubComponents.Location = new System.Drawing.Point(3, 54);
            this.m_checkSubComponents.Name = "m_checkSubComponents";
            this.m_checkSubComponents.Size = new System.Drawing.Size(127, 17);
            this.m_checkSubComponents.TabIndex = 2;
            this.m_checkSubComponents.Text = "&Show Sub-categories";
            this.m_checkSubComponents.UseVisualStyleBackColor = true;
            this.m_checkSubComponents.CheckedChanged += new System.EventHandler(this.m_checkSubComponents_CheckChanged);
            // 
            // m_checkAccessibleOnly
            // 
            this.m_checkAccessibleOnly.AutoSize = true;
            this.m_checkAccessibleOnly.Location = new System.Drawing.Point(3, 32);
            this.m_checkAccessibleOnly.Name = "m_checkAccessibleOnly";
            this.m_checkAccessibleOnly.Size = new System.Drawing.Size(173, 17);
            this.m_checkAccessibleOnly.TabIndex = 1;
            this.m_checkAccessibleOnly.Text = "Only Show &Accessible Devices";
            this.m_checkAccessibleOnly.UseVisualStyleBackColor = true;
            this.m_checkAccessibleOnly.CheckedChanged += new System.EventHandler(this.m_checkAccessibleOnly_CheckChanged);
            // 
            // m_panelTop
            // 
            this.m_panelTop.AutoSize = true;
            this.m_panelTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // m_panelTop.ContentPanel
            // 
            this.m_panelTop.ContentPanel.Controls.Add(this.m_selectorPanel);
            this.m_panelTop.ContentPanel.Controls.Add(this.m_panelFilter);
            this.m_panelTop.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelTop.ContentPanel.Location = new System.Drawing.Point(0, 25);
            this.m_panelTop.ContentPanel.Name = "ContentPanel";
            this.m_panelTop.ContentPanel.Size = new System.Drawing.Size(495, 365);
            this.m_panelTop.ContentPanel.TabIndex = 1;
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelTop.HeaderText = "<Name>";
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(495, 390);
            this.m_panelTop.TabIndex = 2;
            // 
            // m_selectorPanel
            // 
            this.m_selectorPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_selectorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_selectorPanel.Location = new System.Drawing.Point(0, 79);
            this.m_selectorPanel.Name = "m_selectorPanel";
            this.m_selectorPanel.Size = new System.Drawing.Size(495, 286);
            this.m_selectorPanel.TabIndex = 2;
            // 
            // SelectorBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelTop);
            this.Name = "SelectorBase";
            this.Size = new System.Drawing.Size(495, 390);
            this.m_panelFilter.ResumeLayout(false);
            this.m_panelFilter.PerformLayout();
            this.m_panelTop.ContentPanel.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
