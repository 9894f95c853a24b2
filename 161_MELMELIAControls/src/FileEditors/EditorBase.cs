#if NET_FRAMEWORK
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ScintillaNet;
using ScintillaNet.Find;
using MELMELIA.Common;
using MELMELIA.Controls.FileEditor.Editors;
using MELMELIA.Controls.FileEditors.Highlighter;
using MELMELIA.Controls.Properties;
using MELMELIA.IO;


namespace MELMELIA.Controls.FileEditors
{
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteEditorBase))]
    public abstract class EditorBase : UserControl, IEditor, IUndo, IIncrementalSearchHost
    {
        #region Fields

        private const int MarginFontSize = 10;

        private readonly FindReplace m_findAndReplace;
        private Scintilla m_editor;
        private Boolean m_editorFocused;
        private readonly String m_language;
        private Boolean m_isDisposed;
        private Boolean m_viewWhiteSpace;
        private Boolean m_viewLineNumbers;
        private Boolean m_wordWrap;
        private Boolean m_codeFolding = true;
        private IncrementalSearcher m_incrementalSearcher;
        private ContainerLexer m_containerLexer;
        private (MelmeliaFile, bool) m_currentDocumentInfo;

        private IContainer components;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel m_line;
        private ToolStripStatusLabel m_column;
        private ToolStripStatusLabel m_insertOrOverwrite;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private FindReplaceMenuItems m_findReplaceMenuItems;
        protected StatusStrip m_statusStrip;
        protected ContextMenuStrip m_contextMenuStrip;

        #endregion

        #region Constructor

        protected EditorBase(String language, FindReplace findReplace)
        {
            m_language = language;
            m_findAndReplace = findReplace;
            InitializeComponent();
        }

        private void EnsureEditor()
        {
            if (null == m_editor)
            {
                SetupEditor();
                UpdateStatusBar();
            }
        }

        protected virtual void SetupEditor()
        {
            m_editor = ScintillaFactory.Create( m_language );

            m_editor.Encoding = Encoding.UTF8;

            // Use UTF-8 internally
            m_editor.NativeInterface.SetCodePage( 65001 );

            // Strict visible policy, no slop
            m_editor.NativeInterface.SetVisiblePolicy(4, 0);

            m_containerLexer = new ContainerLexer(m_editor);
            m_editor.NativeInterface.SendMessageDirect(2516u, true);
            m_editor.Scrolling.HorizontalWidth = 5;

            m_editor.Dock = DockStyle.Fill;
            m_editor.Name = "editor";
            this.Controls.Add(m_editor);
            this.Controls.SetChildIndex(m_editor, 0);
            m_editor.TabIndex = 1;
            m_editor.ContextMenuStrip = m_contextMenuStrip;

            // if we set the view whitespace, code folding or word wrap here, we get a strange issue
            // where sometimes (especially when a dll is injected) Scintilla will be unstable and crash
            m_editor.Indentation.SmartIndentType = SmartIndent.Simple;
            m_editor.Folding.MarkerScheme = FoldMarkerScheme.BoxPlusMinus;
            m_editor.Margins.Margin2.Width = 16;
            m_editor.Margins.Margin3.Width = 16;
            m_editor.Margins.Margin3.Type = MarginType.Back;
            m_editor.ModifiedChanged += Editor_ModifiedChanged;
            m_editor.DocumentChange += Editor_DocumentChange;
            m_editor.SelectionChanged += Editor_SelectionChanged;
            m_editor.FocusChanged += Editor_FocusChanged;
            m_editor.Click += Editor_Click;
            m_editor.NativeInterface.NewUndo += Editor_NewUndo;
            m_editor.StyleNeeded += m_containerLexer.OnStyleNeeded;
            m_editor.AutoComplete.IsCaseSensitive = false;
            m_editor.AutoComplete.AutoHide = false;
            m_editor.AutoComplete.CancelAtStart = false;
            m_editor.AutoComplete.BeforeShow += AutoComplete_BeforeShow;
            m_editor.FindReplace = m_findAndReplace;

            m_findReplaceMenuItems.SetEditor(this);
        }

        public void ClearLanguage()
        {
            Editor.ConfigurationManager.Language = "";
        }

        protected virtual void Editor_ModifiedChanged( Object sender, EventArgs e )
        {
        }


        #endregion

        #region public methods

        public virtual void SetEditorSettings()
        {
        }

        /// <summary>
        /// Gets the code for this editor/tab
        /// </summary>
        public String Text
        {
            get
            {
                return Editor.Text;
            }
            private set
            {
                EnsureEditor();
                m_editor.NativeInterface.SetUndoCollection( false );
                m_editor.UndoRedo.BeginUndoAction();
                m_editor.Text = value;
                m_editor.UndoRedo.EndUndoAction();
                m_editor.NativeInterface.SetUndoCollection( true );
                m_editor.UndoRedo.EmptyUndoBuffer();
                m_editor.Modified = false;
            }
        }

        /// <summary>
        /// Gets the line collection for this editor/tab
        /// </summary>
        public LineCollection Lines
        {
            get
            {
                return Editor.Lines;
            }
        }

        /// <summary>
        /// Gets and sets whether this editor is read only or editable
        /// </summary>
        public Boolean IsReadOnly
        {
            get
            {
                return Editor.IsReadOnly;
            }
            set
            {
                Editor.IsReadOnly = value;
                cutToolStripMenuItem.Enabled = pasteToolStripMenuItem.Enabled = !value;
            }
        }

        public FindReplace FindReplace
        {
            get
            {
                return m_findAndReplace;
            }
        }

        protected Scintilla Editor
        {
            get
            {
                EnsureEditor();
                return m_editor;
            }
        }

        protected int LineOffset
        {
            get
            {
                return Editor.LineNumberDisplayOffset;
            }
            private set
            {
                Editor.LineNumberDisplayOffset = value;
            }
        }


        #endregion

        #region Localised Editor Management

        /// <summary>
        /// Handles the AutoCompleteBeforeShow event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments for the event</param>
        private void AutoComplete_BeforeShow(object sender, BeforeShowEventArgs e)
        {
            var listToUpdate = e.List;
            if (HandleAutoComplete(e.Text, ref listToUpdate))
            {
                e.List = listToUpdate;
            }
        }

        protected virtual Boolean HandleAutoComplete(String text, ref IEnumerable<String> completionList)
        {
            return false;
        }

        private void UpdateStatusBar()
        {
            EnsureEditor();
            m_line.Text = "Ln " + (m_editor.Caret.LineNumber + LineOffset + 1).ToString();
            m_column.Text = "Col " + (m_editor.GetColumn( m_editor.Caret.Position ) + 1).ToString();
            m_insertOrOverwrite.Text = (m_editor.OverType ? "OVR" : "INS");
        }

        protected virtual void Editor_Click( Object sender, EventArgs e )
        {
            UpdateStatusBar();
        }

        private void Editor_NewUndo( Object sender, NativeScintillaEventArgs e )
        {
            NewUndoAction?.Invoke( this, EventArgs.Empty );
        }

        private void InsertOrOverwrite_DoubleClick( Object sender, EventArgs e )
        {
            Editor.OverType = !Editor.OverType;
            UpdateStatusBar();
        }

        /// <summary>
        /// scrolls the editor so that the given line is the first visible line in the editor
        /// </summary>
        private void ScrollTo(Int32 line)
        {
            Int32 linesToScroll = line - Editor.Lines.FirstVisible.Number;
            Editor.Scrolling.ScrollBy(0, linesToScroll);
        }

        private void UnfoldAllLines()
        {
            foreach (Line line in Editor.Lines)
            {
                if (line.IsFoldPoint && line.FoldExpanded == false)
                {
                    line.ToggleFoldExpanded();
                }
            }
        }

        public void ConfigureEditor(String code, int lineOffset, MelmeliaFile file, bool includeFileIsIncludeTestDeviceFile = false)
        {
            EnsureEditor();
            int originalLine = m_editor.Lines.FirstVisible.Number;
            int originalPosition = m_editor.CurrentPos;

            UpdateStartLine(lineOffset);

            bool wasReadOnly = m_editor.IsReadOnly;
            m_editor.IsReadOnly = false;
            Text = code;
            m_editor.IsReadOnly = wasReadOnly;

            m_editor.NativeInterface.GotoPos(originalPosition);
            ScrollTo(originalLine);
            m_currentDocumentInfo = (file, includeFileIsIncludeTestDeviceFile);
        }

        public virtual void UpdateStartLine(int lineOffset)
        {
            LineOffset = lineOffset;
        }

        /// <summary>
        /// Prints the document in its editor/tab
        /// </summary>
        public void PrintDocument()
        {
            Editor.Printing.PrintDocument.DocumentName = Title;
            Editor.Printing.Print();
        }

        /// <summary>
        /// Scrolls the window and position the caret at the given line number
        /// </summary>
        public void GotoLine(Int32 lineNumber)
        {
            Editor.Focus();
            Int32 lineToGoto = lineNumber - LineOffset - 1;
            Editor.NativeInterface.GotoLine( lineToGoto );
            Editor.NativeInterface.EnsureVisibleEnforcePolicy(lineToGoto);
        }

        /// <summary>
        /// Gets or sets the title of this tab
        /// </summary>
        public String Title { get; set; } = "";

        public void EndUndoAction()
        {
            Editor.UndoRedo.EndUndoAction();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Occurs when the contents of the current editor/tab has been modified
        /// </summary>
        public event EventHandler<NativeScintillaEventArgs> EditorModified;

        /// <summary>
        /// Occurs when the selected range within the editor/tab has changed
        /// </summary>
        public event EventHandler EditorSelectionChanged;

        public event EventHandler NewUndoAction;

        /// <summary>
        /// Handles the user changing a setting in the application options
        /// </summary>
        public void ApplicationSettingsUpdated(Boolean viewWhiteSpace, Boolean viewLineNumbers, Boolean wordWrap, Boolean codeFolding)
        {
            SetEditorSettings();
            m_viewWhiteSpace = viewWhiteSpace;
            m_viewLineNumbers = viewLineNumbers;
            m_wordWrap = wordWrap;
            m_codeFolding = codeFolding;
            UpdateEditorSettings();
        }

        protected sealed override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Occurs when the underlying editor sends an "on document change" notifcation
        /// </summary>
        private void Editor_DocumentChange(Object sender, NativeScintillaEventArgs e)
        {
            UpdateStatusBar();
            EditorModified?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when the selected range of the editor/tab changes
        /// </summary>
        private void Editor_SelectionChanged(Object sender, EventArgs e)
        {
            UpdateStatusBar();
            EditorSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetScintilla()
        {
            m_findAndReplace.SetScintilla(Editor);
            m_findAndReplace.SetIncrementalSearchHost(this);
            if (m_findAndReplace is MelmeliaFindReplace melmeliaFindReplace)
            {
                melmeliaFindReplace.SetCurrentDocumentInfo(m_currentDocumentInfo.Item1, m_currentDocumentInfo.Item2);
            }
        }

        public void ClearScintilla()
        {
            if (m_findAndReplace.ClearScintillaIfSet(m_editor))
            {
                m_findAndReplace.SetIncrementalSearchHost(null);
            }
            if (m_findAndReplace is MelmeliaFindReplace melmeliaFindReplace)
            {
                melmeliaFindReplace.SetCurrentDocumentInfo(null, false);
            }
        }

        private void Editor_FocusChanged(bool focused)
        {
            if (focused && !m_editorFocused)
            {
                SetScintilla();
            }
            UpdateStatusBar();
            m_editorFocused = focused;
        }

        private void m_contextMenuStrip_Opening( Object sender, CancelEventArgs e )
        {
            if (!OnContextMenuStripOpening())
            {
                e.Cancel = true;
            }
        }

        protected virtual Boolean OnContextMenuStripOpening()
        {
            cutToolStripMenuItem.Enabled = CanCut;
            copyToolStripMenuItem.Enabled = CanCopy;
            pasteToolStripMenuItem.Enabled = CanPaste;
            return true;
        }

        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            BeginInvoke( new Action( UpdateStatusBar ) );
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (m_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                if (m_editor != null)
                {
                    m_editor.FocusChanged -= Editor_FocusChanged;
                }
                ClearScintilla();
                if (Controls.Contains(m_incrementalSearcher))
                {
                    Controls.Remove(m_incrementalSearcher);
                }
                components?.Dispose();
                m_isDisposed = true;
            }
            base.Dispose(disposing);
        }


        #endregion

        #region Standard Editor 'commands'

        public void Cut()
        {
            Editor.Clipboard.Cut();
        }

        public void Copy()
        {
            Editor.Clipboard.Copy();
        }

        public void Paste()
        {
            Editor.Clipboard.Paste();
        }

        public void Delete()
        {
            Editor.Selection.Clear();
        }

        public void SelectAll()
        {
            Editor.Selection.SelectAll();
        }

        public void SelectNone()
        {
            Editor.Selection.SelectNone();
        }

        #endregion

        #region Public Methods for selection

        /// <summary>
        /// Move <paramref name="matchToSelect"/> to top of current window and select it.
        /// </summary>
        /// <param name="matchToSelect"></param>
        public void SelectSearchResult(FindInFilesResultEventArgs matchToSelect)
        {
            int matchBeginLine = matchToSelect.Match.LineRange.Item1 - matchToSelect.PreambleLength;
            if (matchBeginLine >= Lines.Count)
            {
                return; // Search result is invalid
            }

            int matchBeginPos = Lines[matchBeginLine].StartPosition + matchToSelect.Match.ColumnNumber;
            int matchEndPos = matchBeginPos + matchToSelect.Match.Length;
            if (matchEndPos >= Editor.TextLength)
            {
                return; // Search result is invalid
            }

            Range searchResultRange = new Range(matchBeginPos, matchEndPos, m_editor);
            m_findAndReplace.DisplayAndSelectSearchResultRange(searchResultRange);
        }

        #endregion

        #region Settings

        private void UpdateEditorSettings()
        {
            EnsureEditor();

            try
            {
                if (m_viewWhiteSpace)
                {
                    m_editor.Whitespace.Mode = WhitespaceMode.VisibleAlways;
                }
                else
                {
                    m_editor.Whitespace.Mode = WhitespaceMode.Invisible;
                }

                Single fontSize = MarginFontSize;
                Font font = new Font(Font.Name, fontSize);

                string lines = (Lines.Count + LineOffset).ToString();
                Size lineNumberTextSize = TextRenderer.MeasureText(lines, font);

                if (m_viewLineNumbers)
                {
                    m_editor.Margins.Margin0.Width = Math.Max( 35, lineNumberTextSize.Width );
                }
                else
                {
                    m_editor.Margins.Margin0.Width = 0;
                }

                if (m_wordWrap)
                {
                    m_editor.LineWrapping.Mode = LineWrappingMode.Word;
                }
                else
                {
                    m_editor.LineWrapping.Mode = LineWrappingMode.None;
                }

                if (m_codeFolding)
                {
                    m_editor.Folding.IsEnabled = true;
                    m_editor.Margins.Margin2.Width = 16;
                }
                else
                {
                    UnfoldAllLines();
                    m_editor.Folding.IsEnabled = false;
                    m_editor.Margins.Margin2.Width = 0;
                }
            }
            catch (AccessViolationException ex)
            {
                OutputSource.Log.WriteLine("Crash configuring Scintilla control:");
                OutputSource.Log.WriteLine(ex.Dump());
            }
        }

        #endregion

        #region IUndo members

        public Boolean CanCut
        {
            get
            {
                return HasSelection;
            }
        }

        public Boolean CanCopy
        {
            get
            {
                return HasSelection;
            }
        }

        public Boolean CanPaste
        {
            get
            {
                return Editor.Clipboard.CanPaste;
            }
        }

        public Boolean CanSelectNone
        {
            get
            {
                return HasSelection;
            }
        }

        public Boolean CanUndo
        {
            get
            {
                return Editor.UndoRedo.CanUndo;
            }
        }

        public Boolean CanRedo
        {
            get
            {
                return Editor.UndoRedo.CanRedo;
            }
        }

        public void Undo()
        {
            Editor.UndoRedo.Undo();
        }

        public void Redo()
        {
            Editor.UndoRedo.Redo();
        }

        public void FinishUndo()
        {
            Editor.UndoRedo.EndUndoAction();
        }

        /// <summary>
        /// Umm so.. Scintilla doesn't actually provide way to clear the save point without breaking up all the undo actions.
        /// </summary>
        public void ClearSavePoint()
        {
        }

        #endregion IUndo

        private Boolean HasSelection
        {
            get
            {
                return Editor.Selection.Start != Editor.Selection.End;
            }
        }

        #region Find and Replace

        internal void ShowFind()
        {
            SetScintilla();
            m_findAndReplace.ShowFind();
        }

        internal void FindNext()
        {
            SetScintilla();
            m_findAndReplace.FindNext();
        }

        internal void FindPrevious()
        {
            SetScintilla();
            m_findAndReplace.FindPrevious();
        }

        internal void ShowReplace()
        {
            SetScintilla();
            m_findAndReplace.ShowReplace();
        }

        internal void ShowFindInProject()
        {
            SetScintilla();
            m_findAndReplace.ShowFindInProject();
        }

        internal void ShowGotoLine()
        {
            GoToLineDialog.Show(Editor);
        }

        #endregion

        #region Configure Editor

        public void ChangeViewWhiteSpace(Boolean viewWhiteSpace)
        {
            m_viewWhiteSpace = viewWhiteSpace;
            UpdateEditorSettings();
        }

        public void ChangeViewLineNumbers(Boolean viewLineNumbers)
        {
            m_viewLineNumbers = viewLineNumbers;
            UpdateEditorSettings();
        }

        public void ChangeWordWrap(Boolean wordWrap)
        {
            m_wordWrap = wordWrap;
            UpdateEditorSettings();
        }

        public void ChangeCodeFolding(Boolean codeFolding)
        {
            m_codeFolding = codeFolding;
            UpdateEditorSettings();
        }

        public void ChangeUseTabs(Boolean useTabs)
        {
            Editor.Indentation.UseTabs = useTabs;
        }

        public void ChangeTabWidth(Int32 tabWidth)
        {
            Editor.Indentation.TabWidth = tabWidth;
        }

        #endregion

        #region Incremental Search

        public void SetIncrementalSearch(IncrementalSearcher searcher)
        {
            if (searcher == null)
            {
                if (m_incrementalSearcher != null)
                {
                    Controls.Remove(m_incrementalSearcher);
                    m_incrementalSearcher = null;
                }
            }
            else
            {
                m_incrementalSearcher = searcher;
                if (!Controls.Contains(m_incrementalSearcher))
                {
                    SuspendLayout();
                    m_incrementalSearcher.Dock = DockStyle.Bottom;
                    Controls.Add(m_incrementalSearcher);
                    Controls.SetChildIndex(m_incrementalSearcher, 1);
                    m_incrementalSearcher.Visible = false;
                    ResumeLayout(true);
                }
            }
        }

        #endregion

        #region eventhandlers
        private void CutClick(Object sender, EventArgs e)
        {
            Cut();
        }

        private void CopyClick(Object sender, EventArgs e)
        {
            Copy();
        }

        private void PasteClick(Object sender, EventArgs e)
        {
            Paste();
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.m_statusStrip = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.m_line = new ToolStripStatusLabel();
            this.m_column = new ToolStripStatusLabel();
            this.m_insertOrOverwrite = new ToolStripStatusLabel();
            this.m_contextMenuStrip = new ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.m_findReplaceMenuItems = new FindReplaceMenuItems();
            this.m_statusStrip.SuspendLayout();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(201, 6);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(201, 6);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(201, 6);
            //
            // toolStripStatusLabel4
            //
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new Size(31, 17);
            this.toolStripStatusLabel4.Text = "        ";
            //
            // toolStripStatusLabel2
            //
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(31, 17);
            this.toolStripStatusLabel2.Text = "        ";
            //
            // m_statusStrip
            //
            this.m_statusStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1,
                this.m_line,
                this.toolStripStatusLabel4,
                this.m_column,
                this.toolStripStatusLabel2,
                this.m_insertOrOverwrite});
            this.m_statusStrip.Location = new Point(0, 444);
            this.m_statusStrip.Name = "m_statusStrip";
            this.m_statusStrip.Size = new Size(479, 22);
            this.m_statusStrip.SizingGrip = false;
            this.m_statusStrip.TabIndex = 0;
            this.m_statusStrip.Text = "statusStrip1";
            //
            // toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(314, 17);
            this.toolStripStatusLabel1.Spring = true;
            //
            // m_line
            //
            this.m_line.Name = "m_line";
            this.m_line.Size = new Size(29, 17);
            this.m_line.Text = "Ln 0";
            //
            // m_column
            //
            this.m_column.Name = "m_column";
            this.m_column.Size = new Size(34, 17);
            this.m_column.Text = "Col 0";
            //
            // m_insertOrOverwrite
            //
            this.m_insertOrOverwrite.DoubleClickEnabled = true;
            this.m_insertOrOverwrite.Name = "m_insertOrOverwrite";
            this.m_insertOrOverwrite.Size = new Size(25, 17);
            this.m_insertOrOverwrite.Text = "INS";
            this.m_insertOrOverwrite.DoubleClick += new EventHandler(this.InsertOrOverwrite_DoubleClick);
            //
            // m_contextMenuStrip
            //
            this.m_contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.cutToolStripMenuItem,
                this.copyToolStripMenuItem,
                this.pasteToolStripMenuItem,
                this.m_findReplaceMenuItems});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new Size(184, 114);
            this.m_contextMenuStrip.Opening += new CancelEventHandler(this.m_contextMenuStrip_Opening);
            //
            // cutToolStripMenuItem
            //
            this.cutToolStripMenuItem.Image = Resources.Cut;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new Size(183, 22);
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new EventHandler(this.CutClick);
            //
            // copyToolStripMenuItem
            //
            this.copyToolStripMenuItem.Image = Resources.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(183, 22);
            this.copyToolStripMenuItem.Text = "Cop&y";
            this.copyToolStripMenuItem.Click += new EventHandler(this.CopyClick);
            //
            // pasteToolStripMenuItem
            //
            this.pasteToolStripMenuItem.Image = Resources.Paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new Size(183, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.PasteClick);
            //
            // m_findReplaceMenuItems
            //
            this.m_findReplaceMenuItems.Name = "m_findReplaceMenuItems";
            this.m_findReplaceMenuItems.Size = new Size(180, 22);
            //
            // EditorBase
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_statusStrip);
            this.Name = "EditorBase";
            this.Size = new Size(479, 466);
            this.m_statusStrip.ResumeLayout(false);
            this.m_statusStrip.PerformLayout();
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    internal class ConcreteEditorBase : EditorBase
    {
        public ConcreteEditorBase()
            :base("default", new MelmeliaFindReplace())
        {
            
        }
    }
}
#endif
