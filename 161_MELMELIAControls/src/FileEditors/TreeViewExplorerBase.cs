/*
 * A tree-view explorer that turns headers, their entries and each entry's includes into nodes of
 * m_files. A header node's Tag holds its header object, while entry and include nodes hold their T
 * arguments. A mouse click or the Enter key sends the node to DisplayFileNode, which passes the
 * node's arguments to the subclass's DisplayDocument. Only nodes that have a parent are displayed,
 * so top-level nodes are never opened. Subclasses supply DisplayDocument and fill the tree through
 * AddHeader and AddEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.Trees;


namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// These attributes pair this abstract generic type with ConcreteTreeViewExplorerBase through
    /// ConcreteClassProvider.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteTreeViewExplorerBase))]
    public abstract class TreeViewExplorerBase<T> : ExplorerBase
    {
        /// <summary>
        /// A header is identified by its key, and its entries are held in a caseless collection
        /// keyed by display name.
        /// </summary>
        protected class ExplorerHeader<U> : IHasKey
        {
            public string Key => m_headerKey;

            public ExplorerHeader(string headerText, string headerKey)
            {
                m_entries = new CaselessStringKeyCollection<ExplorerEntry<U>>();
                m_headerKey = headerKey;
                HeaderText = headerText;
            }

            /// <summary>
            /// Returns false without adding anything when the collection already contains the
            /// entry.
            /// </summary>
            public bool AddEntry(ExplorerEntry<U> entry)
            {
                if (!m_entries.Contains(entry))
                {
                    m_entries.Add(entry);
                    return true;
                }
                return false;
            }

            public void RemoveEntry(ExplorerEntry<U> entry) => m_entries.Remove(entry);

            public void Clear() => m_entries.Clear();

            public ExplorerEntry<U> this[string docKey] => m_entries[docKey];

            public IEnumerable<ExplorerEntry<U>> Entries => m_entries;

            private readonly CaselessStringKeyCollection<ExplorerEntry<U>> m_entries;
            public readonly string HeaderText;
            private readonly string m_headerKey;
        }

        /// <summary>
        /// An entry is keyed by its display name. Its includes are keyed by display name, and each
        /// carries its own arguments.
        /// </summary>
        protected class ExplorerEntry<U> : IHasKey
        {
            public string Key => DisplayName;

            public string DisplayName { get; }

            public U Args { get; }

            public bool FlagItem { get; set; }

            public IEnumerable<(string, U)> Includes => m_includes.Select(x => (x.Key, x.Value));

            public ExplorerEntry(string displayName, U args)
            {
                DisplayName = displayName;
                Args = args;
            }

            /// <summary>
            /// Adding an include whose name already exists is ignored, so the arguments first
            /// stored under that name are kept.
            /// </summary>
            public void AddInclude(string includeDisplayName, U args)
            {
                if (!m_includes.ContainsKey(includeDisplayName))
                {
                    m_includes.Add(includeDisplayName, args);
                }
            }

            public bool RemoveInclude(string inc) => m_includes.Remove(inc);

            public void ClearIncludes() => m_includes.Clear();

            private readonly Dictionary<string, U> m_includes = new Dictionary<string, U>();
        }

        public abstract DocumentBase DisplayDocument(T args);

        public TreeViewExplorerBase(IFileEditor parent)
                : base(parent)
        {
            InitializeComponent();
            m_files.OverrideDoubleClickLocations =
                    TreeViewHitTestLocations.Image |
                    TreeViewHitTestLocations.Label |
                    TreeViewHitTestLocations.StateImage;
        }

        /// <summary>
        /// A node is created only when no top-level header has this key. Otherwise the entries
        /// merge into the existing node, whose Tag keeps the old header object. Entries whose names
        /// are already present under that header are skipped by AddEntry.
        /// </summary>
        protected void AddHeader(ExplorerHeader<T> newHeader)
        {
            if (!TryGetHeader(newHeader.Key, out var existingHeader, out var existingHeaderNode))
            {
                TreeNode header = new TreeNode(newHeader.HeaderText) { Name = newHeader.Key, Tag = newHeader };
                m_files.Nodes.Add(header);
            }

            foreach (var entry in newHeader.Entries)
            {
                AddEntry(newHeader.Key, entry);
            }
        }

        /// <summary>
        /// Returns false when a node with the same text already exists under the header, or at top
        /// level when headerKey is null. The check compares text case-sensitively. An unknown
        /// header key places the entry at top level, and flagged entries are drawn in red.
        /// </summary>
        protected bool AddEntry(string headerKey, ExplorerEntry<T> newEntry)
        {
            var existingNode = GetNode(headerKey, newEntry.DisplayName);
            if (existingNode != null)
            {
                return false;
            }

            // Includes become child nodes tagged with their own arguments, so clicking one opens
            // it through DisplayFileNode.
            TreeNode fileNode = new TreeNode(newEntry.DisplayName) { Tag = newEntry.Args };
            foreach (var include in newEntry.Includes)
            {
                var includeNode = new TreeNode(include.Item1)
                {
                    Tag = include.Item2
                };
                fileNode.Nodes.Add(includeNode);
            }
            if (newEntry.FlagItem)
            {
                fileNode.ForeColor = Color.Red;
            }
            if (TryGetHeader(headerKey, out var header, out var node))
            {
                node.Nodes.Add(fileNode);
            }
            else
            {
                m_files.Nodes.Add(fileNode);
            }
            return true;
        }

        /// <summary>
        /// Clears header nodes as well as entries, since headers are ordinary top-level nodes.
        /// </summary>
        protected virtual void ClearEntries()
        {
            m_files.Nodes.Clear();
        }

        /// <summary>
        /// Scans only top-level nodes and skips any whose Tag is not a header. The first exact key
        /// match wins.
        /// </summary>
        private bool TryGetHeader(string headerKey, out ExplorerHeader<T> header, out TreeNode node)
        {
            foreach (TreeNode headerNode in m_files.Nodes)
            {
                if (!(headerNode.Tag is ExplorerHeader<T> nodeHeader))
                    continue;
                if (nodeHeader.Key != headerKey) continue;
                header = nodeHeader;
                node = headerNode;
                return true;
            }
            header = null;
            node = null;
            return false;
        }

        /// <summary>
        /// A null header key searches top-level node texts. Otherwise it searches the children of
        /// every header matching the key and returns the first node whose text equals itemKey.
        /// </summary>
        private TreeNode GetNode(string headerKey, string itemKey)
        {
            return headerKey == null
                           ? m_files.Nodes.Cast<TreeNode>().Where(headerNode => headerNode.Text == itemKey).FirstOrDefault()
                           : m_files.Nodes.Cast<TreeNode>().Where(headerNode => HeaderKeyMatches(headerNode, headerKey))
                                    .SelectMany(headerNode => headerNode.Nodes.Cast<TreeNode>(), (headerNode, entryNode) => new {headerNode, entryNode})
                                    .Where(a => a.entryNode.Text == itemKey).Select(a => a.entryNode).FirstOrDefault();
        }

        private bool HeaderKeyMatches(TreeNode headerNode, string headerKey)
        {
            return headerNode.Tag is ExplorerHeader<T> nodeHeader && nodeHeader.Key == headerKey;
        }

        private void Files_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DisplayFileNode(e.Node);
        }

        private void m_files_EnterKeyPressed(object sender, EventArgs e)
        {
            if (m_files.SelectedNode != null)
            {
                DisplayFileNode(m_files.SelectedNode);
            }
        }

        /// <summary>
        /// Top-level nodes, whether headers or headerless entries, are ignored. The node must not
        /// be null.
        /// </summary>
        public void DisplayFileNode(TreeNode node)
        {
            if (node.Parent != null)
            {
                // The cast throws if the Tag does not hold a T.
                var args = (T)node.Tag;
                DisplayDocument(args);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Controls

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Protected so that subclasses can read and fill the tree directly.
        /// </summary>
        protected MELMELIATreeView m_files;

        private void InitializeComponent()
        {
            this.m_files = new MELMELIATreeView();
            this.SuspendLayout();

            this.m_files.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_files.FullRowSelect = true;
            this.m_files.Location = new System.Drawing.Point(0, 0);
            this.m_files.Name = "m_files";
            this.m_files.Size = new System.Drawing.Size(408, 380);
            this.m_files.TabIndex = 0;
            this.m_files.EnterKeyPressed += new System.EventHandler(this.m_files_EnterKeyPressed);
            this.m_files.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.Files_NodeMouseClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 380);
            this.Controls.Add(this.m_files);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TreeViewExplorerBase";
            this.Text = "TreeViewExplorerBase";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
