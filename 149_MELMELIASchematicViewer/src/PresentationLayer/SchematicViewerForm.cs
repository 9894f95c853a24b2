/*
 * Hosts schematic and PDF tabs inside a dock panel on an MDI form, with one
 * ISchematicViewerController per board held in m_controllerCollection. Callers open or find tabs
 * by board name (ShowBoard, Show, OpenDefaultSchematic) or through the Open dialog, and every new
 * tab goes through AddView, which hooks its events, adds it to m_views, shows it and then runs its
 * load step. Board updates from outside (renames, netlist and file changes) are passed to the open
 * tabs whose Text matches the board name, and they also update the controller list. Whenever the
 * active document changes, the form caches it, swaps its tool strip into the shared tool strip,
 * and updates the title, the menu items and which views are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Autofac.Features.OwnedInstances;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Docking;
using MELMELIA.Help;
using MELMELIA.IO;
using MELMELIA.SchematicViewer.BusinessLayer;
using MELMELIA.SchematicViewer.Properties;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    [HelpTopic("schematicviewer.belritix", "/schematicviewer.html")]
    class SchematicViewerForm : XJForm
    {
        /// <summary>
        /// Autofac's Owned wrapper hands disposal of the form, and of the lifetime scope that
        /// resolved it, to the caller.
        /// </summary>
        public delegate Owned<SchematicViewerForm> Factory(IEnumerable<ISchematicViewerController> controllers);

        /// <summary>
        /// Open tabs in the order they were added; AddView adds to it, and view_Closed, AddView's
        /// failure path and Dispose remove from it.
        /// </summary>
        readonly List<ViewBase> m_views = new List<ViewBase>();

        /// <summary>
        /// Used alone as the title when no view is active, and as the suffix otherwise.
        /// </summary>
        const string SchematicViewer = "Schematic Viewer";

        readonly StringKeyList<ISchematicViewerController> m_controllerCollection;
        readonly IBoardQueryController m_boardQueryController;
        readonly ISchematicViewerSettingsController m_settings;
        readonly RootIoContext m_ioContext;
        readonly IFileDialogFactory m_fileDialogFactory;
        readonly IMainForm m_mainFormWindow;
        readonly IApplicationHelp m_help;
        readonly IGlobalCommandKeyProcessor m_commandKeyProcessor;

        /// <summary>
        /// Cached from the dock panel on ActiveDocumentChanged; decides which view's tool strip is
        /// merged and whether a closing view must revert the merge first.
        /// </summary>
        ViewBase m_activeDocument;
        /// <summary>
        /// Set after base.Dispose so a second Dispose(true) skips the view and event cleanup.
        /// </summary>
        bool m_isDisposed;

        IContainer components;
        DockPanel m_dockPanel;
        MenuStrip m_menuStrip;
        XJToolStrip m_schematicToolsStrip;
        ToolStripMenuItem fileToolStripMenuItem;
        ToolStripMenuItem m_windowMenu;
        ToolStripMenuItem helpToolStripMenuItem;
        ToolStripMenuItem m_openToolStripMenuItem;
        ToolStripMenuItem m_exitToolStripMenuItem;
        ToolStripMenuItem m_helpContentsButton;
        ToolStripSeparator toolStripSeparator3;
        ToolStripMenuItem m_closeTab;
        ToolStripMenuItem m_closeAll;
        ToolStripSeparator toolStripSeparator4;
        ToolStripMenuItem m_toolStripMenuItemPrint;
        BannerPanel m_bannerPanel;

        public bool HasOpenTabs
        {
            // True as soon as one view of either kind is tracked.
            get { return m_views.Any(); }
        }

        public SchematicViewerForm(
            IEnumerable<ISchematicViewerController> controllers,
            IBoardQueryController boardQueryController,
            ISchematicViewerSettingsController settings,
            RootIoContext projectIoContext,
            IFileDialogFactory fileDialogFactory,
            IMainForm mainFormWindow,
            IFormLayoutSettings formSettings,
            IApplicationHelp help,
            IGlobalCommandKeyProcessor commandKeyProcessor)
            : base(formSettings)
        {
            m_controllerCollection = new StringKeyList<ISchematicViewerController>(controllers);
            m_boardQueryController = boardQueryController;
            m_settings = settings;
            m_ioContext = projectIoContext;
            m_fileDialogFactory = fileDialogFactory;
            m_mainFormWindow = mainFormWindow;
            m_help = help;
            m_commandKeyProcessor = commandKeyProcessor;

            // Must run before the banner panel is used two lines below, because the panel is
            // created here.
            InitializeComponent();

            // Detached again in Dispose so the settings object keeps no reference to a disposed
            // form.
            settings.BannerDisplaySettings.SettingsUpdated += BannerDisplaySettings_SettingsUpdated;
            m_bannerPanel.SetProperties(settings.BannerDisplaySettings.Properties);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_isDisposed)
            {
                m_settings.BannerDisplaySettings.SettingsUpdated -= BannerDisplaySettings_SettingsUpdated;

                // Iterates a copy because the loop removes from m_views. Events are detached
                // before Close so the view's Closed event doesn't re-enter view_Closed during
                // disposal.
                foreach (var view in m_views.ToList())
                {
                    // Check the view wasn't removed already
                    if (view != null)
                    {
                        UnRegisterViewEvents(view);
                        m_views.Remove(view);
                        view.Close();
                    }
                };
                m_views.Clear();

                m_controllerCollection.Clear();
                components?.Dispose();
            }

            base.Dispose(disposing);

            m_isDisposed = true;
        }

        public void OpenDefaultSchematic()
        {
            // With one controller, an existing tab for that board is brought forward or a new one
            // is added; with zero or several (or a null collection, where the comparison is
            // false), the Open dialog is shown instead.
            if (m_controllerCollection?.Count == 1)
            {
                // Only load the default schematic if this will show the one board.
                // This is to reduce surprising behaviour when there are multiple boards. This iss likely to be a less 
                // surprising choice for users than maintaining 'add board to current tab set'.
                try
                {
                    var boardTab = FindExistingTabForBoard(m_controllerCollection.First().BoardName);
                    if (boardTab == null)
                    {
                        AddBoardView(m_controllerCollection.First());
                    }
                    else
                    {
                        boardTab.Show(m_dockPanel);
                    }
                }
                catch (SchematicViewerException sve)
                {
                    // AddView rethrows load failures as SchematicViewerException, and they end up
                    // here as a modal error box.
                    DialogBoxHelper.Show(() => MessageBox.Show(this, "Cannot show schematic: " + sve.Message, @"Cannot Load Schematic", MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Modal);
                }
            }
            else
            {
                Open();
            }
        }

        SchematicView FindExistingTabForBoard(string boardName)
        {
            // Finds a tab only through its Text, so this depends on a schematic tab's Text
            // matching its board name; returns null when none does.
            return m_views.OfType<SchematicView>().FirstOrDefault(v => v.Text == boardName);
        }

        public void ShowBoard(string boardName)
        {
            try
            {
                using (CursorManager.Wait())
                {
                    var existingTabs = GetSchematicViews(boardName);
                    // When several tabs show the board and none is activated, the current active
                    // document is preferred if it is among them, otherwise the first one; if any
                    // of them is already activated, nothing changes.
                    if (existingTabs.Any())
                    {
                        // Only activate on one tab - sometimes there can be more than one
                        // tab and the user won't necessarily know.
                        var activateView = existingTabs
                            .All(v => !v.IsActivated)
                            ? existingTabs.FirstOrDefault(v => v == m_activeDocument) ?? existingTabs.First()
                            : null;
                        if (activateView != null)
                        {
                            activateView.Activate();
                        }
                    }
                    else
                    {
                        // An unknown board name gives -1, and the throw turns that into the
                        // friendly message in the catch below instead of an index error.
                        var index = m_controllerCollection.FindIndex(boardName);
                        if (index == -1)
                        {
                            throw new SchematicViewerException("Board not found");
                        }
                        AddBoardView(m_controllerCollection[index]);
                    }
                }
            }
            catch (SchematicViewerException sve)
            {
                // Friendly warning
                DialogBoxHelper.Show(() => MessageBox.Show(this, "Cannot show schematic for " + boardName + ": " + sve.Message, @"Cannot Load Schematic", MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Modal);
            }
        }

        public void Show(IDescriptor descriptor)
        {
            // ShowBoard either activates or creates the board's tab, or shows an error; the
            // descriptor is then sent to whatever the active document is, and it is skipped when
            // that is not a SchematicView.
            ShowBoard(descriptor.BoardName);

            using (CursorManager.Wait())
            {
                (m_dockPanel.ActiveDocument as SchematicView)?.Show(descriptor);
            }
        }

        public void RefreshNetlistComboBox(string boardName)
        {
            foreach (var views in GetSchematicViews(boardName))
            {
                views.RepopulateForNetlistChange();
            }
        }
        
        public void ReLoadConfiguration(string boardName)
        {
            var tabs = GetSchematicViews(boardName);

            foreach (var tab in tabs)
            {
                tab.RefreshSchematics();
            }
        }

        public void RefreshSchematicFiles(string boardName, IEnumerable<MelmeliaFile> newPaths)
        {
            var actions = GetSchematicViews(boardName).ToArray();
            // Deferred query: each SequenceEqual call below enumerates it again and calls
            // CreateFile for every path.
            var pdfs = newPaths.Select(file => m_ioContext.CreateFile((string)file, MelmeliaFileType.SchematicPdf));

            foreach (var tab in actions)
            {
                // SequenceEqual compares order and element equality, so the same files in a
                // different order still count as a change and trigger RefreshPdfs.
                if (!tab.SchematicController.SchematicFiles.SequenceEqual(pdfs))
                {
                    tab.RefreshPdfs(newPaths);
                }
            }

            // Materialised so that removing controllers in the loop below doesn't change the
            // sequence being enumerated.
            var controllers = m_controllerCollection
                .Where(c => c.BoardName == boardName)
                .ToList();
            
            // Only a board with no controller and at least one file gets a new controller; in that
            // case the controllers list is empty, so the loop below does nothing.
            if (controllers.Count == 0 && newPaths.Any())
            {
                // The files have been added for a board which had nothing before.
                m_controllerCollection.Add(new SchematicViewerController(
                    boardName,
                    m_ioContext,
                    newPaths));
            }

            foreach (var controller in controllers)
            {
                // An empty path list removes the board's controllers; tabs already open for the
                // board are not closed here.
                if (!newPaths.Any())
                {
                    // The controller is now invalid since there are no files in it. Remove it.
                    m_controllerCollection.Remove(controller);
                }
                else
                {
                    controller.SchematicFiles = pdfs;
                }
            }
        }

        public void RenameBoard(string oldName, string newName)
        {
            // Controllers are renamed before the tabs, so views look up the board under its new
            // name from then on.
            var existingControllers = m_controllerCollection.Where(cls => cls.BoardName == oldName);

            foreach (var controller in existingControllers)
            {
                controller.BoardName = newName;
            }

            //now update the existing view tabs with the new name
            var viewsWithChangedName = GetSchematicViews(oldName);

            foreach (var view in viewsWithChangedName)
            {
                view.RenameBoard(newName);
            }
        }

        IEnumerable<SchematicView> GetSchematicViews(string boardName)
        {
            // Lazy: the filter runs against m_views when the caller enumerates, and PdfViews with
            // a matching Text are dropped by the cast.
            var viewsWithName = m_views.Where(views => views.Text == boardName);
            return viewsWithName.Select(view => view as SchematicView).Where(view => view != null);
        }

        void Open()
        {
            using (var dlg = new NewTabDialog(
                m_controllerCollection,
                m_fileDialogFactory))
            {
                dlg.StartPosition = FormStartPosition.Manual;
                // Centres the dialog over this form; for example, X=100, Width=806 and a 400-wide
                // dialog give 100 + 403 - 200 = 303.
                dlg.Location = new Point(
                    (Location.X + (Width / 2)) - (dlg.Width / 2),
                    (Location.Y + (Height / 2)) - (dlg.Height / 2));

                this.InvokeWithModalDialogs(
                    () =>
                    {
                        // The dialog's owner is the main application window, not this form.
                        if (dlg.ShowDialog(m_mainFormWindow) == DialogResult.OK)
                        {
                            try
                            {
                                using (CursorManager.Wait())
                                {
                                    if (dlg.OpenAllBoards)
                                    {
                                        // Boards that already have a tab are skipped; a failure on
                                        // one board leaves the loop through the catch, so boards
                                        // added before it stay open.
                                        foreach (var controller in m_controllerCollection.Reverse())
                                        {
                                            if (FindExistingTabForBoard(controller.BoardName) == null)
                                            {
                                                AddBoardView(controller);
                                            }
                                        }
                                    }
                                    else if (dlg.OpenBoard)
                                    {
                                        AddBoardView(dlg.SchematicViewerController);
                                    }
                                    else
                                    {
                                        // Neither board option was chosen, so the dialog's PDF
                                        // path is opened; the error title below covers all three
                                        // branches.
                                        AddPdfView(dlg.PdfFilePath);
                                    }
                                }
                            }
                            catch (SchematicViewerException sve)
                            {
                                DialogBoxHelper.Show(() => MessageBox.Show(this, "Cannot load PDF: " + sve.Message, @"Error loading PDF", MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Modal);
                            }
                        }
                    });
            }
        }

        void AddBoardView(ISchematicViewerController schematic)
        {
            var view = new SchematicView(schematic, m_boardQueryController, m_settings, m_ioContext, m_commandKeyProcessor)
            {
                OwnerForm = this
            };
            // The view's load step runs only after the tab is tracked and shown.
            AddView(view, view.LoadSchematic);
        }

        void AddPdfView(string pdf)
        {
            var view = new PdfView(pdf, m_commandKeyProcessor)
            {
                OwnerForm = this
            };
            AddView(view, view.LoadPdf);
        }

        /// <summary>
        /// The view gets its handlers and is added to m_views before Show, so handlers fired while
        /// showing it already find it tracked. A SchematicViewerException while loading undoes all
        /// of this and is rethrown so the caller can report it.
        /// </summary>
        void AddView(ViewBase view, Action loadAction)
        {
            try
            {
                using (new SuspendDraw(this, true, true, true))
                {
                    view.DockAreas = DockAreas.Document;
                    view.TextChanged += view_TextChanged;
                    view.Closed += view_Closed;
                    view.ActiveSearchControlChanged += view_ActiveSearchChanged;
                    view.MdiParent = this;
                    view.FormClosing += view_FormClosing;
                    m_views.Add(view);
                    RefreshButtonAvailability();
                    SetTitle();
                    view.Show(m_dockPanel);
                    // Loading runs inside the draw suspension, after the tab is docked.
                    loadAction();
                }

                // Forcibly focus the main form. If you import a netlist with many board files,
                // this form typically won't be focused which is incorrect.
                Focus();
            }
            catch (SchematicViewerException)
            {
                // Close may already run view_Closed and untrack the view; removing an item that is
                // not in the list just returns false.
                view.Close();
                m_views.Remove(view);
                this.UnRegisterViewEvents(view);
                view.Dispose();
                throw;
            }
        }
        
        void SetTitle()
        {
            // Produces, for example, "BoardA - Schematic Viewer" for a tab titled BoardA.
            var view = m_dockPanel.ActiveDocument as ViewBase;

            if (view == null || view.Text == null)
            {
                Text = SchematicViewer;
            }
            else
            {
                Text = view.Text + @" - " + SchematicViewer;
            }
        }

        void UnRegisterViewEvents(ViewBase view)
        {
            // Detaches only the two handlers that change this form's title and tab list.
            view.TextChanged -= view_TextChanged;
            view.Closed -= view_Closed;
        }

        void EnableVisibleContent()
        {
            foreach (var view in m_views)
            {
                // A view stays enabled only while it is the front tab of its own pane, so each
                // visible pane keeps one enabled view.
                view.SetViewEnable(view.DockHandler.Pane.ActiveContent == view);
            }
        }

        void UpdateToolStripMerge()
        {
            using (new SuspendDraw(this, true, true, true))
            {
                m_dockPanel.SuspendLayout(true);
                // Reverting before merging clears items merged from the previous document;
                // otherwise the new view's items would be added next to the old ones.
                RevertToolStrip();
                if (m_activeDocument != null)
                {
                    MergeToolStrip(m_activeDocument.GetMergingToolStrip());
                }
                m_dockPanel.ResumeLayout(true, true);
            }
        }

        void RefreshButtonAvailability()
        {
            //Need to enable/disable buttons if more than one document
            var buttonsEnabled = m_views.Count > 0;
            m_windowMenu.Enabled = buttonsEnabled;
            m_closeAll.Enabled = buttonsEnabled;
            m_closeTab.Enabled = buttonsEnabled;
            m_toolStripMenuItemPrint.Enabled = buttonsEnabled;
        }

        void viewButton_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;

            (item.Tag as ViewBase).Activate();
        }
        
        void m_closeTab_Click(object sender, EventArgs e)
        {
            // Closing through the dock handler raises the view's Closed event, which untracks it
            // in view_Closed.
            m_dockPanel.ActiveDocument.DockHandler.Close();
        }

        void m_closeAll_Click(object sender, EventArgs e)
        {
            // Re-queries Documents on each pass because every close removes the first document
            // from it.
            while (m_dockPanel.Documents.Any())
            {
                m_dockPanel.Documents.First().DockHandler.Close();
            }
        }
      
        void m_toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            (m_dockPanel.ActiveDocument as ViewBase)?.Print();
        }

        void openToolbar_Click(object sender, EventArgs e)
        {
            Open();
        }

        void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open();
        }

        void view_Closed(object sender, EventArgs e)
        {
            // A null or untracked sender leaves the list unchanged.
            m_views.Remove(sender as ViewBase);
            RefreshButtonAvailability();
        }

        void view_TextChanged(object sender, EventArgs e)
        {
            SetTitle();

            // Force ctrl-tab list to update
            if (ActiveMdiChild != null)
            {
                ActivateMdiChild(null); // Needed to prevent a losing focus on the current child and a subsequent eventually setting focus to first child
                ActivateMdiChild(ActiveMdiChild);
            }
        }

        /// <summary>
        /// Order matters: the cache must be updated before UpdateToolStripMerge reads it.
        /// </summary>
        void m_dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            m_activeDocument = m_dockPanel.ActiveDocument as ViewBase;
            UpdateToolStripMerge();
            SetTitle();
            RefreshButtonAvailability();
            EnableVisibleContent();
        }

        void m_dockPanel_ActivePaneChanged(object sender, EventArgs e)
        {
            EnableVisibleContent();
        }

        void view_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the active document's strip is merged, so only closing that view has to revert
            // the shared tool strip.
            if (m_activeDocument == sender)
            {
                using (new SuspendDraw(this, true, true, true))
                {
                    RevertToolStrip();
                }
            }
        }

        void view_ActiveSearchChanged(object sender, EventArgs e)
        {
            UpdateToolStripMerge();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The global command keys are checked first; a key they handle is consumed and never
            // reaches the base form.
            if (m_commandKeyProcessor.ProcessCommandKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void m_exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void m_helpContentsButton_Click(object sender, EventArgs e)
        {
            m_help.GotoTopic(HelpTopics.SchematicViewerContents);
        }

        void BannerDisplaySettings_SettingsUpdated(object sender, EventArgs e)
        {
            m_bannerPanel.SetProperties(m_settings.BannerDisplaySettings.Properties);
        }

        void SchematicViewerForm_Activated(object sender, EventArgs e)
        {
            // Each time the form is activated, focus goes to the active schematic tab's search
            // box.
            if (m_activeDocument is SchematicView)
            {
                ((SchematicView)m_activeDocument).SelectSearchBox();
            }
        }

        void MergeToolStrip(ToolStrip tool)
        {
            // The view's strip is the source and the form's tool strip is the target, which
            // RevertToolStrip restores.
            ToolStripManager.Merge(tool, m_schematicToolsStrip);
        }

        void RevertToolStrip()
        {
            // Nothing merged yet: .NET returns false, Mono throws for the missing source strip.
            try { ToolStripManager.RevertMerge(m_schematicToolsStrip); } catch (ArgumentNullException) { }
        }

        /// <summary>
        /// Sets up the docking skin, the menus and the tool strip; MdiWindowListItem makes the
        /// Window menu list the open MDI child tabs.
        /// </summary>
        void InitializeComponent()
        {
            var dockPanelSkin1 = new DockPanelSkin();
            var autoHideStripSkin1 = new AutoHideStripSkin();
            var dockPanelGradient1 = new DockPanelGradient();
            var tabGradient1 = new TabGradient();
            var dockPaneStripSkin1 = new DockPaneStripSkin();
            var dockPaneStripGradient1 = new DockPaneStripGradient();
            var tabGradient2 = new TabGradient();
            var dockPanelGradient2 = new DockPanelGradient();
            var tabGradient3 = new TabGradient();
            var dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            var tabGradient4 = new TabGradient();
            var tabGradient5 = new TabGradient();
            var dockPanelGradient3 = new DockPanelGradient();
            var tabGradient6 = new TabGradient();
            var tabGradient7 = new TabGradient();
            var resources = new ComponentResourceManager(typeof(SchematicViewerForm));
            m_dockPanel = new DockPanel();
            m_menuStrip = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            m_openToolStripMenuItem = new ToolStripMenuItem();
            m_closeTab = new ToolStripMenuItem();
            m_closeAll = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            m_toolStripMenuItemPrint = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            m_exitToolStripMenuItem = new ToolStripMenuItem();
            m_windowMenu = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            m_helpContentsButton = new ToolStripMenuItem();
            m_schematicToolsStrip = new XJToolStrip();
            m_bannerPanel = new BannerPanel();
            m_menuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // m_dockPanel
            // 
            m_dockPanel.Dock = DockStyle.Fill;
            m_dockPanel.Location = new Point(0, 92);
            m_dockPanel.Name = "m_dockPanel";
            m_dockPanel.Size = new Size(806, 764);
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
            tabGradient4.LinearGradientMode = LinearGradientMode.Vertical;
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
            tabGradient6.LinearGradientMode = LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = Color.Transparent;
            tabGradient7.StartColor = Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            m_dockPanel.Skin = dockPanelSkin1;
            m_dockPanel.TabIndex = 0;
            m_dockPanel.ActiveDocumentChanged += m_dockPanel_ActiveDocumentChanged;
            m_dockPanel.ActivePaneChanged += m_dockPanel_ActivePaneChanged;
            // 
            // m_menuStrip
            // 
            m_menuStrip.Items.AddRange(new ToolStripItem[] {
                fileToolStripMenuItem,
                m_windowMenu,
                helpToolStripMenuItem});
            m_menuStrip.Location = new Point(0, 0);
            m_menuStrip.MdiWindowListItem = m_windowMenu;
            m_menuStrip.Name = "m_menuStrip";
            m_menuStrip.Size = new Size(806, 24);
            m_menuStrip.TabIndex = 2;
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                m_openToolStripMenuItem,
                m_closeTab,
                m_closeAll,
                toolStripSeparator4,
                m_toolStripMenuItemPrint,
                toolStripSeparator3,
                m_exitToolStripMenuItem});
            fileToolStripMenuItem.MergeAction = MergeAction.Replace;
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            // 
            // m_openToolStripMenuItem
            // 
            m_openToolStripMenuItem.Image = Resources.open_menu;
            m_openToolStripMenuItem.Name = "m_openToolStripMenuItem";
            m_openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            m_openToolStripMenuItem.Size = new Size(213, 22);
            m_openToolStripMenuItem.Text = "&Open Schematic...";
            m_openToolStripMenuItem.Click += openToolStripMenuItem_Click;
            // 
            // m_closeTab
            // 
            m_closeTab.Enabled = false;
            m_closeTab.Name = "m_closeTab";
            m_closeTab.Size = new Size(213, 22);
            m_closeTab.Text = "Close Tab";
            m_closeTab.Click += m_closeTab_Click;
            // 
            // m_closeAll
            // 
            m_closeAll.Enabled = false;
            m_closeAll.Name = "m_closeAll";
            m_closeAll.Size = new Size(213, 22);
            m_closeAll.Text = "Close &All";
            m_closeAll.Click += m_closeAll_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(210, 6);
            // 
            // m_toolStripMenuItemPrint
            // 
            m_toolStripMenuItemPrint.Enabled = false;
            m_toolStripMenuItemPrint.Image = Resources.Print_menu;
            m_toolStripMenuItemPrint.Name = "m_toolStripMenuItemPrint";
            m_toolStripMenuItemPrint.ShortcutKeys = Keys.Control | Keys.P;
            m_toolStripMenuItemPrint.Size = new Size(213, 22);
            m_toolStripMenuItemPrint.Text = "&Print...";
            m_toolStripMenuItemPrint.Click += m_toolStripMenuItemPrint_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(210, 6);
            // 
            // m_exitToolStripMenuItem
            // 
            m_exitToolStripMenuItem.Name = "m_exitToolStripMenuItem";
            m_exitToolStripMenuItem.Size = new Size(213, 22);
            m_exitToolStripMenuItem.Text = "&Close";
            m_exitToolStripMenuItem.Click += m_exitToolStripMenuItem_Click;
            // 
            // m_windowMenu
            // 
            m_windowMenu.Enabled = false;
            m_windowMenu.MergeAction = MergeAction.Replace;
            m_windowMenu.MergeIndex = 3;
            m_windowMenu.Name = "m_windowMenu";
            m_windowMenu.Size = new Size(63, 20);
            m_windowMenu.Text = "&Window";
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                m_helpContentsButton});
            helpToolStripMenuItem.MergeAction = MergeAction.Replace;
            helpToolStripMenuItem.MergeIndex = 4;
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size(44, 20);
            helpToolStripMenuItem.Text = "&Help";
            // 
            // m_helpContentsButton
            // 
            m_helpContentsButton.Name = "m_helpContentsButton";
            m_helpContentsButton.Size = new Size(122, 22);
            m_helpContentsButton.Text = "Contents";
            m_helpContentsButton.Click += m_helpContentsButton_Click;
            // 
            // m_schematicToolsStrip
            // 
            m_schematicToolsStrip.ClickThrough = true;
            m_schematicToolsStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_schematicToolsStrip.ImageScalingSize = new Size(24, 24);
            m_schematicToolsStrip.Location = new Point(0, 58);
            m_schematicToolsStrip.MinimumSize = new Size(0, 34);
            m_schematicToolsStrip.Name = "m_schematicToolsStrip";
            m_schematicToolsStrip.Size = new Size(806, 34);
            m_schematicToolsStrip.TabIndex = 3;
            m_schematicToolsStrip.TabStop = true;
            m_schematicToolsStrip.Text = "toolStrip1";
            // 
            // m_bannerPanel
            // 
            m_bannerPanel.Dock = DockStyle.Top;
            m_bannerPanel.Location = new Point(0, 24);
            m_bannerPanel.Name = "m_bannerPanel";
            m_bannerPanel.Size = new Size(806, 34);
            m_bannerPanel.TabIndex = 5;
            m_bannerPanel.Visible = false;
            // 
            // SchematicViewerForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            IsIndependentTopLevelWindow = true;
            ClientSize = new Size(806, 856);
            Controls.Add(m_dockPanel);
            Controls.Add(m_schematicToolsStrip);
            Controls.Add(m_bannerPanel);
            Controls.Add(m_menuStrip);
            Icon = (Icon)resources.GetObject("$this.Icon");
            IsMdiContainer = true;
            MainMenuStrip = m_menuStrip;
            Name = "SchematicViewerForm";
            Text = SchematicViewer;
            Activated += SchematicViewerForm_Activated;
            m_menuStrip.ResumeLayout(false);
            m_menuStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
