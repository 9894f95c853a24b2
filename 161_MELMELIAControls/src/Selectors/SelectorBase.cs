/*
 * Provides a filterable tree of elements grouped by category, with a filter box, a board choice
 * and two check boxes above it. Derived controls supply the elements, the nodes and the board
 * names. PopulateControl links each element from GetElements to the categories that accept it and
 * parks it in m_invisibleElements. ProcessFilterChanged then moves elements between the visible
 * and invisible maps by filter text, board, FilterElementCore and AdditionalFilter, and rebuilds
 * every category from the visible map. RefreshCategory groups consecutive visible elements under
 * the category node or a named sub-category node and hands each run to AddNodes, which also
 * selects an exact filter match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Trees;
using MELMELIA.DI;

namespace MELMELIA.Controls.Selectors
{
   /// <summary>
   /// TElement must be a reference type because OnContextMenuOpening reads node tags with as.
   /// Derived classes must set m_treeSelector and m_categoryList, since nothing in this class
   /// assigns them.
   /// </summary>
   public abstract class SelectorBase<TElement, TTree, TNode> : UserControl
      where TElement : class
      where TTree : ITreeControl
      where TNode : ITreeNode
   {
      /// <summary>
      /// Passed to every Category.ElementInCategory call, both when PopulateControl links elements
      /// and on each category refresh.
      /// </summary>
      [Autowire] private readonly IDeviceSelectorQueryService m_deviceQuery;
      /// <summary>
      /// Called again on every AddContextMenuItems, so each menu rebuild gets a new
      /// IViewToolStripItems instance.
      /// </summary>
      [Autowire] private readonly Func<IViewToolStripItems> m_viewItemsFactory;

      public event EventHandler SelectionChanged;
      public event EventHandler FilterChanged;
      public event EventHandler SelectionDoubleClick;
      public event Action<string> TextAfterDotChanged;

      public Action<DragEventArgs> DragDropHdlr { get; set; } = null;
      /// <summary>
      /// True only when the filter holds two or more boards.
      /// </summary>
      public bool BoardNameRequired => m_filter.Boards.Count > 1;
      /// <summary>
      /// Counts only the elements that passed the last filter pass, not every element loaded.
      /// </summary>
      public bool HasItems => m_visibleElements.Count > 0;
      protected NetlistElementFilter Filter => m_filter;

      protected bool AccessibleDevicesVisible { get { return m_checkAccessibleOnly.Visible; } set { m_checkAccessibleOnly.Visible = value; } }
      public bool AccessibleDevicesChecked { get { return m_checkAccessibleOnly.Checked; } set { m_checkAccessibleOnly.Checked = value; } }
      public bool AccessibleDevicesEnabled { get { return m_checkAccessibleOnly.Enabled; } set { m_checkAccessibleOnly.Enabled = value; } }
      public bool ShowSubCategoriesCheckedAndVisible => m_checkSubComponents.Visible && m_checkSubComponents.Checked;
      public bool ShowSubCategoriesChecked
      {
         get => m_checkSubComponents.Checked;
         // A hidden sub-category box keeps its current state, so setting this has no effect while
         // the option is disabled.
         set { if (m_checkSubComponents.Enabled) m_checkSubComponents.Checked = value; }
      }

      public bool ShowSubCategoriesEnabled
      {
         get { return m_checkSubComponents.Enabled; }
         set
         {
            m_checkSubComponents.Enabled = value;
            // Collapsing to the check box's Top cuts off the sub-category row; with the designer
            // sizes the panel goes from 79 to 54 pixels. Re-enabling restores
            // m_filterPanelFullHeight.
            m_panelFilter.Height = value ? m_filterPanelFullHeight : m_checkSubComponents.Top;
         }
      }
      public HeaderStripStyle HeaderStyle {get => m_panelTop.HeaderStyle; set => m_panelTop.HeaderStyle = value;
      }

      /// <summary>
      /// Changes only when a pass splits the filter text at a dot; otherwise it keeps its previous
      /// value.
      /// </summary>
      public string TextAfterDot { get; protected set; }

      /// <summary>
      /// When false, dots stay part of the text that elements must contain.
      /// </summary>
      protected bool SplitFilter { get; set; }

      public Predicate<TElement> AdditionalFilter
      {
         get { return m_additionalFilter; }
         set
         {
            // Delegate equality compares invocation lists, so assigning an equal delegate does not
            // re-run the filter, while any other value triggers a full pass at once.
            if (m_additionalFilter != value)
            {
               m_additionalFilter = value;
               ProcessFilterChanged();
            }
         }
      }
      
      /// <summary>
      /// Two slots: [0] is the text elements must contain, [1] is the text after the first dot.
      /// </summary>
      private string[] m_filterParts;
      private readonly int m_filterPanelFullHeight;
      private Predicate<TElement> m_additionalFilter;
      /// <summary>
      /// Set during PopulateControl so the check box handlers do not start extra filter passes.
      /// </summary>
      private bool m_internalUpdating;
      protected IViewToolStripItems m_viewItems;
      /// <summary>
      /// Maps each category to its tree node; RefreshCategory walks it on every filter pass.
      /// </summary>
      protected Dictionary<Category <TElement>, CategoryNode> m_categoryList;
      /// <summary>
      /// After PopulateControl every element sits in exactly one of these two maps, each with the
      /// list of category nodes that accepted it.
      /// </summary>
      protected Dictionary<TElement, List<CategoryNode>> m_visibleElements = new Dictionary<TElement, List<CategoryNode>> ();
      protected Dictionary<TElement, List<CategoryNode>> m_invisibleElements = new Dictionary<TElement, List<CategoryNode>> ();
      protected SelectorBase(string headerText) : this()
      {
         m_panelTop.HeaderText = headerText;
         // Must run before the next line, which shrinks the panel; the full height could not be
         // read afterwards.
         m_filterPanelFullHeight = m_panelFilter.Height;
         ShowSubCategoriesEnabled = false;
         TextAfterDot = string.Empty;
         SplitFilter = true;
         // Only this constructor allocates the two-slot array that ProcessFilterChanged writes
         // into and ElementMatchesFilter reads.
         m_filterParts = new [] { Filter.FilterText, string.Empty};
      }

      protected SelectorBase ()
      {
         InitializeComponent();
         m_contextMenuStrip.Opening += m_contextMenuStrip_Opening;
      }

      /// <summary>
      /// AddContextMenuItems calls the [Autowire] factory field, so it runs from this hook rather
      /// than from the constructor.
      /// </summary>
      [PostAutowire]
      private void PostAutowire()
      {
         AddContextMenuItems();
      }

      private void ProcessFilterChanged (object sender, EventArgs e)
      {
         ProcessFilterChanged();
      }
      /// <summary>
      /// Works incrementally. Elements whose status is unchanged stay in place, and only the ones
      /// that switch are moved between the two maps. Every category is then rebuilt from the
      /// visible map.
      /// </summary>
      public virtual void ProcessFilterChanged()
      {
         using (CursorManager.Wait())
         {
            using (m_treeSelector.GetUpdater())
            {
               // Selection is cleared before any nodes are rebuilt. The early return below also
               // skips OnFilterChanged.
               m_treeSelector.ClearSelection();
               // If no boards then no filtering is possible - so quit now
               if (Filter.Boards.Count == 0) return;

               // The loops below enumerate the live maps, which cannot be changed mid-enumeration,
               // so moves are collected here and applied afterwards.
               var visibleElements = new Dictionary<TElement, List<CategoryNode>> ();
               var invisibleElements = new Dictionary<TElement, List<CategoryNode>> ();

               // The filter holds no board while at most one board is loaded: every element is then on it.
               var currentBoard = Filter.SelectedBoard ?? "All Boards";

               // Split at the first dot only: "U12.3.1" gives parts "U12" and "3.1", and
               // TextAfterDotChanged fires with "3.1".
               if (SplitFilter && Filter.FilterText.Contains("."))
               {
                  m_filterParts = Filter.FilterText.Split(new char[] {'.'}, 2);
                  TextAfterDot = m_filterParts[1];
                  OnTextAfterDotChanged(TextAfterDot);
               }
               else
               {
                  m_filterParts[0] = Filter.FilterText;
                  m_filterParts[1] = string.Empty;
               }
               // Filtering
               foreach (var element in m_visibleElements)
               {
                  // Currently visible elements that fail any test are queued for hiding. Those
                  // that pass are left alone.
                  if (!GetFilterText(element.Key, false).Contains(m_filterParts[0], StringComparison.OrdinalIgnoreCase))
                  {
                     // NAME || MPN || MANUF || DESC need to be contained in filter to pass
                     AddElement(invisibleElements, element);
                     continue;
                  }
                  if (currentBoard != "All Boards" && currentBoard != GetBoardName(element.Key))
                  {
                     // If the filter text is for a specific board, the device needs to be on the selected board to pass
                     AddElement(invisibleElements, element);
                     continue;
                  }
                  // Unchecking the accessible-only box passes showAll as true.
                  if(!FilterElement(element.Key, !AccessibleDevicesChecked)) AddElement(invisibleElements, element);
               }
               // Filter through elements that don't meet the requirement
               foreach (var element in m_invisibleElements)
               {
                  // Currently hidden elements are queued for showing only if they pass the text,
                  // board and FilterElementCore/AdditionalFilter tests.
                  if (!GetFilterText(element.Key,false).Contains(m_filterParts[0], StringComparison.OrdinalIgnoreCase))
                  {
                     // NAME || MPN || MANUF || DESC need to be contained in filter to pass
                     continue;
                  }
                  if (currentBoard == "All Boards" || currentBoard == GetBoardName(element.Key))
                  {
                     // If the filter text is for a specific board, the device needs to be on the selected board to pass
                     if(FilterElement(element.Key, !AccessibleDevicesChecked)) AddElement(visibleElements, element);
                  }
               }
               foreach (var element in visibleElements)
               {
                  // Add throws on a key already present. This cannot happen here because each
                  // queued element came from the opposite map.
                  m_visibleElements.Add(element.Key, new List<CategoryNode>(element.Value));
                  m_invisibleElements.Remove(element.Key);
               }
               foreach (var element in invisibleElements)
               {
                  m_invisibleElements.Add(element.Key, new List<CategoryNode>(element.Value));
                  m_visibleElements.Remove(element.Key);
               }
               // Categories are rebuilt only after both maps are final, because RefreshCategory
               // reads m_visibleElements.
               using (var updates = new ControlUpdater())
               {
                  OnCategoriesRefreshing();
                  foreach (var cat in m_categoryList)
                  {
                     RefreshCategory(cat);
                  }
                  OnCategoriesRefreshed();
               }
            }
            // Raised after the tree updater is disposed, and only when at least one board exists.
            OnFilterChanged();
         }
      }

      /// <summary>
      /// Expands each category that holds the item and selects its node. Items currently filtered
      /// out are ignored.
      /// </summary>
      public void SelectItem(TElement item)
      {
         foreach (var element in m_visibleElements)
         {
            if (element.Key.Equals(item))
            {
               foreach (var parent in element.Value)
               {
                  var category = parent.Category;
                  if (category != null)
                  {
                     var catNode = m_categoryList[category];
                     if (!catNode.IsExpanded) catNode.TreeNode.ExpandNode();
                     foreach (var child in catNode.TreeNode.SubNodes)
                     {
                        // Only direct children of the category node are compared, not nodes under
                        // a sub-category node.
                        if(child.Tag.Equals(item)) child.Selected = true;
                     }
                  }
               }
            }
         }
      }

      public void ClearSelection()
      {
         m_treeSelector.ClearSelection();
      }

      public void ExpandCategory(Category<TElement> category)
      {
         // An unknown category is ignored.
         if (m_categoryList.TryGetValue(category, out CategoryNode node)) node.TreeNode.ExpandNode();
      }

      protected virtual void AddContextMenuItems()
      {
         AddContextMenuItems(ViewItemsOptions.All);
      }

      /// <summary>
      /// A call with no argument binds to the parameterless overload above, because C# prefers a
      /// candidate that needs no default filled in.
      /// </summary>
      protected virtual void AddContextMenuItems(ViewItemsOptions optionsToShow = ViewItemsOptions.All)
      {
         // Clearing first stops repeated calls from stacking duplicate items.
         m_contextMenuStrip.Items.Clear();
         m_viewItems = m_viewItemsFactory();
         m_viewItems.Install(m_contextMenuStrip, optionsToShow);
      }

      protected abstract ITreeNode CreateNode(string text);
      protected abstract ITreeNode CreateElementNode(TElement element, Category<TElement> category);
      protected abstract ITreeNode GetNodeAt(int x, int y);
      protected abstract void SetExplorerMenuItem(IViewToolStripItems view);
      protected abstract IEnumerable<TElement> GetElements();
      protected abstract string GetBoardName(TElement element);
      protected abstract string GetFilterText(TElement element, bool includeBoardName);
      protected virtual void OnCategoriesRefreshing() { }
      protected virtual void OnCategoriesRefreshed() { }

      /// <summary>
      /// Rebuilds both maps from GetElements and then runs one filter pass. GetElements must not
      /// yield the same element twice, since Dictionary.Add would throw.
      /// </summary>
      protected void PopulateControl(IEnumerable<string> boardNames)
      {
         m_internalUpdating = true;
         Filter.PopulateBoardsComboBox(boardNames);
         m_invisibleElements.Clear();
         m_visibleElements.Clear();

         foreach (var element in GetElements())
         {
            var catLink = new KeyValuePair<TElement, List<CategoryNode>>(element, new List<CategoryNode>());
            
            // An element matching no category is still stored, with an empty list, and is never
            // shown under any node.
            foreach (var category in m_categoryList)
            {
               if (category.Key.ElementInCategory(m_deviceQuery, element))
               {
                  catLink.Value.Add(category.Value);
               }
            }
            // Every element starts hidden, so the pass below decides each one through its second
            // loop.
            m_invisibleElements.Add(catLink.Key, catLink.Value);
         }
         ProcessFilterChanged();
         m_internalUpdating = false;
      }

      /// <summary>
      /// Clears and rebuilds one category's subtree from the visible map, batching runs of elements
      /// that share a parent node.
      /// </summary>
      private void RefreshCategory(KeyValuePair<Category<TElement>, CategoryNode> category)
      {
         var cat = category.Key;
         var categoryNode = category.Value;
         // Read before the sub-nodes are cleared and applied again at the end. It only ever
         // re-expands and never collapses.
         var expanded = categoryNode.IsExpanded;
         cat.ClearSubCategories();
         // clear sub nodes
         categoryNode.TreeNode.ClearAllSubNodes();
         ITreeNode previousNodeGroup = null;
         // First we need to determine if any selected items are part of this category
         var groupedElements = new List<TElement>();

         foreach (var element in m_visibleElements)
         {
            ITreeNode useNode = null;
            var elementInCategory = cat.ElementInCategory(m_deviceQuery, element.Key);
            if (!elementInCategory) continue;
            if (ShowSubCategoriesCheckedAndVisible)
            {
               var subCatName = cat.GetSubCategoryName(element.Key);
               // An empty sub-category name keeps the element directly under the category node.
               if (subCatName.Length > 0)
               {
                  var subCat = cat.GetSubCategory(subCatName);
                  var subCatNode = CreateSubCategoryNode(subCatName, subCat, categoryNode);
                  useNode = subCatNode;
               }
            }
            if (useNode == null)
               useNode = categoryNode.TreeNode;
            // The current batch is flushed when the parent changes. Elements A, B in sub X, then C
            // in Y, then D in X give batches [A,B] under X, [C] under Y and [D] under X again.
            if (previousNodeGroup != null && !(useNode.Equals(previousNodeGroup)) && groupedElements.Count > 0)
            {
               AddNodes(groupedElements, categoryNode, previousNodeGroup, false);
               groupedElements.Clear();
            }
            if(useNode != null) groupedElements.Add(element.Key);

            previousNodeGroup = useNode;
         }
         // Adds the last run, which the loop leaves unflushed.
         if (groupedElements.Count > 0)
            AddNodes(groupedElements, categoryNode, previousNodeGroup, false);
         if (expanded) categoryNode.TreeNode.ExpandNode();
      }

      private ITreeNode CreateSubCategoryNode(string name, SubCategory<TElement> subCat, CategoryNode catNode)
      {
         // An existing sub-category node is reused, so later runs with the same name join the node
         // created earlier in this refresh.
         var subNode = catNode.TreeNode.GetSubNodeByName(name);
         if (subNode == null)
         {
            subNode = CreateNode(name);
            subNode.Tag = subCat;
            subNode.Name = name;
            catNode.TreeNode.AddSubNode(subNode);
         }
         return subNode;
      }

      private bool FilterElement(TElement element, bool showAll)
      {
         var result = FilterElementCore(element, showAll);
         // AdditionalFilter is consulted only when FilterElementCore already passed.
         if (result && AdditionalFilter != null) result = AdditionalFilter(element);
         return result;
      }

      private void AddElement(Dictionary<TElement, List<CategoryNode>> list, KeyValuePair<TElement, List<CategoryNode>> element)
      {
         // Each map receives its own copy of the category list.
         list.Add(element.Key, new List<CategoryNode>(element.Value));
      }

      private void AddNodes(IEnumerable<TElement> elements, CategoryNode category, ITreeNode parent, bool forceSelection)
      {
         var newNodes = new List<ITreeNode>();
         foreach (var element in elements)
         {
            var elementNode = CreateElementNode(element, category.Category);
            elementNode.Tag = element;
            // Element nodes are named by the element's hash code.
            elementNode.Name = element.GetHashCode().ToString();
            newNodes.Add(elementNode);
         }

         parent.AddSubNodes(newNodes);
         // Every call in this class passes false.
         if (forceSelection) newNodes.ForEach(n => n.Selected = true);
         // Only the batch's first element is compared, and only for exact text. Filter "R1"
         // selects the R1 node when R1 leads the batch, and also expands the category.
         if (ElementMatchesFilter(elements.First()))
         {
            newNodes[0].Selected = true;
            if (!category.IsExpanded) category.TreeNode.ExpandNode();
         }
      }

      private void m_checkAccessibleOnly_CheckChanged(object sender, EventArgs e)
      {
         // Skipped while PopulateControl runs, because that method ends with its own filter pass.
         if ( ! m_internalUpdating) ProcessFilterChanged();
      }

      private void m_checkSubComponents_CheckChanged(object sender, EventArgs e)
      {
         if ( ! m_internalUpdating) ProcessFilterChanged();
      }

      protected void Selector_DoubleClick(object sender, EventArgs e)
      {
         OnSelectionDoubleClick();
      }

      protected void Selector_DragDrop(object sender, DragEventArgs e)
      {
         // BeginInvoke runs the handler later on the UI thread, after the drop event has returned,
         // under a wait cursor. A null handler does nothing.
         BeginInvoke(new Action(() => 
         {
            using (CursorManager.Wait())
            {
               DragDropHdlr?.Invoke(e);
            }
         }));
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

      /// <summary>
      /// Lets every element through by default; showAll is true when the accessible-only box is
      /// unchecked.
      /// </summary>
      protected virtual bool FilterElementCore(TElement element, bool showAll) { return true; }

      protected bool ElementMatchesFilter(TElement element)
      {
         // Exact match, case-insensitive, unlike the Contains test used for filtering: "r10"
         // matches "R10" but not "R1".
         return string.Equals(GetFilterText(element, false), m_filterParts[0], StringComparison.OrdinalIgnoreCase);
      }

      protected virtual void OnSelectionChanged()
      {
         SelectionChanged?.Invoke(this, EventArgs.Empty);
      }

      protected virtual void OnFilterChanged()
      {
         FilterChanged?.Invoke(this, EventArgs.Empty);
      }

      protected virtual void OnSelectionDoubleClick()
      {
         SelectionDoubleClick?.Invoke(this, EventArgs.Empty);
      }

      protected virtual void OnTextAfterDotChanged(string newText)
      {
         TextAfterDotChanged?.Invoke(newText);
      }

      private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
      {
         e.Cancel = false;
         // Control.MousePosition is in screen coordinates and is mapped into the tree's client
         // space before the node lookup.
         var mousePosition = m_treeSelector.PointToClient(Control.MousePosition);
         var tn = GetNodeAt(mousePosition.X, mousePosition.Y);
         OnContextMenuOpening(e, tn);
         var cms = (ContextMenuStrip)sender;
         cms?.NormaliseSeparators();
      }

      protected void AddSubCategoryOption(string name)
      {
         ShowSubCategoriesEnabled = true;
         m_checkSubComponents.Text = name;
      }

      protected virtual void OnDragEnterSelector(DragEventArgs e)
      {
         // Accepts every drag as a move, whatever data it carries.
         e.Effect = DragDropEffects.Move;
      }

      protected virtual void OnItemDragSelector(ItemDragEventArgs e)
      {
         // The default treats starting an item drag as a selection change.
         OnSelectionChanged();
      }

      protected virtual void OnContextMenuOpening(CancelEventArgs e, ITreeNode tn)
      {
         var tag = default(TElement);
         // m_viewItems must already exist, which AddContextMenuItems guarantees after injection.
         if (tn == null || !m_viewItems.ShouldBeDisplayed)
         {
            e.Cancel = true;
            return;
         }
         // A node whose tag is not a TElement, such as a sub-category node tagged with its
         // SubCategory, gives null here.
         tag = tn.Tag as TElement;

         SetExplorerMenuItem(m_viewItems);

         if (tag == null)
         {
            // if we're not over an element, only show the menu if there's other menu items to show
            m_viewItems.ShowViewMenuItems(false);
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
      /// Pairs a category with its tree node; IsExpanded reads the node's live state on each
      /// access.
      /// </summary>
      protected class CategoryNode
      {
         public Category<TElement> Category { get; }
         public TNode TreeNode { get; }
         public bool IsExpanded => TreeNode.IsExpanded;
         public CategoryNode(Category<TElement> category, TNode treeNode)
         {
            Category = category;
            this.TreeNode = treeNode;
         }
      }

      protected override void Dispose(bool disposing)
      {
         try
         {
            if (disposing && (components != null))
            {
               components.Dispose();
            }
         }
         finally
         {
            base.Dispose(disposing);
         }
      }

      #region Component Designer generated code

      [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
      private void InitializeComponent ()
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
         this.m_filter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.m_filter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.m_filter.Location = new System.Drawing.Point(0, 0);
         this.m_filter.MinimumSize = new System.Drawing.Size(60, 0);
         this.m_filter.Name = "m_filter";
         this.m_filter.Size = new System.Drawing.Size(493, 26);
         this.m_filter.TabIndex = 0;
         // Every filter control change runs a full pass, and this handler does not check
         // m_internalUpdating.
         this.m_filter.FilterChanged += new System.EventHandler(this.ProcessFilterChanged);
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
         // The Fill-docked selector panel is added before the Top-docked filter panel, so the
         // filter panel takes the top strip and the selector fills the rest.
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
      #endregion

      private IContainer components;
      private Panel m_panelFilter;
      private NetlistElementFilter m_filter;
      private CheckBox m_checkSubComponents;
      private CheckBox m_checkAccessibleOnly;
      private XJPanel m_panelTop;
      protected Panel m_selectorPanel;
      protected ContextMenuStrip m_contextMenuStrip;
      /// <summary>
      /// Used by ProcessFilterChanged, ClearSelection and the menu handler; a derived class must
      /// assign it before any of these run.
      /// </summary>
      protected TTree m_treeSelector;
   }
}
