using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Docking;
using MELMELIA.BelriTix.View;

namespace MELMELIA.BelriTix.Controller
{
    /// <summary>The contents pane: the table of contents of the help files as a tree loaded as it is opened.</summary>
    [Lifetime(Lifetime.PerMatchingScope, LifetimeScope.AppWindow)]
    internal class ContentsWindow : DockContent
    {
        public const string PersistId = "ContentsWindow";

        private readonly IHelpBrowserController m_controller;
        private readonly AsyncTreeView m_tree;

        public event EventHandler<TocItemSelectedEventArgs> ItemSelected;

        public ContentsWindow(IHelpBrowserController controller)
        {
            m_controller = controller;
            m_tree = new AsyncTreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "m_tree" };
            m_tree.NodeMouseClick += Tree_NodeMouseClick;
            m_tree.KeyDown += Tree_KeyDown;
            Controls.Add(m_tree);
            HideOnClose = true;
            Name = PersistId;
            Text = "Contents";
        }

        /// <summary>The address of the selected entry, or null.</summary>
        public Uri SelectedNode => (m_tree.SelectedNode?.Tag as ITocItem)?.Uri;

        protected override string GetPersistId() => PersistId;

        public async Task PopulateAsync(CancellationToken cancelToken)
        {
            var contents = await m_controller.Contents;
            cancelToken.ThrowIfCancellationRequested();
            await m_tree.SetModelAsync(contents);
        }

        public Task SelectNodeAsync(IEnumerable<IAsyncTreeViewNode> path)
        {
            return m_tree.SelectNodeAsync(path);
        }

        /// <summary>A click opens the entry; with Ctrl held, in a new tab.</summary>
        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Node.Tag is ITocItem item)
                ItemSelected?.Invoke(this, new TocItemSelectedEventArgs(item, (ModifierKeys & Keys.Control) != 0));
        }

        private void Tree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && m_tree.SelectedNode?.Tag is ITocItem item)
                ItemSelected?.Invoke(this, new TocItemSelectedEventArgs(item, e.Modifiers == Keys.Control));
        }
    }
}
