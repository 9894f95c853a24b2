/*
 * Provides the abstract MDI form that hosts documents in a dock panel and leaves file open, close
 * and save work to an IFileEditorController. The constructor hands the controller callbacks for
 * refreshing menus, merging and reverting tool strips, and reacting to document property changes.
 * OnCreateControl restores the docking layout, merges the active document's tool strip, subscribes
 * to ActiveDocumentChanged, and then calls Populate. Whenever the active document changes, the
 * form merges that document's tool strip, sends deactivate and activate notifications, refreshes
 * menu state and selects the document in the explorer. When the form closes, it tries to close
 * every file and cancels the close if any file stays open.
 */
namespace MELMELIA.Controls.FileEditors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using MELMELIA.Collections;
    using MELMELIA.Common;
    using MELMELIA.Controls.Settings;
    using MELMELIA.Controls.ToolStrips;
    using MELMELIA.Docking;

    [System.ComponentModel.TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteFileEditorBase))]
    public abstract partial class FileEditorBase : XJForm, IFileEditor
    {
        #region Protected Fields

        /// <summary>
        /// Built in the constructor from the settings key and XML. GetContentFromPersistString is
        /// passed in so saved layout entries can be turned back into dock content.
        /// </summary>
        protected DockPanelSettings m_dockPanelSettings;

        #endregion

        #region Private Fields

        /// <summary>
        /// Checked and set by Dispose, so repeated calls to Dispose do nothing.
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// The document last reported by DockPanel_ActiveDocumentChanged, or null when the active
        /// content is not a DocumentBase. It decides which document gets OnDocumentDeActivated and
        /// drives UpdateToolBarsAndMenus.
        /// </summary>
        private DocumentBase m_currentActiveDocument;

        #endregion

        #region Properties

        /// <summary>
        /// When true, OnFormClosing tries to close all files and cancels the form close if any stay
        /// open.
        /// </summary>
        public bool CloseAllFilesOnClose { get; set; } = true;

        protected abstract ExplorerBase Explorer { get; }

        public CaselessStringKeyCollection<DocumentBase> OpenDocuments => this.FileController.OpenDocuments;

        protected IFileEditorController FileController { get; private set; }

        protected bool ToolStripVisible
        {
            get => m_toolStrip.Visible;
            set => m_toolStrip.Visible = value;
        }

        #endregion

        #region ctor/dtors

        protected FileEditorBase(IFileEditorController controller, IFormLayoutSettings formSettings)
            : this(controller, null, null, formSettings) { }

        /// <summary>
        /// The callbacks are set on the controller before InitializeComponent runs. They read
        /// m_toolStrip and m_menuStrip, so they only work once this constructor has finished.
        /// </summary>
        protected FileEditorBase(IFileEditorController controller, string settingsKey, System.Xml.Linq.XElement dockSettings, IFormLayoutSettings formSettings)
            : base(formSettings)
        {
            this.FileController = controller;
            this.FileController.UpdateToolBarsAndMenus = this.UpdateToolBarsAndMenus;
            this.FileController.MergeToolStrips = this.MergeToolStrips;
            this.FileController.RevertMerges = () =>
            {
                ToolStripManager.RevertMerge(m_menuStrip);
                ToolStripManager.RevertMerge(m_toolStrip);
            };
            this.FileController.DocumentPropertiesChanged = this.DocumentPropertiesChanged;

            this.InitializeComponent();
            this.m_dockPanelSettings = new DockPanelSettings(settingsKey, dockSettings, this.GetContentFromPersistString);
            this.m_dockPanelSettings.CanUpdateSettings(true);
        }

        public void CanUpdateSettings(bool canUpdate)
        {
            this.m_dockPanelSettings.CanUpdateSettings(canUpdate);
        }

        /// <summary>
        /// Yields lazily: the form's own dock panel first, then the panels of each open document,
        /// skipping documents whose DockPanels is null.
        /// </summary>
        protected IEnumerable<DockPanel> GetDockPanelsToSerialise()
        {
            yield return m_dockPanel;

            foreach (DocumentBase doc in this.FileController.OpenDocuments)
            {
                if (doc.DockPanels != null)
                {
                    foreach (var dockPanel in doc.DockPanels)
                    {
                        yield return dockPanel;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing in design mode, so the designer never attaches this handler.
        /// </summary>
        public virtual void RegisterEvents()
        {
            if (Melmelia.InDesignMode)
            {
                return;
            }

            m_dockPanel.ActiveDocumentChanged += this.DockPanel_ActiveDocumentChanged;
        }

        public virtual void UnRegisterEvents()
        {
            if (Melmelia.InDesignMode)
            {
                return;
            }

            m_dockPanel.ActiveDocumentChanged -= this.DockPanel_ActiveDocumentChanged;
        }

        protected void MergeMenu(MenuStrip menu)
        {
            m_menuStrip.Merge(menu);
        }

        protected void MergeToolStrip(ToolStrip toolStrip)
        {
            m_toolStrip.Merge(toolStrip);
        }

        /// <summary>
        /// Returns true when documents are still open after the attempt, for example because the
        /// user cancelled. The result does not mean the close succeeded.
        /// </summary>
        public bool CloseAllFiles(bool allowCancel)
        {
            this.FileController.CloseFiles(this.OpenDocuments, allowCancel, true, false);
            return this.OpenDocuments.Count > 0;
        }

        public bool SaveAllFiles(bool allowCancel)
        {
            bool changesWereMade;
            // The changesWereMade flag is thrown away, and only the controller's return value
            // reaches the caller.
            return this.FileController.SaveAllFiles(allowCancel, out changesWereMade);
        }

        public void UpdateApplicationSettings()
        {
            foreach (IDocument doc in this.OpenDocuments)
            {
                doc.OnApplicationSettingsChanged();
            }
        }

        /// <summary>
        /// Each open document gets the same list of changed paths, plus a flag telling it whether
        /// it is the active one.
        /// </summary>
        public void RefreshEditor(List<string> filesModified)
        {
            foreach (DocumentBase doc in OpenDocuments)
            {
                bool isActive = m_dockPanel.ActiveDocument == doc;
                doc.FilesModifiedOutside(filesModified, isActive);
            }
        }

        public DocumentBase ShowDocument(DocumentBase doc, bool showOnScreen)
        {
            return this.FileController.ShowDocument(m_dockPanel, doc, showOnScreen);
        }
        #endregion

        protected override void OnCreateControl()
        {
            if (Melmelia.InDesignMode)
            {
                base.OnCreateControl();
                return;
            }
            // The layout is restored before the event subscription, so activation changes made
            // during LoadDocking do not reach DockPanel_ActiveDocumentChanged. The tool strip
            // merge that follows uses whatever document the restored layout made active.
            this.FileController.LoadDocking(m_dockPanelSettings, m_dockPanel, this.Explorer);

            MergeToolStrips();
            RegisterEvents();
            base.OnCreateControl();

            // Populate runs after events are registered, so any active-document change it causes
            // updates the menus through the handler. UpdateToolBarsAndMenus then runs once more
            // for the final state.
            Populate();

            UpdateToolBarsAndMenus();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.FileController.CloseAllModifiedFiles();
        }

        public abstract void Populate();

        private void DocumentPropertiesChanged(IDocument doc)
        {
            UpdateToolBarsAndMenus();
        }

        private void MergeToolStrips()
        {
            // Reverting first means at most one document's tool strip is merged at a time. If the
            // active content is not a DocumentBase, the strip stays unmerged.
            ToolStripManager.RevertMerge(m_toolStrip);
            if (m_dockPanel.ActiveDocument != null)
            {
                if (m_dockPanel.ActiveDocument is DocumentBase doc)
                {
                    ToolStripManager.Merge(doc.MainToolStrip, m_toolStrip);
                }
            }
        }

        protected virtual void UpdateToolBarsAndMenus()
        {
            bool hasActiveDocument = m_currentActiveDocument != null;
            m_menuFileClose.Enabled = hasActiveDocument;
            // Close depends on the tracked active document, while Close All counts every
            // DocumentBase in the panel. For example, with two documents open and none active,
            // Close is disabled and Close All is enabled.
            m_menuFileCloseAll.Enabled = m_dockPanel.Documents.OfType<DocumentBase>().Count() > 0;

            if (m_currentActiveDocument != null)
            {
                m_currentActiveDocument.OnUpdateToolbarsAndMenus();
            }

            // When no document is active, the null-conditional comparison gives false. So with no
            // active document and an empty Edit menu, the Edit menu is hidden.
            bool hasDocMenuItems = m_currentActiveDocument?.EditMenu.DropDownItems.Count > 0;
            m_menuEdit.Visible = m_menuEdit.DropDownItems.Count > 0 | hasDocMenuItems;
            m_menuWindow.Visible = m_menuWindow.DropDownItems.Count > 0;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // base.OnFormClosing raises FormClosing first, and any Cancel set by its handlers is
            // then overwritten by this method.
            if (this.CloseAllFilesOnClose && CloseAllFiles(allowCancel: true))
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
            // Settings updates are switched off only after the close has passed the open-files
            // check.
            this.m_dockPanelSettings.CanUpdateSettings(false);
        }

        protected abstract IDockContent GetContentFromPersistString(string persistString);

        protected override void OnHelpRequested(HelpEventArgs e)
        {
            // HandleHelp is tried only when no earlier handler has dealt with the request, and the
            // base method still raises HelpRequested afterwards.
            if (!e.Handled)
            {
                if (this.HandleHelp())
                {
                    e.Handled = true;
                }
            }

            base.OnHelpRequested(e);
        }

        #region Events

        private void Close_Click(object sender, EventArgs e)
        {
            if (m_dockPanel.ActiveDocument != null)
            {
                var doc = (DocumentBase)m_dockPanel.ActiveDocument;
                List<DocumentBase> fileList = new List<DocumentBase>();
                fileList.Add(doc);
                // Only the active document is closed, its views are closed with it, and the user
                // can cancel.
                this.FileController.CloseFiles(fileList, canCancel: true, closeViews: true, newDocumentInProgress: false);
            }
        }

        private void CloseAll_Click(object sender, EventArgs e)
        {
            CloseAllFiles(allowCancel: true);
        }

        private void CloseEditor_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            MergeToolStrips();
            // The previous document is notified only if it differs from the new one, so a repeated
            // event for the same document never deactivates it.
            if (m_currentActiveDocument != m_dockPanel.ActiveDocument && m_currentActiveDocument != null)
            {
                m_currentActiveDocument.OnDocumentDeActivated();
            }

            m_currentActiveDocument = m_dockPanel.ActiveDocument as DocumentBase;
            if (m_currentActiveDocument != null)
            {
                m_currentActiveDocument.OnDocumentActivated();
            }

            UpdateToolBarsAndMenus();

            if (m_currentActiveDocument != null)
            {
                // This runs after the menu refresh and only when a DocumentBase is active,
                // selecting it in the explorer by its key.
                this.Explorer.SelectNode(m_currentActiveDocument.Key);
            }
        }

        ~FileEditorBase()
        {
            // Passing false skips all managed cleanup in Dispose, so only the base disposal and
            // the m_isDisposed flag are handled.
            Dispose(disposing: false);
        }
        #endregion
    }

    /// <summary>
    /// The parameterless subclass named by the ConcreteClass attribute, giving the designer a type
    /// it can create in place of the abstract form.
    /// </summary>
    class ConcreteFileEditorBase : FileEditorBase
    {
        public ConcreteFileEditorBase()
            : base(new FileEditorController(new ModifiedFilesController()), null) { }

        protected override ExplorerBase Explorer => null;

        public override void Populate() { }

        protected override IDockContent GetContentFromPersistString(string persistString)
        {
            throw new NotImplementedException();
        }
    }
}
