/*
 * A dockable pane that shows search results from any list model. Populate sets the model, shows
 * and auto-sizes headers only when the model defines columns, then brings the pane forward and
 * selects the first row. A click, or Enter with no modifiers, raises SearchResultSelected for the
 * selected row, but only when its Tag is a Uri. Ctrl means a new tab, and an auto-hidden pane
 * hides itself again after raising the event.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Docking;
using MELMELIA.BelriTix.Application;
using MELMELIA.BelriTix.Properties;

namespace MELMELIA.BelriTix.View
{
    [Lifetime(Lifetime.PerMatchingScope, LifetimeScope.AppWindow)]
    class SearchWindow : DockContent
    {
        public const string PersistId = "SearchWindow";

        private System.ComponentModel.IContainer components;
        private ModelListView m_results;

        public event EventHandler<SearchResultSelectedEventArgs> SearchResultSelected;

        public SearchWindow()
        {
            InitializeComponent();
            Icon = Resources.Search;
        }

        protected override string GetPersistId() => PersistId;

        public void Populate(IListViewModel model)
        {
            m_results.Model = model;
            // Models without columns, such as ErrorResultSet, get no header row.
            if (model.Columns.Any())
            {
                m_results.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                m_results.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            else
            {
                m_results.HeaderStyle = ColumnHeaderStyle.None;
            }
            SetFocus();
        }

        void SetFocus()
        {
            // A visible, docked pane only needs activating. A hidden or auto-hidden pane must be
            // shown through the dock panel first.
            if (Visible && !IsAutoHidden)
            {
                Activate();
            }
            else
            {
                ShowAndEnsureVisible(DockPanel);
            }

            // Selecting and focusing the first row lets Enter open it straight away.
            if (m_results.Items.Count > 0)
            {
                m_results.Items[0].Selected = true;
                m_results.Focus();
            }
        }

        private void OpenSelectedDocument()
        {
            if (m_results.SelectedItems.Count > 0)
            {
                // Rows whose Tag is not a Uri, including an error row with a null default URI, do
                // nothing.
                var uri = m_results.SelectedItems[0].Tag as Uri;
                if (uri != null)
                {
                    bool openInNewTab = (ModifierKeys & Keys.Control) != 0;
                    SearchResultSelected?.Invoke(this, new SearchResultSelectedEventArgs(uri, openInNewTab));

                    // An auto-hidden pane collapses again once a result has been chosen.
                    if (DockHelper.IsAutoHideState(DockState))
                    {
                        Hide();
                    }
                }
            }
        }

        private void m_results_Click(object sender, EventArgs e)
        {
            OpenSelectedDocument();
        }

        private void m_results_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with any modifier is ignored, so Ctrl+Enter does not open anything; only
            // Ctrl+click gives a new tab.
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None)
            {
                OpenSelectedDocument();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_results = new ModelListView();
            ColumnHeader pageColumn = new ColumnHeader();
            ColumnHeader sectionColumn = new ColumnHeader();
            SuspendLayout();
            // 
            // m_results
            // 
            pageColumn.Text = "Page";
            m_results.Columns.AddRange(new ColumnHeader[] { pageColumn, sectionColumn });
            m_results.Cursor = Cursors.Default;
            m_results.CursorState = default(MELMELIAListView.ListViewCursorState);
            m_results.Dock = DockStyle.Fill;
            m_results.FullRowSelect = true;
            m_results.HeaderStyle = ColumnHeaderStyle.None;
            m_results.HideSelection = false;
            m_results.Location = new System.Drawing.Point(0, 0);
            m_results.MultiSelect = false;
            m_results.Name = "m_results";
            m_results.Size = new System.Drawing.Size(386, 538);
            m_results.TabIndex = 0;
            m_results.UseCompatibleStateImageBehavior = false;
            m_results.View = System.Windows.Forms.View.Details;
            m_results.Click += new EventHandler(m_results_Click);
            m_results.KeyDown += new KeyEventHandler(m_results_KeyDown);
            sectionColumn.Text = "Section";
            sectionColumn.Width = 250;
            // 
            // SearchWindow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(386, 538);
            Controls.Add(m_results);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HideOnClose = true;
            Name = PersistId;
            Text = "Search Results";
            ResumeLayout(false);
        }
    }
}
