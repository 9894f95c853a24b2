/*
 * Provides an abstract editor document whose text editor is supplied by subclasses through Editor.
 * Its menu and toolbar actions, and its public edit commands, forward to that editor. The
 * constructor builds hidden File/Edit/View menus and a Cut/Copy/Paste toolbar, then hands them to
 * MergeMenu and MergeToolStrip, where each item's MergeIndex sets its position. Instantiate
 * subscribes to editor events. Modification and selection changes refresh which items are enabled,
 * and each new undo action sets Modified, which adds "*" to the title. Activation attaches the
 * Scintilla control and deactivation clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.FileEditor.Editors;
using MELMELIA.Controls.Properties;

namespace MELMELIA.Controls.FileEditors
{
    [System.ComponentModel.TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteEditorDocumentBase))]
    public abstract class EditorDocumentBase : DocumentBase, IEditableDocument
    {
        /// <summary>
        /// Starts true and is cleared only by SelectSearchResult, so a document opened to show a
        /// search match is not focused by OnShown.
        /// </summary>
        private bool m_focusOnShown = true;
        private bool m_modified;
        /// <summary>
        /// Set once by RegisterEvents so that repeated calls add no duplicate handlers;
        /// UnRegisterEvents leaves it set.
        /// </summary>
        protected bool m_registeredEvents;
        /// <summary>
        /// Set at the start of Dispose so that OnUpdateToolbarsAndMenus returns without touching
        /// the menu items afterwards.
        /// </summary>
        protected bool m_disposed;
        private System.ComponentModel.IContainer components;

        public EditorDocumentBase()
        {
            InitializeComponent();

            // Both strips are invisible and have AllowMerge false, so their items show up only
            // through this merge.
            MergeMenu(m_addMenuStrip);
            MergeToolStrip(m_addToolStrip);
        }

        protected override void Dispose(bool disposing)
        {
            m_disposed = true;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Runs after components are disposed; UnRegisterEvents checks Editor for null
                // itself.
                UnRegisterEvents();
            }

            base.Dispose(disposing);
        }

        protected abstract EditorBase Editor { get; }

        /// <summary>
        /// Lazily casts each editor line to ScintillaNet.Line and yields its text, so the lines are
        /// read each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<string> Lines => Editor.Lines.Cast<ScintillaNet.Line>().Select(l => l.Text);

        public abstract bool Save(out string error);

        public override void OnDocumentActivated()
        {
            base.OnDocumentActivated();
            Editor.SetScintilla();
        }

        public override void OnDocumentDeActivated()
        {
            base.OnDocumentDeActivated();
            Editor.ClearScintilla();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_focusOnShown)
            {
                // Editor can be null, as it is in ConcreteEditorDocumentBase, hence the
                // null-conditional call.
                Editor?.Focus();
            }
        }

        public override bool Revert(bool forceRevert)
        {
            // An unmodified document counts as already reverted unless forceRevert is set;
            // PromptToRevert relies on this true result.
            if (!Modified && !forceRevert)
            {
                return true;
            }

            return base.Revert(forceRevert);
        }

        private void Revert_Click(object sender, EventArgs e)
        {
            PromptToRevert(true);
        }

        private void Cut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void Paste_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void SelectNone_Click(object sender, EventArgs e)
        {
            SelectNone();
        }

        private void Goto_Click(object sender, EventArgs e)
        {
            Editor.ShowGotoLine();
        }

        private void ViewLineNumbers_Click(object sender, EventArgs e)
        {
            // With CheckOnClick set, Checked has already flipped before Click runs, so the new
            // state is passed on.
            ChangeViewLineNumbers(m_menuViewLineNumbers.Checked);
        }
        
        private void ViewWhiteSpace_Click(object sender, EventArgs e)
        {
            ChangeViewWhiteSpace(m_menuViewWhitespace.Checked);
        }

        private void WordWrap_Click(object sender, EventArgs e)
        {
            ChangeWordWrap(m_menuViewWrap.Checked);
        }

        private void CodeFolding_Click(object sender, EventArgs e)
        {
            ChangeCodeFolding(m_menuViewCodeFolding.Checked);
        }

        /// <summary>
        /// These Change methods are virtual so subclasses can react beyond forwarding to Editor;
        /// UpdateEditorSettings calls them as well.
        /// </summary>
        protected virtual void ChangeViewLineNumbers(bool viewLineNumbers)
        {
            Editor.ChangeViewLineNumbers(viewLineNumbers);
        }

        protected virtual void ChangeViewWhiteSpace(bool viewWhiteSpace)
        {
            Editor.ChangeViewWhiteSpace(viewWhiteSpace);
        }

        protected virtual void ChangeWordWrap(bool wordWrap)
        {
            Editor.ChangeWordWrap(wordWrap);
        }

        protected virtual void ChangeCodeFolding(bool codeFolding)
        {
            Editor.ChangeCodeFolding(codeFolding);
        }

        protected virtual void ChangeUseTabs(bool useTabs)
        {
            Editor.ChangeUseTabs(useTabs);
        }

        protected virtual void ChangeTabWidth(int tabWidth)
        {
            Editor.ChangeTabWidth(tabWidth);
        }

        /// <summary>
        /// Setting Checked in code raises no Click, so these setters update the menu ticks without
        /// calling the matching Change method.
        /// </summary>
        protected void SetViewLineNumbersChecked(bool value)
        {
            m_menuViewLineNumbers.Checked = value;
        }

        protected void SetViewWhiteSpaceChecked(bool value)
        {
            m_menuViewWhitespace.Checked = value;
        }

        protected void SetWordWrapChecked(bool value)
        {
            m_menuViewWrap.Checked = value;
        }

        protected void SetCodeFoldingChecked(bool value)
        {
            m_menuViewCodeFolding.Checked = value;
        }

        protected virtual void RegisterEvents()
        {
            if (!m_registeredEvents)
            {
                // Each handler refreshes the toolbars or sets Modified; all three are detached in
                // UnRegisterEvents.
                Editor.EditorModified += Editor_Modified;
                Editor.EditorSelectionChanged += Editor_SelectionChanged;
                Editor.NewUndoAction += Editor_NewUndoAction;
                m_registeredEvents = true;
            }
        }

        protected virtual void UnRegisterEvents()
        {
            if (Editor != null)
            {
                Editor.EditorModified -= Editor_Modified;
                Editor.EditorSelectionChanged -= Editor_SelectionChanged;
                Editor.NewUndoAction -= Editor_NewUndoAction;
            }
        }

        public void Cut()
        {
            Editor.Cut();
        }

        public void Copy()
        {
            Editor.Copy();
        }

        public void Paste()
        {
            Editor.Paste();
        }

        public void Delete()
        {
            Editor.Delete();
        }

        public void SelectAll()
        {
            Editor.SelectAll();
        }

        public void SelectNone()
        {
            Editor.SelectNone();
        }

        public void SelectSearchResult(FindInFilesResultEventArgs match)
        {
            // Clearing the flag here means a later OnShown does not move focus. SetScintilla runs
            // before the selection so the control is attached when the match is selected.
            m_focusOnShown = false;
            Editor.SetScintilla();
            Editor.SelectSearchResult(match);
        }

        /// <summary>
        /// Applies the settings in a fixed order and leaves the View menu check marks as they were;
        /// callers use the Set...Checked methods to sync them.
        /// </summary>
        public void UpdateEditorSettings(
            bool viewWhiteSpace,
            bool viewLineNumbers,
            bool wordWrap,
            bool codeFolding,
            bool useTabs,
            int tabWidth)
        {
            ChangeViewWhiteSpace(viewWhiteSpace);
            ChangeViewLineNumbers(viewLineNumbers);
            ChangeWordWrap(wordWrap);
            ChangeCodeFolding(codeFolding);
            ChangeUseTabs(useTabs);
            ChangeTabWidth(tabWidth);
        }

        /// <summary>
        /// Cut and Paste also need a writable editor because they change text, while Copy does not.
        /// </summary>
        public bool CanCut => Editor.CanCut && !Editor.IsReadOnly;
        public bool CanCopy => Editor.CanCopy;
        public bool CanPaste => Editor.CanPaste && !Editor.IsReadOnly;
        public bool CanSelectNone => Editor.CanSelectNone;

        protected override void PromptToRevert(bool revertClicked)
        {
            // Revert(false) returns true without reverting when nothing is modified, and in both
            // cases Modified is cleared. The outside-modification flag is reset whether or not the
            // revert succeeds.
            if (Revert(false))
            {
                Modified = false;
            }

            m_fileModifiedOutside = false;
        }

        public override void Instantiate()
        {
            // Handlers are attached before base.Instantiate runs.
            RegisterEvents();

            base.Instantiate();
        }

        public override void OnUpdateToolbarsAndMenus()
        {
            try
            {
                if( m_disposed )
                {
                    return;
                }

                // Each toolbar button shares its enabled state with the matching Edit menu item.
                m_buttonCut.Enabled = m_menuEditCut.Enabled = CanCut;
                m_buttonCopy.Enabled = m_menuEditCopy.Enabled = CanCopy;
                m_buttonPaste.Enabled = m_menuEditPaste.Enabled = CanPaste;
                m_menuEditSelectNone.Enabled = CanSelectNone;
                // Delete depends only on read-only state, not on there being a selection.
                m_menuEditDelete.Enabled = !Editor.IsReadOnly;
                // Rebinds the find/replace items to the current editor on every refresh.
                m_findReplaceMenuItems.SetEditor(Editor);
                m_menuFileRevert.Enabled = Modified;
            }
            catch (AccessViolationException e)
            {
                OutputSource.Log.WriteLine("Crash configuring Scintilla control:");
                OutputSource.Log.WriteLine(e.Dump());
            }
        }

        private void Editor_Modified(object sender, ScintillaNet.NativeScintillaEventArgs e)
        {
            OnUpdateToolbarsAndMenus();
        }

        protected virtual void Editor_NewUndoAction(object sender, EventArgs e)
        {
            // Any new undo step marks the document modified.
            Modified = true;
        }

        private void Editor_SelectionChanged(object sender, EventArgs e)
        {
            OnUpdateToolbarsAndMenus();
        }

        public bool Modified
        {
            get => m_modified;
            protected set
            {
                m_modified = value;
                // Rebuilds both titles from DisplayName, e.g. "a.txt" becomes "a.txt*" when
                // modified and "a.txt" again when cleared.
                Text = TabText = DisplayName + (m_modified ? "*" : string.Empty);
                OnPropertiesChanged(this);
            }
        }

        /// <summary>
        /// Lets subclasses move Revert away from its designer MergeIndex of 5 in the merged File
        /// menu.
        /// </summary>
        protected void SetRevertMergeIndex(int mergeIndex)
        {
            m_menuFileRevert.MergeIndex = mergeIndex;
        }

        #region Designer Code

        /// <summary>
        /// The MergeIndex values set the insertion slots in the merged menus: Edit items take 5 to
        /// 14, the toolbar buttons 15 to 17, and all View items share 18.
        /// </summary>
        private void InitializeComponent()
        {
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripSeparator1 = new ToolStripSeparator();
            m_menuFile = new ToolStripMenuItem();
            m_menuFileRevert = new ToolStripMenuItem();
            m_menuEditGoto = new ToolStripMenuItem();
            m_menuEdit = new ToolStripMenuItem();
            m_menuEditCut = new ToolStripMenuItem();
            m_menuEditCopy = new ToolStripMenuItem();
            m_menuEditPaste = new ToolStripMenuItem();
            m_menuEditDelete = new ToolStripMenuItem();
            m_menuEditSelectAll = new ToolStripMenuItem();
            m_menuEditSelectNone = new ToolStripMenuItem();
            m_findReplaceMenuItems = new FindReplaceMenuItems();
            m_menuViewWrap = new ToolStripMenuItem();
            m_menuViewCodeFolding = new ToolStripMenuItem();
            m_addMenuStrip = new MenuStrip();
            viewToolStripMenuItem = new ToolStripMenuItem();
            m_menuViewLineNumbers = new ToolStripMenuItem();
            m_menuViewWhitespace = new ToolStripMenuItem();
            m_addToolStrip = new ToolStrip();
            m_buttonCut = new ToolStripButton();
            m_buttonCopy = new ToolStripButton();
            m_buttonPaste = new ToolStripButton();
            m_addMenuStrip.SuspendLayout();
            m_addToolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.MergeAction = MergeAction.Insert;
            toolStripSeparator4.MergeIndex = 8;
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.MergeAction = MergeAction.Insert;
            toolStripSeparator1.MergeIndex = 12;
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // m_menuFile
            // 
            m_menuFile.DropDownItems.AddRange(
                new ToolStripItem[]
                {
                    m_menuFileRevert
                });
            m_menuFile.MergeAction = MergeAction.MatchOnly;
            m_menuFile.Name = "m_menuFile";
            m_menuFile.Size = new System.Drawing.Size(37, 20);
            m_menuFile.Text = "&File";
            // 
            // m_menuFileRevert
            // 
            m_menuFileRevert.MergeAction = MergeAction.Insert;
            m_menuFileRevert.MergeIndex = 5;
            m_menuFileRevert.Name = "m_menuFileRevert";
            m_menuFileRevert.Size = new System.Drawing.Size(180, 22);
            m_menuFileRevert.Text = "&Revert";
            m_menuFileRevert.Click += Revert_Click;
            // 
            // m_menuEditGoto
            // 
            m_menuEditGoto.MergeAction = MergeAction.Insert;
            m_menuEditGoto.MergeIndex = 14;
            m_menuEditGoto.Name = "m_menuEditGoto";
            m_menuEditGoto.Size = new System.Drawing.Size(180, 22);
            m_menuEditGoto.Text = "&Goto Line...";
            m_menuEditGoto.Click += Goto_Click;
            // 
            // m_menuEdit
            // 
            m_menuEdit.DropDownItems.AddRange(new ToolStripItem[] { m_menuEditCut, m_menuEditCopy, m_menuEditPaste, toolStripSeparator4, m_menuEditDelete, m_menuEditSelectAll, m_menuEditSelectNone, toolStripSeparator1, m_findReplaceMenuItems, m_menuEditGoto });
            m_menuEdit.MergeAction = MergeAction.MatchOnly;
            m_menuEdit.Name = "m_menuEdit";
            m_menuEdit.Size = new System.Drawing.Size(39, 20);
            m_menuEdit.Text = "&Edit";
            // 
            // m_menuEditCut
            // 
            m_menuEditCut.Image = Resources.Cut;
            m_menuEditCut.ImageScaling = ToolStripItemImageScaling.None;
            m_menuEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_menuEditCut.MergeAction = MergeAction.Insert;
            m_menuEditCut.MergeIndex = 5;
            m_menuEditCut.Name = "m_menuEditCut";
            m_menuEditCut.ShortcutKeyDisplayString = "Ctrl+X";
            m_menuEditCut.Size = new System.Drawing.Size(180, 22);
            m_menuEditCut.Text = "Cu&t";
            m_menuEditCut.Click += Cut_Click;
            // 
            // m_menuEditCopy
            // 
            m_menuEditCopy.Image = Resources.Copy;
            m_menuEditCopy.ImageScaling = ToolStripItemImageScaling.None;
            m_menuEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_menuEditCopy.MergeAction = MergeAction.Insert;
            m_menuEditCopy.MergeIndex = 6;
            m_menuEditCopy.Name = "m_menuEditCopy";
            m_menuEditCopy.ShortcutKeyDisplayString = "Ctrl+C";
            m_menuEditCopy.Size = new System.Drawing.Size(180, 22);
            m_menuEditCopy.Text = "&Copy";
            m_menuEditCopy.Click += Copy_Click;
            // 
            // m_menuEditPaste
            // 
            m_menuEditPaste.Image = Resources.Paste;
            m_menuEditPaste.ImageScaling = ToolStripItemImageScaling.None;
            m_menuEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_menuEditPaste.MergeAction = MergeAction.Insert;
            m_menuEditPaste.MergeIndex = 7;
            m_menuEditPaste.Name = "m_menuEditPaste";
            m_menuEditPaste.ShortcutKeyDisplayString = "Ctrl+V";
            m_menuEditPaste.Size = new System.Drawing.Size(180, 22);
            m_menuEditPaste.Text = "&Paste";
            m_menuEditPaste.Click += Paste_Click;
            // 
            // m_menuEditDelete
            // 
            m_menuEditDelete.Image = Resources.delete_remove;
            m_menuEditDelete.ImageScaling = ToolStripItemImageScaling.None;
            m_menuEditDelete.MergeAction = MergeAction.Insert;
            m_menuEditDelete.MergeIndex = 9;
            m_menuEditDelete.Name = "m_menuEditDelete";
            m_menuEditDelete.ShortcutKeyDisplayString = "Del";
            m_menuEditDelete.Size = new System.Drawing.Size(180, 22);
            m_menuEditDelete.Text = "&Delete";
            m_menuEditDelete.Click += Delete_Click;
            // 
            // m_menuEditSelectAll
            // 
            m_menuEditSelectAll.MergeAction = MergeAction.Insert;
            m_menuEditSelectAll.MergeIndex = 10;
            m_menuEditSelectAll.Name = "m_menuEditSelectAll";
            m_menuEditSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            m_menuEditSelectAll.Size = new System.Drawing.Size(180, 22);
            m_menuEditSelectAll.Text = "Select &All";
            m_menuEditSelectAll.Click += SelectAll_Click;
            // 
            // m_menuEditSelectNone
            // 
            m_menuEditSelectNone.MergeAction = MergeAction.Insert;
            m_menuEditSelectNone.MergeIndex = 11;
            m_menuEditSelectNone.Name = "m_menuEditSelectNone";
            m_menuEditSelectNone.Size = new System.Drawing.Size(180, 22);
            m_menuEditSelectNone.Text = "Select &None";
            m_menuEditSelectNone.Click += SelectNone_Click;
            // 
            // m_findReplaceMenuItems
            // 
            m_findReplaceMenuItems.MergeAction = MergeAction.Insert;
            m_findReplaceMenuItems.MergeIndex = 13;
            m_findReplaceMenuItems.Name = "m_findReplaceMenuItems";
            m_findReplaceMenuItems.Size = new System.Drawing.Size(180, 22);
            // 
            // m_menuViewWrap
            // 
            m_menuViewWrap.CheckOnClick = true;
            m_menuViewWrap.MergeAction = MergeAction.Insert;
            m_menuViewWrap.MergeIndex = 18;
            m_menuViewWrap.Name = "m_menuViewWrap";
            m_menuViewWrap.Size = new System.Drawing.Size(180, 22);
            m_menuViewWrap.Text = "&Word Wrap";
            m_menuViewWrap.Click += WordWrap_Click;
            // 
            // m_menuViewCodeFolding
            // 
            m_menuViewCodeFolding.CheckOnClick = true;
            m_menuViewCodeFolding.MergeAction = MergeAction.Insert;
            m_menuViewCodeFolding.MergeIndex = 18;
            m_menuViewCodeFolding.Name = "m_menuViewCodeFolding";
            m_menuViewCodeFolding.Size = new System.Drawing.Size(180, 22);
            m_menuViewCodeFolding.Text = "Code &Folding";
            m_menuViewCodeFolding.Click += CodeFolding_Click;
            // 
            // m_addMenuStrip
            // 
            m_addMenuStrip.AllowMerge = false;
            m_addMenuStrip.Items.AddRange(new ToolStripItem[] { m_menuFile, m_menuEdit, viewToolStripMenuItem });
            m_addMenuStrip.Location = new System.Drawing.Point(0, 0);
            m_addMenuStrip.Name = "m_addMenuStrip";
            m_addMenuStrip.Size = new System.Drawing.Size(292, 24);
            m_addMenuStrip.TabIndex = 2;
            m_addMenuStrip.Text = "menuStrip1";
            m_addMenuStrip.Visible = false;
            // 
            // viewToolStripMenuItem
            // 
            viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { m_menuViewCodeFolding, m_menuViewLineNumbers, m_menuViewWhitespace, m_menuViewWrap });
            viewToolStripMenuItem.MergeAction = MergeAction.MatchOnly;
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            viewToolStripMenuItem.Text = "&View";
            // 
            // m_menuViewLineNumbers
            // 
            m_menuViewLineNumbers.CheckOnClick = true;
            m_menuViewLineNumbers.MergeAction = MergeAction.Insert;
            m_menuViewLineNumbers.MergeIndex = 18;
            m_menuViewLineNumbers.Name = "m_menuViewLineNumbers";
            m_menuViewLineNumbers.Size = new System.Drawing.Size(180, 22);
            m_menuViewLineNumbers.Text = "&Line Numbers";
            m_menuViewLineNumbers.Click += ViewLineNumbers_Click;
            // 
            // m_menuViewWhitespace
            // 
            m_menuViewWhitespace.CheckOnClick = true;
            m_menuViewWhitespace.MergeAction = MergeAction.Insert;
            m_menuViewWhitespace.MergeIndex = 18;
            m_menuViewWhitespace.Name = "m_menuViewWhitespace";
            m_menuViewWhitespace.Size = new System.Drawing.Size(180, 22);
            m_menuViewWhitespace.Text = "White &Space";
            m_menuViewWhitespace.Click += ViewWhiteSpace_Click;
            // 
            // m_addToolStrip
            // 
            m_addToolStrip.AllowMerge = false;
            m_addToolStrip.Items.AddRange(new ToolStripItem[] { m_buttonCut, m_buttonCopy, m_buttonPaste});
            m_addToolStrip.Location = new System.Drawing.Point(0, 0);
            m_addToolStrip.Name = "m_addToolStrip";
            m_addToolStrip.Size = new System.Drawing.Size(292, 25);
            m_addToolStrip.TabIndex = 3;
            m_addToolStrip.Text = "AdditionalToolStrip";
            m_addToolStrip.Visible = false;
            // 
            // m_buttonCut
            // 
            m_buttonCut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_buttonCut.Image = Resources.Cut;
            m_buttonCut.ImageScaling = ToolStripItemImageScaling.None;
            m_buttonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_buttonCut.MergeAction = MergeAction.Insert;
            m_buttonCut.MergeIndex = 15;
            m_buttonCut.Name = "m_buttonCut";
            m_buttonCut.Size = new System.Drawing.Size(23, 22);
            m_buttonCut.Text = "C&ut";
            m_buttonCut.Click += Cut_Click;
            // 
            // m_buttonCopy
            // 
            m_buttonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_buttonCopy.Image = Resources.Copy;
            m_buttonCopy.ImageScaling = ToolStripItemImageScaling.None;
            m_buttonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_buttonCopy.MergeAction = MergeAction.Insert;
            m_buttonCopy.MergeIndex = 16;
            m_buttonCopy.Name = "m_buttonCopy";
            m_buttonCopy.Size = new System.Drawing.Size(23, 22);
            m_buttonCopy.Text = "&Copy";
            m_buttonCopy.Click += Copy_Click;
            // 
            // m_buttonPaste
            // 
            m_buttonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_buttonPaste.Image = Resources.Paste;
            m_buttonPaste.ImageScaling = ToolStripItemImageScaling.None;
            m_buttonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_buttonPaste.MergeAction = MergeAction.Insert;
            m_buttonPaste.MergeIndex = 17;
            m_buttonPaste.Name = "m_buttonPaste";
            m_buttonPaste.Size = new System.Drawing.Size(23, 22);
            m_buttonPaste.Text = "&Paste";
            m_buttonPaste.Click += Paste_Click;
            // 
            // EditorDocumentBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(292, 266);
            Controls.Add(m_addMenuStrip);
            Controls.Add(m_addToolStrip);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Name = "EditorDocumentBase";
            Text = "EditorDocumentBase";
            m_addMenuStrip.ResumeLayout(false);
            m_addMenuStrip.PerformLayout();
            m_addToolStrip.ResumeLayout(false);
            m_addToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        private MenuStrip m_addMenuStrip;
        private ToolStripMenuItem m_menuFileRevert;
        private ToolStripMenuItem m_menuEditCut;
        private ToolStripMenuItem m_menuEditCopy;
        private ToolStripMenuItem m_menuEditPaste;
        private ToolStripMenuItem m_menuEditDelete;
        private ToolStripMenuItem m_menuEditSelectAll;
        private ToolStripMenuItem m_menuEditSelectNone;
        private FindReplaceMenuItems m_findReplaceMenuItems;
        private ToolStrip m_addToolStrip;
        private ToolStripButton m_buttonCut;
        private ToolStripButton m_buttonCopy;
        private ToolStripButton m_buttonPaste;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem m_menuViewLineNumbers;
        private ToolStripMenuItem m_menuViewWhitespace;
        private ToolStripMenuItem m_menuViewCodeFolding;
        private ToolStripMenuItem m_menuViewWrap;
        private ToolStripMenuItem m_menuEdit;
        private ToolStripMenuItem m_menuFile;
        private ToolStripMenuItem m_menuEditGoto;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator1;
        #endregion
    }

    internal class ConcreteEditorDocumentBase : EditorDocumentBase
    {
        /// <summary>
        /// A null Editor means every member here that dereferences Editor without a check throws
        /// for this class.
        /// </summary>
        protected override EditorBase Editor => null;

        /// <summary>
        /// Always reports failure, with an empty error message.
        /// </summary>
        public override bool Save(out string error)
        {
            error = string.Empty;
            return false;
        }

        public override string DisplayName => string.Empty;
        public override string ExplorerDisplayName => string.Empty;

        public override void Instantiate()
        {
            Text = "Document";
            base.Instantiate();
        }

        public override bool DocumentSourcedFromFile(List<string> filesModified)
        {
            return false;
        }

        /// <summary>
        /// The key is the empty DisplayName.
        /// </summary>
        public override string Key => DisplayName;
    }
}
