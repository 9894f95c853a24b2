/*
 * An abstract WinForms selector that shows elements grouped under header rows in a
 * TreeListComboExplorer. CreateCategoriesAndPopulate resets the category map, clears the control,
 * adds one header item per category (sorted by display name when asked), then populates the
 * elements. Subclasses supply each element row's cell texts and may add tooltips. The overrides
 * hook into SelectorBase's refresh, filter, context-menu and double-click steps: before a refresh
 * the top visible row index is saved, and afterwards empty nodes are collapsed and that row is
 * scrolled back into view. Double-clicking a header, or choosing "Select All in Group", selects
 * the header together with its children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
	#region Tree List Combo Selector

	[NonDesignable]
	public abstract class TreeListComboSelector<T> : SelectorBase<T, TreeListComboExplorer, TreeListItemAdapter> where T : class
	{
		#region Fields
		/// <summary>
		/// Returns the column texts for an element's row; CreateElementNode passes
		/// BoardNameRequired as includeBoardName.
		/// </summary>
		protected abstract string[] GetElementSubItems(T element, Category<T> category, bool includeBoardName);
		private readonly ToolStripMenuItem m_selectCategoryMenuItem = new("Select All in Group");
		/// <summary>
		/// Index of the top visible row, saved in OnCategoriesRefreshing and restored in
		/// OnCategoriesRefreshed.
		/// </summary>
		private int m_topItemIndex;
		/// <summary>
		/// Item under the cursor when the context menu last opened; it can be null or a non-header
		/// row, which is why the menu item is hidden in those cases.
		/// </summary>
		private TreeListItem m_lastRightClickedHeader;
		private IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// InitializeComponent must run first because it creates m_treeSelector, which the
		/// following lines configure and subscribe to.
		/// </summary>
		protected TreeListComboSelector(string headerText) : base(headerText)
		{
			InitializeComponent();
			m_treeSelector.ShowItemToolTips = true;
			
			m_treeSelector.ContextMenuStrip = m_contextMenuStrip;

			m_treeSelector.ItemDrag += Selector_ItemDrag;
			m_treeSelector.DragDrop += Selector_DragDrop;
			m_treeSelector.DragEnter += Selector_DragEnter;
			m_treeSelector.DoubleClick += Selector_DoubleClick;
			m_treeSelector.ExpandedStateChanged += Selector_ExpandedStateChanged;

			m_treeSelector.SelectionChangeCompleted += Selector_SelectionChanged;
			// Stays null until SetCategories assigns the per-header expand and sort data.
			m_treeSelector.DataDisplayInformation = null;
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					components?.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion

		#region Properties
		public int SelectedNodesCount
		{
			get
			{
				return m_treeSelector.SelectedItems.Count;
			}
		}

		public List<T> SelectedItems
		{
			get
			{
 				// Each selected item is expanded with Flatten, and only Tags of type T are kept,
 				// so headers (whose Tag is a Category<T>) drop out. Distinct matters when a header
 				// and its children are both selected: a header plus two of its children yields
 				// those two elements once each.
 				return m_treeSelector.SelectedItems
 					.Cast<TreeListItem>()
 					.SelectMany(i => i.Flatten())
 					.Select(i => i.Tag)
 					.OfType<T>()
 					.Distinct()
 					.ToList();
			}
		}


		#endregion

		#region Methods

		public void CreateCategoriesAndPopulate(Dictionary<Category<T>, string[]> categories, IEnumerable<string> boardNames, bool sortCategories)
		{
			// A fresh map is needed because SetCategories calls Add, which would throw for
			// categories left over from an earlier call.
			m_categoryList = new Dictionary<Category<T>, SelectorBase<T, TreeListComboExplorer, TreeListItemAdapter>.CategoryNode>();
			m_treeSelector.Clear();
			SetCategories(categories, sortCategories);
			PopulateControl(boardNames);
		}

		private void SetCategories(Dictionary<Category<T>, string[]> categoryList, bool sortCategories)
		{
			var categorySummaries = categoryList.ToList();
			if (sortCategories)
			{
				// Orders headers by DisplayName using string.CompareTo, which is
				// culture-sensitive.
				categorySummaries.Sort((a, b) => a.Key.DisplayName.CompareTo(b.Key.DisplayName));
			}

			// tell the updater that we are dealing with changes to the structure of the item - that way widths need to
			// be re-calculated and filtering can't be reset
			using (m_treeSelector.GetUpdater())
			{
				var headerExpandAndSortData = new List<ExpandAndSortData>();

				foreach (KeyValuePair<Category<T>, string[]> obj in categorySummaries)
				{
					var category = obj.Key;
					// One ExpandAndSortData per header, kept in the same order as the header nodes
					// are added.
					headerExpandAndSortData.Add(new(category.DisplayName));
					// The category is stored in Tag, so SelectedItems filters headers out;
					// ExpandedName holds the category's string array.
					var categoryNode = new TreeListItemAdapter(category.DisplayName)
					{
						Name = category.DisplayName,
						ExpandedName = obj.Value,
						IsHeaderItem = true,
						Tag = category
					};
					m_categoryList.Add(category, new SelectorBase<T, TreeListComboExplorer, TreeListItemAdapter>.CategoryNode(category, categoryNode));
					m_treeSelector.AddNode(categoryNode);
				}
				m_treeSelector.DataDisplayInformation = new ExpandAndSortDataCollection(headerExpandAndSortData);

				m_treeSelector.ResizeColumns();
			}
		}


		public override void ProcessFilterChanged()
		{
			base.ProcessFilterChanged();

			m_treeSelector.ResizeColumns();
		}

		protected override void AddContextMenuItems()
		{
			base.AddContextMenuItems();

			m_contextMenuStrip.Items.Add(m_selectCategoryMenuItem);
			m_selectCategoryMenuItem.Click += m_selectCategoryMenuItem_Click;
		}

		#endregion

		#region Overrides
		protected override void OnCategoriesRefreshing()
		{
			base.OnCategoriesRefreshing();

			if (m_treeSelector.TopItem != null)
			{
				m_topItemIndex = m_treeSelector.TopItem.Index;
			}
		}

		protected override void OnCategoriesRefreshed()
		{
			base.OnCategoriesRefreshed();

			//Collapse any empty category nodes
			foreach (var categoryDetails in m_categoryList)
			{
				// Walks each category's whole subtree, not just the header.
				CollapseEmptySubNodes(categoryDetails.Value.TreeNode);
			}

			// Any exception while restoring the scroll position is swallowed, leaving the view
			// where it is.
			try
			{
				//Set selector view to previously selected top item
				if (m_topItemIndex < m_treeSelector.Items.Count && m_treeSelector.Items[m_topItemIndex] != null)
				{
					// Example: if index 40 was saved and only 25 items remain, the else branch
					// scrolls to the last item instead.
					m_treeSelector.TopItem = m_treeSelector.Items[m_topItemIndex];
				}
				//If that index no longer exists in controller, go to the end
				else if(m_treeSelector.Items.Any())
				{
					m_treeSelector.TopItem = m_treeSelector.Items.Last();
				}
			}
			catch {} //Do nothing
		}

		protected override void OnFilterChanged()
		{
			base.OnFilterChanged();
			m_treeSelector.ResizeColumns();
		}

		protected override void OnContextMenuOpening(System.ComponentModel.CancelEventArgs e, ITreeNode tn)
		{
			var treeItem = (TreeListItem)tn;
			m_lastRightClickedHeader = treeItem;
			// Set on every opening, so the click handler only runs when the item shown was a
			// header with children.
			m_selectCategoryMenuItem.Visible = (treeItem?.IsHeaderItem == true && treeItem.SubNodes.Any()); //Only show this if header item is clicked, and it has subnodes
			base.OnContextMenuOpening(e, tn);
		}

		private void CollapseEmptySubNodes(TreeListItem node)
		{
			// Collapses each node that has no children, then recurses over all descendants.
			if (!node.SubNodes.Any())
			{
				node.CollapseNode();
			}

			foreach (var subNodeItem in node.SubNodes)
			{
				CollapseEmptySubNodes(subNodeItem);
			}
		}

		protected override ITreeNode CreateNode(string text)
		{
			return new TreeListItemAdapter(text);
		}

		protected override ITreeNode CreateElementNode(T element, Category<T> category)
		{
			var treeListItem = new TreeListItemAdapter(GetElementSubItems(element, category, BoardNameRequired));
			treeListItem.ToolTipText = GetToolTipText(element, category);
			treeListItem.ToolTipTitle = GetToolTipTitle(element, category);
			return treeListItem;
		}

		protected override ITreeNode GetNodeAt(int x, int y)
		{
			// Null when no item lies at that point or the item is not a TreeListItemAdapter.
			return m_treeSelector.GetItemAt(x, y) as TreeListItemAdapter;
		}

		protected override void OnSelectionDoubleClick()
		{
			//Works out if the double-click occurred on a header node with sub-nodes - double-clicking it will select ALL the sub-nodes
			var point = m_treeSelector.PointToClient(MousePosition);
			// MousePosition is in screen coordinates, so it is converted to the control's client
			// coordinates before the hit test.
			if (GetNodeAt(point.X, point.Y) is TreeListItem doubleClickedItem && doubleClickedItem.IsHeaderItem && doubleClickedItem.SubNodes.Any())
			{
				SelectChildNodes(doubleClickedItem);
			}

			base.OnSelectionDoubleClick();
		}

		#endregion

		#region Events / Helpers
		protected void SelectChildNodes(TreeListItem parentNode)
		{
			if (parentNode != null)
			{
				// Expanding first keeps the children visible before they are selected.
				if (!parentNode.Expanded)
				{
					// make sure the children are visible before selecting them
					m_treeSelector.ExpandNode(parentNode);
				}

				m_treeSelector.ClearSelection();

				// to improve the user experience, include the parent node as well as the children
				var nodes = parentNode.SubNodes.ToList();
				// The parent is appended after its children, so every child and the header end up
				// selected together.
				nodes.Add(parentNode);
				m_treeSelector.SelectItems(nodes);
			}
		}

		private void Selector_ExpandedStateChanged(object sender, EventArgs e)
		{
			// Skips the work while a bulk update is in progress, so expansions made during one
			// don't each trigger a resize and a selection update.
			if (ControlUpdater.Updating)
			{
				return;
			}

			using (m_treeSelector.GetUpdater(false, false))
			{
				m_treeSelector.ResizeColumns();
			}
			// Selection handling runs again because expanding or collapsing can change which rows
			// are visible.
			Selector_SelectionChanged();
		}

		private void m_selectCategoryMenuItem_Click(object sender, EventArgs e)
		{
			// the menu item is only visible if the header item is not null
			SelectChildNodes(m_lastRightClickedHeader);
		}

		protected virtual string GetToolTipText(T element, Category<T> category)
		{
			// The default is an empty tooltip; subclasses override this to supply text.
			return "";
		}

		protected virtual string GetToolTipTitle(T element, Category<T> category)
		{
			return "";
		}

		#endregion

		#region Windows Form Designer generated code

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer. 
		// Do not modify it using the code editor.
		public void InitializeComponent()
		{
			components = new Container();
			m_treeSelector = new TreeListComboExplorer();
			m_selectorPanel.SuspendLayout();
			SuspendLayout();
			// 
			// m_selectorPanel
			// 
			m_selectorPanel.Controls.Add(m_treeSelector);
			// 
			// m_treeList
			// 
			m_treeSelector.AllowDrop = true;
			m_treeSelector.ColumnSortingEnabled = false;
			m_treeSelector.CursorState = MELMELIA.Controls.Lists.MELMELIAListView.ListViewCursorState.Default;
			m_treeSelector.Dock = DockStyle.Fill;
			m_treeSelector.FirstClickedItem = null;
			m_treeSelector.FullRowSelect = true;
			m_treeSelector.HeaderStyle = ColumnHeaderStyle.None;
			m_treeSelector.HideSelection = false;
			m_treeSelector.LastClickedItem = null;
			m_treeSelector.Location = new Point(0, 0);
			m_treeSelector.Name = "m_treeList";
			m_treeSelector.Size = new Size(495, 286);
			m_treeSelector.TabIndex = 2;
			m_treeSelector.UseCompatibleStateImageBehavior = false;
			m_treeSelector.UserResizableCells = true;
			m_treeSelector.View = View.Details;
			m_treeSelector.OnlySortIfHeaderSelected = true;
			// 
			// TreeListComboSelector
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			Name = "TreeListComboSelector";
			m_selectorPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
	#endregion
}
