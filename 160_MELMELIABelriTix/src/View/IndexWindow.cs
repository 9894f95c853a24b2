/*
 * A dockable index pane that shows the controller's index in a single-column list. When a row
 * whose Tag is IndexTargets is selected, it raises EntrySelected, and holding Ctrl requests a new
 * tab. PopulateAsync must run before the list shows anything.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Docking;
using MELMELIA.BelriTix.Application;
using MELMELIA.BelriTix.Controller;
using MELMELIA.BelriTix.Model;
using MELMELIA.BelriTix.Properties;

namespace MELMELIA.BelriTix.View
{
    [Lifetime(Lifetime.PerMatchingScope, LifetimeScope.AppWindow)]
    class IndexWindow : DockContent
    {
        /// <summary>
        /// This is the value GetPersistId returns; the form's Name is set separately to
        /// "IndexPane".
        /// </summary>
        public const string PersistId = "IndexWindow";

        readonly IHelpBrowserController m_controller;

        private System.ComponentModel.IContainer components;
        private ModelListView m_listIndex;
        private ColumnHeader m_listColumn;

        public event EventHandler<IndexEntrySelectedEventArgs> EntrySelected;

        public IndexWindow(IHelpBrowserController controller)
        {
            m_controller = controller;
            InitializeComponent();
            Icon = Resources.Index;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override string GetPersistId() => PersistId;

        public async Task PopulateAsync(CancellationToken cancelToken)
        {
            var index = await m_controller.Index;
            // Cancellation is checked after the await, so a cancelled populate leaves the list
            // model unchanged.
            cancelToken.ThrowIfCancellationRequested();
            m_listIndex.Model = index;
            // Sizes the only column to fit its longest entry.
            m_listIndex.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        void m_listIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listIndex.SelectedItems.Count > 0)
            {
                object tag = m_listIndex.SelectedItems[0].Tag;
                // Rows whose Tag is not IndexTargets are ignored.
                if (tag is IndexTargets)
                {
                    var targets = (IndexTargets)tag;

                    // The Ctrl state is read at the moment of selection, not at click time.
                    bool openInNewTab = (ModifierKeys & Keys.Control) != 0;
                    EntrySelected?.Invoke(this, new IndexEntrySelectedEventArgs(targets, openInNewTab));
                }
            }
        }

        private void InitializeComponent()
        {
            m_listIndex = new ModelListView();
            m_listColumn = new ColumnHeader();
            SuspendLayout();
            // 
            // m_listIndex
            // 
            m_listIndex.Columns.AddRange(new ColumnHeader[] { m_listColumn });
            m_listIndex.CursorState = default(MELMELIAListView.ListViewCursorState);
            m_listIndex.Dock = DockStyle.Fill;
            m_listIndex.FullRowSelect = true;
            m_listIndex.HeaderStyle = ColumnHeaderStyle.None;
            m_listIndex.Location = new System.Drawing.Point(0, 0);
            m_listIndex.MultiSelect = false;
            m_listIndex.Name = "m_listIndex";
            m_listIndex.Size = new System.Drawing.Size(311, 529);
            m_listIndex.TabIndex = 0;
            m_listIndex.UseCompatibleStateImageBehavior = false;
            m_listIndex.View = System.Windows.Forms.View.Details;
            m_listIndex.SelectedIndexChanged += new EventHandler(m_listIndex_SelectedIndexChanged);
            // 
            // IndexPane
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(311, 529);
            Controls.Add(m_listIndex);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HideOnClose = true;
            Name = "IndexPane";
            Text = "Index";
            ResumeLayout(false);
        }
    }
}
