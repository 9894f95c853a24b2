/*
 * A WinForms help viewer that hosts tabbed HelpDocument pages and docked contents, index and
 * search tool windows in a DockPanel, and acts as the view for an IHelpBrowserController. The
 * constructor wires the tool windows so their selections are re-raised as this form's own events.
 * OnLoad hands the form to the controller, and InitialiseAsync then restores the docking layout,
 * fills the contents and index windows and focuses the search box. Navigation and commands go
 * through the active tab, which is created on demand. Closing happens in two passes so that layout
 * saving and asynchronous cleanup finish before the form really closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.Settings;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Controls.Trees;
using MELMELIA.Docking;
using MELMELIA.Win32;
using MELMELIA.BelriTix.Controller;
using WDocking = MELMELIA.Docking;

namespace MELMELIA.BelriTix.View
{
    [Lifetime(Lifetime.Singleton, LifetimeScope.HelpViewer)]
    internal class HelpWindow : XJForm, IHelpBrowser
    {
        /// <summary>
        /// Win32 WM_APPCOMMAND message id, checked in WndProc so the browser back and forward
        /// commands (for example from mouse side buttons) drive tab history.
        /// </summary>
        private const int WmAppCommand = 0x0319;

        private readonly ContentsWindow m_contents;
        private readonly IndexWindow m_index;
        private readonly SearchWindow m_search;
        private readonly IHelpBrowserController m_controller;
        private readonly ICleanupManager m_cleanup;
        /// <summary>
        /// The tab that receives navigation and menu commands. It may be null or already disposed
        /// after its tab closes; GetActiveDocument replaces it in that case.
        /// </summary>
        private HelpDocument m_activeDocument;
        /// <summary>
        /// Called once per new tab, so every tab gets its own HelpDocument instance.
        /// </summary>
        private readonly Func<HelpDocument> m_documentFactory;
        /// <summary>
        /// Stays null until InitialiseAsync runs, which is why OnFormClosing saves the layout
        /// through a null-conditional call.
        /// </summary>
        private ApplicationDockingSettings m_dockingSettings;
        /// <summary>
        /// Set when the first close pass starts cleanup, so the second Close call skips the
        /// cancel-and-cleanup path and lets the form close.
        /// </summary>
        private bool m_closing;
        private bool m_disposed;

        /// <summary>
        /// InitializeComponent never creates this container; SetInitialFocus creates it on demand
        /// so the focus timer is disposed along with the form.
        /// </summary>
        private IContainer components;
        private DockPanel m_dockPanel;
        private ToolStripSearchBox m_textBoxSearch;
        private ToolStripButton m_buttonBack;
        private ToolStripButton m_buttonForward;
        private ToolStripMenuItem m_menuViewContents;
        private ToolStripMenuItem m_menuViewIndex;
        private ToolStripMenuItem m_menuViewSearch;
        private ToolStripButton m_buttonLocate;
        private ToolStripMenuItem m_menuFilePrint;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem m_menuEditBack;
        private ToolStripMenuItem m_menuEditForward;

        public event EventHandler<TocItemSelectedEventArgs> TocItemSelected;
        public event EventHandler<IndexEntrySelectedEventArgs> IndexEntrySelected;
        public event EventHandler<SearchResultSelectedEventArgs> SearchResultSelected;
        public event EventHandler ShowFindDialog;
        public event EventHandler<NavigatedEventArgs> Navigated;
        public event EventHandler<HelpDocument> ActiveDocumentChanged;

        public Uri SelectedTocItem
        {
            get { return m_contents.SelectedNode; }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Completed in OnShown. DisplayErrorAsync waits on it so an error box cannot appear before
        /// its owner window is on screen.
        /// </summary>
        private readonly TaskCompletionSource<bool> m_firstDisplayed = new TaskCompletionSource<bool>();

        public HelpWindow(IHelpBrowserController controller, ContentsWindow contentsWindow, IndexWindow indexWindow, SearchWindow searchWindow, Func<HelpDocument> documentFactory, IFormLayoutSettings formSettings, ICleanupManager cleanup)
            : base(formSettings)
        {
            m_controller = controller;
            m_documentFactory = documentFactory;
            m_cleanup = cleanup;

            // Must run before the search box and menu items below are touched, because it creates
            // them.
            InitializeComponent();

            Icon = Properties.Resources.BelriTix;
            IsIndependentTopLevelWindow = true;

            var searchBoxAdapter = m_textBoxSearch.EnableAsyncSuggestionSource();
            searchBoxAdapter.SuggestionSource = new AsyncSuggestionSource(m_controller.GetSearchSuggestionAsync);

            m_contents = contentsWindow;
            SetupWindowViewMenu(m_contents, m_menuViewContents);
            // Re-raised with this form as sender, so subscribers see the browser rather than the
            // tool window.
            m_contents.ItemSelected += (_, e) => TocItemSelected?.Invoke(this, e);

            m_index = indexWindow;
            m_menuViewIndex.Visible = false; // For now hide the index window.

            // The index window gets no view-menu wiring, but its selections are still forwarded
            // and it is still populated in InitialiseAsync.
            m_index.EntrySelected += (_, e) => IndexEntrySelected?.Invoke(this, e);

            m_search = searchWindow;
            SetupWindowViewMenu(m_search, m_menuViewSearch);
            m_search.SearchResultSelected += (_, e) => SearchResultSelected?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Only a disposing call sets the flag, so once the form has been disposed with managed
            // cleanup, later calls return before reaching base.Dispose again.
            if (m_disposed)
                return;

            if (disposing)
            {
                components?.Dispose();
                m_disposed = true;
            }

            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The controller gets its view only once the form is loading, so its calls back into
            // the view happen after the window handle exists.
            m_controller.View = this;
        }

        public async Task InitialiseAsync(ApplicationDockingSettings dockingSettings, System.Threading.CancellationToken cancelToken)
        {
            m_dockingSettings = dockingSettings;
            // Persisted layout is loaded first. Any tool window it does not restore keeps
            // DockState.Unknown, and SetupDefaultLayout places that window next.
            dockingSettings.LoadDocking(m_dockPanel, GetContentFromPersistString);

            SetupDefaultLayout();

            if (m_contents.DockState != DockState.Hidden)
                m_contents.Activate();

            // Contents and index are populated one after the other; cancellation is checked only
            // after both, and focus is set only when the load was not cancelled.
            await m_contents.PopulateAsync(cancelToken);

            await m_index.PopulateAsync(cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            SetInitialFocus();
        }

        private void SetInitialFocus()
        {
            // Give the window time to fully initialise before attempting to set focus.
            var focusTimer = new Timer { Interval = 200, Enabled = true };
            // The components container may still be null here, so it is created on demand before
            // the timer is added to it.
            if (components == null)
                components = new Container();
            components.Add(focusTimer);
            focusTimer.Tick += (_, e) =>
            {
                // The timer is disabled on its first tick, so it fires once. The IsDisposed check
                // covers a form that closed within the 200 ms wait.
                focusTimer.Enabled = false;
                if (IsDisposed)
                    return;

                // The owning tool strip is focused before the box itself; both steps are
                // null-tolerant.
                m_textBoxSearch?.Owner?.Focus();
                m_textBoxSearch?.Focus();
            };
        }

        public async Task DisplayErrorAsync(string message)
        {
            await m_firstDisplayed.Task;

            DialogBoxHelper.Show(() => MessageBox.Show(this, message, "BelriTix", MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.HelpContent);
        }

        public void Navigate(Uri uri, bool openInNewTab = false)
        {
            if (InvokeRequired)
            {
                // Called from another thread, the navigation is queued and this method returns
                // before it runs. A form disposed in the meantime skips it.
                this.BeginInvoke(new Action(() =>
                {
                    if (!IsDisposed)
                        DoNavigate();
                }));
            }
            else
            {
                DoNavigate();
            }

            void DoNavigate()
            {
                // With openInNewTab a fresh tab is made active first. Otherwise the current tab is
                // reused, or a new one is created if none is live.
                if (openInNewTab)
                    CreateNewDocument();

                GetActiveDocument().Navigate(uri);
            }
        }

        public Task SelectTocEntryAsync(IEnumerable<IAsyncTreeViewNode> path)
        {
            return m_contents.SelectNodeAsync(path);
        }

        private void SetupDefaultLayout()
        {
            // Unknown means the saved layout did not include the window. Contents is shown docked
            // left; index and search are attached hidden, with VisibleState set so that showing
            // them later puts them on the left and right.
            if (m_contents.DockState == DockState.Unknown)
            {
                m_contents.Show(m_dockPanel, DockState.DockLeft);
            }

            if (m_index.DockState == DockState.Unknown)
            {
                m_index.DockPanel = m_dockPanel;
                m_index.DockState = DockState.Hidden;
                m_index.VisibleState = DockState.DockLeft;
            }

            if (m_search.DockState == DockState.Unknown)
            {
                m_search.DockPanel = m_dockPanel;
                m_search.DockState = DockState.Hidden;
                m_search.VisibleState = DockState.DockRight;
            }
        }

        private HelpDocument GetActiveDocument()
        {
            // A null field or a disposed tab (for example one the user closed) both lead to a new
            // tab. CreateNewDocument sets the field through SetActiveDocument, so the result is
            // the new tab.
            if(m_activeDocument?.IsDisposed ?? true)
                CreateNewDocument();

            return m_activeDocument;
        }

        private void SetActiveDocument(HelpDocument value)
        {
            // The equality check stops the same handlers from being attached twice when Activated
            // and VisibleChanged both report the same tab.
            if (m_activeDocument == value)
                return;

            if (m_activeDocument != null)
            {
                // Handlers are removed from the previous tab, so history changes in background
                // tabs no longer move the toolbar buttons or raise Navigated.
                m_activeDocument.BackForwardStateChanged -= Document_BackForwardStateChanged;
                m_activeDocument.Navigated -= Document_AddressChanged;
            }

            m_activeDocument = value;

            if (m_activeDocument != null)
            {
                m_activeDocument.BackForwardStateChanged += Document_BackForwardStateChanged;
                m_activeDocument.Navigated += Document_AddressChanged;

                m_activeDocument.Select();
            }

            // Passing null disables both buttons and raises ActiveDocumentChanged with null.
            UpdateBackForwardButtons(m_activeDocument);
            ActiveDocumentChanged?.Invoke(this, m_activeDocument);
        }

        private HelpDocument CreateNewDocument()
        {
            HelpDocument document = m_documentFactory();
            document.Text = "New Tab";
            document.Icon = Icon;

            // Both handlers make a tab active when the user switches to it. Showing the tab can
            // raise them too, which the equality check in SetActiveDocument absorbs.
            document.VisibleChanged += (_, e) =>
            {
                if (document.Visible)
                    SetActiveDocument(document);
            };
            document.Activated += (_, e) =>
            {
                SetActiveDocument(document);
            };

            document.Show(m_dockPanel, DockState.Document);
            m_dockPanel.RefreshActiveWindow();

            SetActiveDocument(document);

            // Not sure this this is required but will try document select after the ui has been processed.
            BeginInvoke(new Action(() => document.Select()));

            return document;
        }

        /// <summary>
        /// Keeps the menu check state and the window's hidden state in step in both directions.
        /// Example: closing the window sets DockState to Hidden, the second handler clears Checked,
        /// and the first handler then finds Checked equal to isVisible and does nothing, so the two
        /// handlers never loop.
        /// </summary>
        private void SetupWindowViewMenu(DockContent window, ToolStripMenuItem menu)
        {
            menu.CheckOnClick = true;
            menu.CheckedChanged += (_, e) =>
                    {
                        var isVisible = window.DockState != DockState.Hidden;
                        if (menu.Checked != isVisible)
                        {
                            if (menu.Checked)
                                window.Show();
                            else
                                window.Hide();
                        }
                    };

            window.DockStateChanged += (_, e) =>
                    {
                        var isVisible = window.DockState != DockState.Hidden;
                        if (menu.Checked != isVisible)
                            menu.Checked = isVisible;
                    };
        }

        async Task SearchAsync()
        {
            try
            {
                // Search text is trimmed first. A cancelled search leaves the previous results in
                // place; any other exception escapes to the async void key handler.
                var results = await m_controller.SearchAsync(m_textBoxSearch.Text.Trim());
                PopulateSearchResults(results);
            }
            catch (OperationCanceledException)
            {
                // User cancelled the search
            }
        }

        private void PopulateSearchResults(IListViewModel results)
        {
            m_search.Populate(results);
        }

        private async Task SyncContentsAsync()
        {
            try
            {
                // GetActiveDocument creates a blank tab if none is live; such a tab has no Address
                // yet, so the method returns there.
                var document = GetActiveDocument();
                if (document == null || document.Address == null)
                    return;

                await m_controller.SyncContentsAsync(document.Address);
                // Contents is shown only after the controller finishes syncing. An IOException
                // skips this step and is swallowed.
                m_contents.ShowAndEnsureVisible(m_dockPanel);
            }
            catch (IOException)
            {

            }
        }

        private IDockContent GetContentFromPersistString(string persistString)
        {
            // Only the three tool-window names map to the existing instances; any other persisted
            // name yields null.
            var (name, _) = DockPanel.SplitPersistString(persistString);
            switch (name)
            {
                case "ContentsWindow":
                    return m_contents;
                case "SearchWindow":
                    return m_search;
                case "IndexWindow":
                    return m_index;

                default:
                    return null;
            }
        }

        protected override async void OnFormClosing(FormClosingEventArgs e)
        {
            // Second pass, reached through the Close call below: it returns without cancelling and
            // without calling base, so the close goes through.
            if (m_closing)
                return;

            base.OnFormClosing(e);

            m_dockingSettings?.SetDocking(m_dockPanel);

            // First pass: the layout is saved and the close is cancelled. The flag is set before
            // awaiting cleanup so a repeated close request does not start cleanup twice.
            e.Cancel = true;
            m_closing = true;
            await m_cleanup.CleanupAsync();

            Close();
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless TESTING_ENABLED is defined.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        private void ReportSyncError(Exception e)
        {
            MessageBox.Show(this, "Synchronisation failed: " + e.Message, "Sync Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The explicit interface members pass straight to the Form implementations.
        /// </summary>
        void IHelpBrowser.EnsureVisible()
        {
            base.EnsureVisible();
        }

        event EventHandler IHelpBrowser.Closed
        {
            add { this.Closed += value; }
            remove { this.Closed -= value; }
        }

        void IHelpBrowser.Close()
        {
            base.Close();
        }

        private void GoBack()
        {
            // Unlike the Edit menu handlers, the toolbar and app-command paths create a tab when
            // none exists before moving through history.
            var document = GetActiveDocument();
            document.Back();
        }

        private void GoForward()
        {
            var document = GetActiveDocument();
            document.Forward();
        }

        private void UpdateBackForwardButtons(HelpDocument document)
        {
            m_buttonBack.Enabled = document?.CanGoBack ?? false;
            m_buttonForward.Enabled = document?.CanGoForward ?? false;
        }


        private void Document_BackForwardStateChanged(object sender, EventArgs e)
        {
            // Only raised by the active tab, because SetActiveDocument detaches this handler from
            // the previous one.
            if (sender is HelpDocument document)
                UpdateBackForwardButtons(document);
        }

        private void Document_AddressChanged(object sender, NavigatedEventArgs e)
        {
            Navigated?.Invoke(this, e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_firstDisplayed.SetResult(true);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F3 is always consumed and moves focus to the search box.
            if (keyData == Keys.F3)
            {
                m_textBoxSearch.Focus();
                return true;
            }

            //To get around the application trapping the ctrl+a combination, which was applying select-all to the help document,
            //trap ctrl+a, check that the search box has focus then manually call the select all function.
            if (keyData == (Keys.A | Keys.Control))
            {
                // Ctrl+A that does not reach this branch (search box not focused) falls through to
                // base, where the Select All menu shortcut applies it to the document.
                if (m_textBoxSearch.Focused)
                {
                    m_textBoxSearch.SelectAll();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WmAppCommand)
            {
                var command = AppCommand.FromLParam(m.LParam);

                // Back and forward are consumed here; every other app command continues to
                // base.WndProc.
                if (command == AppCommand.BrowserBackward)
                {
                    GoBack();
                    return;
                }

                if (command == AppCommand.BrowserForward)
                {
                    GoForward();
                    return;
                }
            }
            else if (m.Msg == AppWindowMessages.GetCurrentPage)
            {
                // The LParam is wrapped as an owning pipe handle and sent with the active tab's
                // address. A tab is created if none is live, giving a null address. The message
                // then still reaches base.WndProc.
                m_controller.SendCurrentPage(new SafePipeHandle(m.LParam, true), GetActiveDocument()?.Address);
            }

            base.WndProc(ref m);
        }

        private async void m_textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Marked handled before awaiting, so Enter is not processed further while the
                // search runs.
                e.Handled = true;
                await SearchAsync();
            }
        }

        private async void m_buttonLocate_Click(object sender, EventArgs e)
        {
            await SyncContentsAsync();
        }

        private void m_buttonBack_Click(object sender, EventArgs e)
        {
            GoBack();
        }

        private void m_buttonForward_Click(object sender, EventArgs e)
        {
            GoForward();
        }

        private void m_menuFileNewTab_Click(object sender, EventArgs e)
        {
            CreateNewDocument();
        }

        private void m_menuFilePrint_Click(object sender, EventArgs e)
        {
            // The menu handlers act on the field directly and do nothing when no tab exists.
            m_activeDocument?.Print();
        }

        private void m_menuEditCopy_Click(object sender, EventArgs e)
        {
            m_activeDocument?.Copy();
        }

        private void m_menuEditFind_Click(object sender, EventArgs e)
        {
            ShowFindDialog?.Invoke(this, EventArgs.Empty);
        }

        private void m_menuEditSelectAll_Click(object sender, EventArgs e)
        {
            m_activeDocument?.SelectAll();
        }

        private void m_menuEditBack_Click(object sender, EventArgs e)
        {
            m_activeDocument?.Back();
        }

        private void m_menuEditForward_Click(object sender, EventArgs e)
        {
            m_activeDocument?.Forward();
        }

        /// <summary>
        /// Designer layout. The fill-docked panel is added to Controls before both strips, so
        /// WinForms docks the strips to the top first and the panel takes the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            ToolStrip toolStrip;
            ToolStripSeparator toolStripSeparator1;
            ToolStripSeparator toolStripSeparator2;
            MenuStrip menuStrip;
            ToolStripMenuItem m_menuFile;
            ToolStripMenuItem m_menuFileNewTab;
            ToolStripSeparator toolStripSeparator4;
            ToolStripMenuItem m_menuEdit;
            ToolStripMenuItem m_menuEditCopy;
            ToolStripMenuItem m_menuEditFind;
            ToolStripMenuItem m_menuEditSelectAll;
            ToolStripSeparator toolStripSeparator5;
            ToolStripMenuItem m_menuView;
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.m_textBoxSearch = new ToolStripSearchBox();
            this.m_buttonLocate = new ToolStripButton();
            this.m_buttonBack = new ToolStripButton();
            this.m_buttonForward = new ToolStripButton();
            this.m_menuFilePrint = new ToolStripMenuItem();
            this.m_menuEditBack = new ToolStripMenuItem();
            this.m_menuEditForward = new ToolStripMenuItem();
            this.m_menuViewContents = new ToolStripMenuItem();
            this.m_menuViewIndex = new ToolStripMenuItem();
            this.m_menuViewSearch = new ToolStripMenuItem();
            this.m_dockPanel = new DockPanel();
            toolStrip = new ToolStrip();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripSeparator2 = new ToolStripSeparator();
            menuStrip = new MenuStrip();
            m_menuFile = new ToolStripMenuItem();
            m_menuFileNewTab = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            m_menuEdit = new ToolStripMenuItem();
            m_menuEditCopy = new ToolStripMenuItem();
            m_menuEditFind = new ToolStripMenuItem();
            m_menuEditSelectAll = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            m_menuView = new ToolStripMenuItem();
            toolStrip.SuspendLayout();
            menuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            toolStrip.CanOverflow = false;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator3,
            this.m_textBoxSearch,
            toolStripSeparator1,
            this.m_buttonLocate,
            toolStripSeparator2,
            this.m_buttonBack,
            this.m_buttonForward});
            toolStrip.Location = new Point(0, 24);
            toolStrip.Name = "toolStrip";
            toolStrip.Padding = new Padding(0, 5, 1, 5);
            toolStrip.Size = new Size(901, 35);
            toolStrip.TabIndex = 1;
            toolStrip.Text = "toolStrip1";
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            //
            // m_textBoxSearch
            //
            this.m_textBoxSearch.BackColor = SystemColors.Window;
            this.m_textBoxSearch.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_textBoxSearch.Name = "m_textBoxSearch";
            this.m_textBoxSearch.Size = new Size(350, 22);
            this.m_textBoxSearch.KeyDown += new KeyEventHandler(this.m_textBoxSearch_KeyDown);
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            //
            // m_buttonLocate
            //
            this.m_buttonLocate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_buttonLocate.Image = Properties.Resources.Locate;
            this.m_buttonLocate.ImageTransparentColor = Color.Magenta;
            this.m_buttonLocate.Name = "m_buttonLocate";
            this.m_buttonLocate.Size = new Size(23, 22);
            this.m_buttonLocate.Text = "Locate";
            this.m_buttonLocate.Click += new EventHandler(this.m_buttonLocate_Click);
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            //
            // m_buttonBack
            //
            this.m_buttonBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_buttonBack.Image = Properties.Resources.Back;
            this.m_buttonBack.ImageTransparentColor = Color.Magenta;
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Size = new Size(23, 22);
            this.m_buttonBack.Text = "Back";
            this.m_buttonBack.Click += new EventHandler(this.m_buttonBack_Click);
            //
            // m_buttonForward
            //
            this.m_buttonForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_buttonForward.Image = Properties.Resources.Forward;
            this.m_buttonForward.ImageTransparentColor = Color.Magenta;
            this.m_buttonForward.Name = "m_buttonForward";
            this.m_buttonForward.Size = new Size(23, 22);
            this.m_buttonForward.Text = "Forwards";
            this.m_buttonForward.Click += new EventHandler(this.m_buttonForward_Click);
            //
            // menuStrip
            //
            menuStrip.Items.AddRange(new ToolStripItem[] {
            m_menuFile,
            m_menuEdit,
            m_menuView});
            menuStrip.Location = new Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new Size(901, 24);
            menuStrip.TabIndex = 2;
            menuStrip.Text = "menuStrip1";
            //
            // m_menuFile
            //
            m_menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            m_menuFileNewTab,
            toolStripSeparator4,
            this.m_menuFilePrint});
            m_menuFile.Name = "m_menuFile";
            m_menuFile.Size = new Size(37, 20);
            m_menuFile.Text = "&File";
            //
            // m_menuFileNewTab
            //
            m_menuFileNewTab.Name = "m_menuFileNewTab";
            m_menuFileNewTab.ShortcutKeys = Keys.Control | Keys.T;
            m_menuFileNewTab.Size = new Size(180, 22);
            m_menuFileNewTab.Text = "&New Tab";
            m_menuFileNewTab.Click += new EventHandler(this.m_menuFileNewTab_Click);
            //
            // toolStripSeparator4
            //
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(177, 6);
            //
            // m_menuFilePrint
            //
            this.m_menuFilePrint.Name = "m_menuFilePrint";
            this.m_menuFilePrint.ShortcutKeys = Keys.Control | Keys.P;
            this.m_menuFilePrint.Size = new Size(180, 22);
            this.m_menuFilePrint.Text = "&Print...";
            this.m_menuFilePrint.Click += new EventHandler(this.m_menuFilePrint_Click);
            //
            // m_menuEdit
            //
            m_menuEdit.DropDownItems.AddRange(new ToolStripItem[] {
            m_menuEditCopy,
            m_menuEditFind,
            m_menuEditSelectAll,
            toolStripSeparator5,
            this.m_menuEditBack,
            this.m_menuEditForward});
            m_menuEdit.Name = "m_menuEdit";
            m_menuEdit.Size = new Size(39, 20);
            m_menuEdit.Text = "&Edit";
            //
            // m_menuEditCopy
            //
            m_menuEditCopy.Name = "m_menuEditCopy";
            m_menuEditCopy.ShortcutKeys = Keys.Control | Keys.C;
            m_menuEditCopy.Size = new Size(180, 22);
            m_menuEditCopy.Text = "&Copy";
            m_menuEditCopy.Click += new EventHandler(this.m_menuEditCopy_Click);
            //
            // m_menuEditFind
            //
            m_menuEditFind.Name = "m_menuEditFind";
            m_menuEditFind.ShortcutKeys = Keys.Control | Keys.F;
            m_menuEditFind.Size = new Size(180, 22);
            m_menuEditFind.Text = "&Find";
            m_menuEditFind.Click += new EventHandler(this.m_menuEditFind_Click);
            //
            // m_menuEditSelectAll
            //
            m_menuEditSelectAll.Name = "m_menuEditSelectAll";
            m_menuEditSelectAll.ShortcutKeys = Keys.Control | Keys.A;
            m_menuEditSelectAll.Size = new Size(180, 22);
            m_menuEditSelectAll.Text = "Select &All";
            m_menuEditSelectAll.Click += new EventHandler(this.m_menuEditSelectAll_Click);
            //
            // toolStripSeparator5
            //
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(177, 6);
            //
            // m_menuEditBack
            //
            this.m_menuEditBack.Name = "m_menuEditBack";
            this.m_menuEditBack.ShortcutKeys = Keys.Alt | Keys.Left;
            this.m_menuEditBack.Size = new Size(180, 22);
            this.m_menuEditBack.Text = "&Back";
            this.m_menuEditBack.Click += new EventHandler(this.m_menuEditBack_Click);
            //
            // m_menuEditForward
            //
            this.m_menuEditForward.Name = "m_menuEditForward";
            this.m_menuEditForward.ShortcutKeys = Keys.Alt | Keys.Right;
            this.m_menuEditForward.Size = new Size(180, 22);
            this.m_menuEditForward.Text = "Forwa&rd";
            this.m_menuEditForward.Click += new EventHandler(this.m_menuEditForward_Click);
            //
            // m_menuView
            //
            m_menuView.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_menuViewContents,
            this.m_menuViewIndex,
            this.m_menuViewSearch});
            m_menuView.Name = "m_menuView";
            m_menuView.Size = new Size(44, 20);
            m_menuView.Text = "&View";
            //
            // m_menuViewContents
            //
            this.m_menuViewContents.CheckOnClick = true;
            this.m_menuViewContents.Name = "m_menuViewContents";
            this.m_menuViewContents.Size = new Size(180, 22);
            this.m_menuViewContents.Text = "&Contents";
            //
            // m_menuViewIndex
            //
            this.m_menuViewIndex.CheckOnClick = true;
            this.m_menuViewIndex.Name = "m_menuViewIndex";
            this.m_menuViewIndex.Size = new Size(180, 22);
            this.m_menuViewIndex.Text = "&Index";
            //
            // m_menuViewSearch
            //
            this.m_menuViewSearch.CheckOnClick = true;
            this.m_menuViewSearch.Name = "m_menuViewSearch";
            this.m_menuViewSearch.Size = new Size(180, 22);
            this.m_menuViewSearch.Text = "&Search Results";
            //
            // m_dockPanel
            //
            this.m_dockPanel.Dock = DockStyle.Fill;
            this.m_dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            this.m_dockPanel.Location = new Point(0, 59);
            this.m_dockPanel.Name = "m_dockPanel";
            this.m_dockPanel.Size = new Size(901, 575);
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = SystemColors.Control;
            dockPanelGradient2.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = SystemColors.ControlLight;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new Font("Segoe UI", 9F);
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = SystemColors.Control;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = SystemColors.ControlLight;
            dockPanelGradient3.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = Color.Transparent;
            tabGradient7.StartColor = Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.m_dockPanel.Skin = dockPanelSkin1;
            this.m_dockPanel.TabIndex = 0;
            //
            // HelpWindow
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(901, 634);
            this.Controls.Add(this.m_dockPanel);
            this.Controls.Add(toolStrip);
            this.Controls.Add(menuStrip);
            this.MainMenuStrip = menuStrip;
            this.Name = "HelpWindow";
            this.Text = "Help";
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
