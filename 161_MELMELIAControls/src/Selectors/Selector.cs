/*
 * A generic tree selector control that hosts a MultiSelectTreeView and reports as its selection
 * the distinct elements tagged on the selected nodes. CreateCategoriesAndPopulate turns sorting
 * off, resets the category map and the tree, adds one top-level node per category, turns sorting
 * back on and then calls PopulateControl with the board names. Subclasses decide how each element
 * is named, and the overrides here create TreeNodeAdapter nodes for the base class. The members
 * prefixed Test_ expose the tree and the drag handlers to tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.Controls.Selectors
{
    [NonDesignable]
    public abstract class Selector<T> : SelectorBase<T, MultiSelectTreeView, TreeNodeAdapter> where T : class
    {
        #region public members

        /// <summary>
        /// Number of items selected
        /// </summary>
        public int SelectedItemCount
        {
            get
            {
                return m_treeSelector.SelectedNodesCount;
            }
        }

        /// <summary>
        /// The items currently selected.
        /// </summary>
        public List<T> SelectedItems
        {
            // Nodes whose Tag is not a T, such as category nodes, are skipped. Distinct turns an
            // element carried by more than one selected node into a single entry.
            get
            {
                // Always return new list to make clear to calling app all have to make
                // changes through Add or Remove
                return (from node in m_treeSelector.SelectedNodes
                        where node.Tag is T
                        select node.Tag)
                       .Cast<T>().Distinct().ToList();
            }
        }

        /// <summary>
        /// Whether selecting a category node also selects the elements under it.
        /// </summary>
        public bool ParentNodeSelectsAll
        {
            get => m_treeSelector.ParentNodeSelectsAll;
            set => m_treeSelector.ParentNodeSelectsAll = value;
        }

        #endregion
        #region protected constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected Selector(string headerText)
            :
            base(headerText)
        {
            // InitializeComponent creates m_treeSelector, so it has to run before any handler
            // below is attached.
            InitializeComponent();
            m_treeSelector.ContextMenuStrip = m_contextMenuStrip;
            // Need both of these if want to allow dragging from nodes to other controls
            m_treeSelector.ItemDrag += Selector_ItemDrag;
            m_treeSelector.DragDrop += Selector_DragDrop;
            m_treeSelector.DragEnter += Selector_DragEnter;
            m_treeSelector.DoubleClick += Selector_DoubleClick;
            m_treeSelector.SelectionChanged += Selector_SelectionChanged;
        }

        #endregion
        #region public methods

        public virtual void CreateCategoriesAndPopulate(IEnumerable<Category<T>> categories, IEnumerable<string> boardNames)
        {
            // Disable sorting whilst we add stuff (note: is sorting us)
            m_treeSelector.TreeViewNodeSorter = null;
            // A new map replaces the old one. SetCategories uses Dictionary.Add, so a duplicate
            // category throws ArgumentException and leaves the tree partly built with sorting
            // still off.
            m_categoryList = new Dictionary<Category<T>, CategoryNode>();
            m_treeSelector.Clear();
            SetCategories(categories);
            PopulateControl(boardNames);
        }

        #endregion
        #region private methods

        // Create parent nodes for list of categories given
        private void SetCategories(IEnumerable<Category<T>> categoryList)
        {
            foreach (Category<T> category in categoryList)
            {
                TreeNodeAdapter newNode = new TreeNodeAdapter(category.DisplayName);
                // The category node is tagged with its Category so it can be told apart from
                // element nodes.
                newNode.Tag = category;
                m_categoryList.Add(category, new CategoryNode(category, newNode));
                m_treeSelector.AddNewNode(newNode);
            }
            // Reenable sorting under treeview
            m_treeSelector.TreeViewNodeSorter = new TreeViewSorter();
        }

        #region Abstract methods

        protected abstract string GetElementName(T element, Category<T> category, bool includeBoardName);

        protected override ITreeNode CreateNode(string text)
        {
            return new TreeNodeAdapter(text);
        }

        protected override ITreeNode CreateElementNode(T element, Category<T> category)
        {
            // BoardNameRequired from the base class decides whether the element name includes the
            // board.
            return new TreeNodeAdapter(GetElementName(element, category, BoardNameRequired));
        }

        protected override ITreeNode GetNodeAt(int x, int y)
        {
            // Returns null when there is no node at that point or the node there is not a
            // TreeNodeAdapter.
            return m_treeSelector.GetNodeAt(x, y) as TreeNodeAdapter;
        }

        protected override void OnFilterChanged()
        {
            base.OnFilterChanged();
            // The tree is repainted after the base class has applied the new filter.
            m_treeSelector.Refresh();
        }

        #endregion

        #endregion
        #region generated methods

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be dispose; otherwise, false.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_treeSelector = new MELMELIA.Controls.MultiSelectTreeView();
            this.m_selectorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_selectorPanel
            // 
            this.m_selectorPanel.Controls.Add(this.m_treeSelector);
            // 
            // m_treeSelector
            // 
            this.m_treeSelector.AllowDrop = true;
            this.m_treeSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeSelector.HideSelection = false;
            this.m_treeSelector.Location = new System.Drawing.Point(0, 0);
            this.m_treeSelector.Name = "m_treeView";
            this.m_treeSelector.ShowLines = false;
            this.m_treeSelector.Size = new System.Drawing.Size(495, 286);
            this.m_treeSelector.TabIndex = 2;
            // 
            // Selector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "Selector";
            this.m_selectorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #region methods for testing

        public MultiSelectTreeView Test_TreeView
        {
            get
            {
                // Exposes the inner tree view to tests.
                return m_treeSelector;
            }
        }

        public void Test_DragDrop(DragEventArgs e)
        {
            Selector_DragDrop(this, e);
        }

        public bool Test_DragEnterWorks(DragEventArgs e)
        {
            // Returns true only when the drag-enter handler set the effect to Move.
            Selector_DragEnter(this, e);

            return e.Effect == DragDropEffects.Move;
        }

        public TreeNode Test_AddNodeToSelection(string nodeName)
        {
            return Test_AddNodeToSelection(m_treeSelector.Nodes, nodeName);
        }

        private TreeNode Test_AddNodeToSelection(TreeNodeCollection treeNodeCol, string nodeName)
        {
            // Depth-first search for an exact match of Text, compared case-sensitively with the
            // current culture. The first match found is added to the selection and returned; if
            // there is none, the result is null.
            foreach (TreeNode childNode in treeNodeCol)
            {
                if (String.Compare(childNode.Text, nodeName) == 0)
                {
                    m_treeSelector.AddNodeToSelection(childNode);

                    return childNode;
                }
                else
                {
                    TreeNode returnNode = Test_AddNodeToSelection(childNode.Nodes, nodeName);

                    if (returnNode != null)
                    {
                        return returnNode;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
