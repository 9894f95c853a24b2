using ScintillaNet;
using ScintillaNet.Find;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Common;
using MELMELIA.Controls.FileEditors;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.FileEditors;
using MELMELIA.DeveloperCommon.Properties;
using MELMELIA.DI;
using MELMELIA.IO;
using MELMELIA.Threading;
using IContainer = System.ComponentModel.IContainer;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls.FileEditors
{
    /// <summary>
    /// Editor control for Xjease source code
    /// </summary>
    [Lifetime(Lifetime.PerDependency)]
    public class XJEaseEditor : EditorBase
    {
        #region Members 

        [Autowire]
        private readonly IXJEaseEditorController m_controller;

        [Autowire]
        private readonly INavigationController m_navController;

        [Autowire]
        private readonly IXJEaseKeywordHelp m_help;

        [Autowire]
        private readonly Func<XJEaseEditorSettings> m_getEditorSettings;

        /// <summary>
        /// Context menu strip
        /// </summary>
        private ContextMenuStrip m_contextMenuDefinitionOptions;

        /// <summary>
        /// Implicit container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Tool strip for merging into the status bar
        /// </summary>
        private ToolStrip m_statusBarMerge;

        /// <summary>
        /// Drop down for goto definition options
        /// </summary>
        private ToolStripDropDownButton m_toolStripDropDownButtonGoto;

        /// <summary>
        /// Context menu strip for merging into the context menu
        /// </summary>
        private ContextMenuStrip m_contextMenuMerge;

        /// <summary>
        /// Goto definition menu item
        /// </summary>
        private ToolStripMenuItem m_menuGotoDefinition;

        /// <summary>
        /// Goto definition in file dropdown menu item
        /// </summary>
        private ToolStripMenuItem m_menuGotoDefinitionMultiple;

        /// <summary>
        /// Find all references context menu item
        /// </summary>
        private ToolStripMenuItem m_menuFindAllReferences;

        /// <summary>
        /// Goto separator menu item
        /// </summary>
        private ToolStripSeparator m_gotoSeparator;

        /// <summary>
        /// Navigate back context menu item
        /// </summary>
        private ToolStripMenuItem m_menuGoBack;

        /// <summary>
        /// Open keyword help menu item
        /// </summary>
        private ToolStripMenuItem m_menuOpenKeywordHelp;

        /// <summary>
        /// Navigate forward context menu item
        /// </summary>
        private ToolStripMenuItem m_menuGoForward;

        /// <summary>
        /// The language identifier for Xjease files
        /// </summary>
        private const string Language = "xjease";

        /// <summary>
        /// The synchronization context for the editor
        /// </summary>
        private readonly SynchronizationContext m_syncContext = SynchronizationContext.Current ??
                                                                new SynchronizationContext();

        /// <summary>
        /// The base text for the open keyword help context menu item
        /// </summary>
        private readonly string m_openKeywordHelpBaseText;

        #endregion 

        #region Object Lifetime 

        ///<summary>
        /// Public constructor
        ///</summary>
        ///<param name="findReplace"> The Scintilla Find and Replace object. </param>
        public XJEaseEditor(FindReplace findReplace)
            : base(Language, findReplace)
        {
            InitializeComponent();
            // Captured once, straight after InitializeComponent. OnContextMenuStripOpening appends
            // the keyword name each time the menu opens, and reading Text later would keep adding
            // names.
            m_openKeywordHelpBaseText = m_menuOpenKeywordHelp.Text;

            // Merge the tool strip into the status bar 
            ToolStripManager.Merge(m_statusBarMerge, m_statusStrip);
            // Merged items are inserted into the base context menu at their MergeIndex. Several
            // items share an index (FindAllReferences and GotoDefinitionMultiple both use 2,
            // GoForward and the separator both use 4), so the order of the AddRange in
            // InitializeComponent decides where they land.
            ToolStripManager.Merge(m_contextMenuMerge, m_contextMenuStrip);
        }

        /// <summary>
        /// Performs post autowired initialization
        /// </summary>
        [PostAutowire]
        private void PostAutowire()
        {
            m_controller.RefreshEditor += RefreshEditor;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">True to dispose of managed resources, false otherwise</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if(m_controller != null)
            {
                // The controller is taken from autowiring and may not be set if the control is
                // disposed before injection. The handler is removed before the controller is
                // disposed, so a late RefreshEditor cannot reach a disposed editor.
                m_controller.RefreshEditor -= RefreshEditor;
            }

            (m_controller as IDisposable)?.Dispose();
        }
        #endregion

        /// <summary>
        /// Sets identity of the edited file
        /// </summary>
        /// <param name="identity">File edited</param>
        /// <param name="getMainFiles">A function that gets the main boundary test project files</param>
        public void SetIdentity(MelmeliaFile identity, Func<IEnumerable<MelmeliaFile>> getMainFiles)
        {
            m_controller.SetIdentity(identity, getMainFiles);
        }

        /// <summary>
        /// Prepends text to the start of the editor, without moving the caret position from be
        /// at the start. 
        /// This puts the focus into the editor and hence brings it to the top
        /// </summary>
        /// <param name="text"></param>
        public void PrependText(string text)
        {
            // Moving the caret to 0 makes InsertText place the text at the start of the document.
            Editor.Caret.Position = 0;
            Editor.InsertText(text);
        }

        #region Overridden Methods

        /// <summary>
        /// Sets up the editor and sets editor type specific values
        /// </summary>
        protected override void SetupEditor()
        {
            base.SetupEditor();
            // The controller is given the Scintilla wrapper before any handlers are hooked, so it
            // already exists when the first text events arrive.
            m_controller.SetInterface(new XJEaseEditorScintillaInterface(Editor));

            // Click on left margin to toggle breakpoint - requires margin set as clickable
            Editor.Margins.Margin1.IsClickable = true;

            // Type of left margin 
            // Symbol margin type required for breakpoint marker horizontal arrow fully to display
            Editor.Margins.Margin1.Type = MarginType.Symbol;

            // Catch click events
            Editor.MarginClick += MarginClick;

            // Ensure breakpoints are re-aligned with the text when text is inserted or removed from editor
            Editor.TextInserted += ReconcileBreakpoints;
            Editor.TextDeleted += ReconcileBreakpoints;
            // BeforeTextDelete fires before TextDeleted, so the controller sees a deletion while
            // the removed text is still present and can then reconcile breakpoints once it is
            // gone.
            Editor.BeforeTextDelete += BeforeTextDelete;

            // Settings are read through the injected factory on each call, so calling
            // SetEditorSettings again picks up changed settings.
            SetEditorSettings();
        }

        public override void SetEditorSettings()
        {
            XJEaseEditorSettings editorSettings = m_getEditorSettings();
            SetStyles(editorSettings);
            SetTabs(editorSettings);
        }

        /// <summary>
        /// Update the start line for the editor - treated as a 
        /// legacy function as this should no longer be required
        /// </summary>
        /// <param name="lineOffset">Offset line number for the start of the text</param>
        public override void UpdateStartLine(int lineOffset)
        {
            base.UpdateStartLine(lineOffset);
            // The offset is read back from the base after its update and passed on, so the
            // controller uses the same value as the base.
            m_controller.UpdateLineOffset(LineOffset);
        }

        private void SetStyles(XJEaseEditorSettings editorSettings)
        {
            // Set the default font for all styles
            Font font = editorSettings.Font;

            // Set default style - with default style set, will not automatically apply the settings
            // to all the other style rules set in the settings, will need to update too
            Editor.Styles[StylesCommon.Default].BackColor = editorSettings.StyleSettings[0].BackgroundColor;
            Editor.Styles[StylesCommon.Default].Font = font;

            foreach(EditorStyleSettings styleSettings in editorSettings.StyleSettings)
            {
                Editor.Styles[styleSettings.StyleNumber].Font = font;
                Editor.Styles[styleSettings.StyleNumber].BackColor = styleSettings.BackgroundColor;
                Editor.Styles[styleSettings.StyleNumber].ForeColor = styleSettings.ForegroundColor;
                Editor.Styles[styleSettings.StyleNumber].Bold = styleSettings.Bold;
                Editor.Styles[styleSettings.StyleNumber].Italic = styleSettings.Italics;
            }
        }

        private void SetTabs(XJEaseEditorSettings editorSettings)
        {
            Editor.Indentation.TabWidth = editorSettings.TabWidth;
            Editor.Indentation.UseTabs = editorSettings.UseTabs;
        }

        /// <summary>
        /// Toggles a breakpoint at the line number where the caret is
        /// </summary>
        public void ToggleBreakpoint()
        {
            // Uses the caret's line. MarginClick uses the clicked line instead.
            m_controller.ToggleBreakpoint(new ScintillaLineNumber(Editor.Lines.Current));
        }

        private void BeforeTextDelete(object sender, TextModifiedEventArgs e)
        {
            m_controller.BeforeTextDelete(e);
        }
        
        private void ReconcileBreakpoints(object sender, TextModifiedEventArgs e)
        {
            m_controller.ReconcileBreakpoints(e);
        }

        private void MarginClick(object sender, MarginClickEventArgs e)
        {
            // Ignore events that were not on the left-most margin
            if(e.Margin.Number != 1)
            {
                return;
            }

            m_controller.ToggleBreakpoint(new ScintillaLineNumber(e.Line));
        }

        private void RefreshEditor(object sender, EventArgs e)
        {
            // Editor.Refresh is posted to the sync context captured at construction, so a
            // RefreshEditor raised off the UI thread still repaints on the thread that created the
            // control. If there was no context at construction, a plain SynchronizationContext is
            // used, which posts to the thread pool.
            m_syncContext.Post(Editor.Refresh);
        }

        /// <summary>
        /// Open help based on the current selection. If there is no keyword selected - 
        /// open the general help page, otherwise open the keyword.
        /// </summary>
        /// <param name="hlpevent"></param>
        protected override void OnHelpRequested(HelpEventArgs hlpevent)
        {
            // A selected range takes priority over the word under the caret. Surrounding
            // whitespace is trimmed, so a selection of only spaces falls through to the caret
            // word.
            string keyWord = Editor.Selection.Text.Trim();
            if(keyWord.Length == 0)
            {
                // Nothing selected, take the 'word' where the caret is.
                var caretPos = Editor.Caret.Position;
                // Passing true limits the range to word characters. If the caret is on whitespace
                // the range is empty, and the main help page opens.
                var wordStartPos = Editor.NativeInterface.WordStartPosition(caretPos, true);
                var wordEndPos = Editor.NativeInterface.WordEndPosition(caretPos, true);
                keyWord = Editor.GetRange(wordStartPos, wordEndPos)
                    .Text.Trim();
            }

            if(keyWord.Length == 0)
            {
                // Display the help main page
                m_help.GotoXJEase("xjease.html");
            }
            else
            {
                // Display the keyword help page
                m_help.DisplayXJEaseKeyword(keyWord);
            }

            // Don't show MSDN help
            hlpevent.Handled = true;
        }

        public void PopulateGotoDefinition(string buttonText)
        {
            // The goto button and the separator are shown together. The drop-down stays empty
            // until it opens, when GotoDefinition_Opening fills it.
            m_toolStripDropDownButtonGoto.Visible = m_gotoSeparator.Visible = true;
            m_toolStripDropDownButtonGoto.Text = buttonText;
            m_toolStripDropDownButtonGoto.DropDownItems.Clear();
        }

        protected void GotoDefinition_Opening(object sender, EventArgs args)
        {
            // Cleared before each fill so opening the drop-down again does not add duplicate
            // items.
            m_toolStripDropDownButtonGoto.DropDownItems.Clear();
            m_controller.PopulateGotoDropDown(m_toolStripDropDownButtonGoto, GotoDefinitionClick);
        }

        protected override bool OnContextMenuStripOpening()
        {
            FileEditorCursorPosition cursorPosition = GetCursorPosition();
            GotoDefinitionTarget target = m_controller.FindDefinition(cursorPosition);
            // The references are materialised once and reused. Any() is checked twice and the list
            // is stored as the menu item's Tag for FindAllReferencesClick to use later.
            List<FindInFilesSearchResult> referenceResults = m_controller.FindReferences(cursorPosition).ToList();
            
            // Hide sections by default unless needed
            m_menuOpenKeywordHelp.Visible = false;
            m_menuGotoDefinition.Visible = false;
            // Reset on every opening so the item is never left disabled from an earlier opening.
            m_menuGotoDefinition.Enabled = true;
            m_menuGotoDefinitionMultiple.Visible = false;
            
            // A target that matches no case leaves every definition and help item hidden, so only
            // references and back/forward can show.
            switch(target)
            {
                case GotoDefinitionTarget.CodeLocation _:
                case GotoDefinitionTarget.Bus _:
                case GotoDefinitionTarget.ConfigVariable _:
                {
                    m_menuGotoDefinition.Visible = true;
                    m_menuGotoDefinition.Tag = target;
                    break;
                }

                case GotoDefinitionTarget.Multiple multiple:
                {
                    m_menuGotoDefinitionMultiple.Visible = true;
                    SetupGotoMenu(m_menuGotoDefinitionMultiple.DropDownItems, multiple.Targets);
                    break;
                }

                case GotoDefinitionTarget.Keyword keyword:
                {
                    m_menuOpenKeywordHelp.Visible = true;
                    m_menuOpenKeywordHelp.Tag = keyword;
                    // For example, base text "Open Help for " with keyword foo gives "Open Help
                    // for  'foo'", with two spaces because the base text already ends in one.
                    m_menuOpenKeywordHelp.Text = $"{m_openKeywordHelpBaseText} '{keyword.Name}'";
                    break;
                }
            }

            m_menuFindAllReferences.Visible = m_menuFindAllReferences.Enabled = referenceResults.Any();
            if(referenceResults.Any())
            {
                // The Tag is replaced only when references exist. Otherwise the item is hidden and
                // disabled, so a stale list from an earlier opening cannot be clicked.
                m_menuFindAllReferences.Tag = referenceResults;
            }

            // The separator ignores the Multiple and keyword items, so it shows only when the
            // single-definition item or Find All References is visible.
            m_gotoSeparator.Visible = m_menuGotoDefinition.Visible || m_menuFindAllReferences.Visible;

            m_menuGoBack.Enabled = m_navController.CanGoBack;
            m_menuGoForward.Enabled = m_navController.CanGoForward;

            return base.OnContextMenuStripOpening();
        }

        private void GotoDefinitionClick(object sender, EventArgs e)
        {
            // This handler serves three things: the single Go To Definition item, the items built
            // in SetupGotoMenu and the status-bar drop-down items. It acts only when the sender's
            // Tag holds a target, so an untagged item does nothing.
            if(sender is ToolStripMenuItem menuItem && menuItem.Tag is GotoDefinitionTarget target)
            {
                // false here and true in GotoCurrentDefinition separates a menu pick from the F12
                // shortcut. The controller decides what the flag means.
                m_controller.GotoDefinition(m_controller.CurrentLineNumber, target, false);
            }
        }

        private void FindAllReferencesClick(object sender, EventArgs e)
        {
            m_controller.DisplayReferenceResults(m_menuFindAllReferences.Tag as IEnumerable<FindInFilesSearchResult>);
        }

        private void KeywordHelpClick(object sender, EventArgs e)
        {
            if(m_menuOpenKeywordHelp.Tag is GotoDefinitionTarget target)
            {
                m_controller.GotoDefinition(m_controller.CurrentLineNumber, target, false);
            }
        }

        private void GotoCurrentDefinition()
        {
            FileEditorCursorPosition cursorPosition = GetCursorPosition();
            GotoDefinitionTarget target = m_controller.FindDefinition(cursorPosition);
            
            // Only need to show context menu if there are multiple options
            if(target is GotoDefinitionTarget.Multiple multipleOptions)
            {
                // Populate the menu
                SetupGotoMenu(m_contextMenuDefinitionOptions.Items, multipleOptions.Targets);

                // Display the menu
                ContextMenuStrip = m_contextMenuDefinitionOptions;
                // Opens at the caret's screen position, not the mouse position, because this path
                // is reached from the F12 key.
                var location = new Point(Editor.PointXFromPosition(Editor.Caret.Position), Editor.PointYFromPosition(Editor.Caret.Position));
                m_contextMenuDefinitionOptions.Show(Editor.PointToScreen(location));
                // Selects the first item so the keyboard can pick an option straight away. This
                // assumes Multiple holds at least one target.
                m_contextMenuDefinitionOptions.Items[0].Select();
            }
            else
            {
                // Only one location found, goto it
                m_controller.GotoDefinition(m_controller.CurrentLineNumber, target, true);
            }
        }

        private void FindAllReferences()
        {
            FileEditorCursorPosition cursorPosition = GetCursorPosition();
            var referenceResults = m_controller.FindReferences(cursorPosition).ToList();
            // Nothing is shown when there are no references, so an empty results view never
            // appears.
            if(referenceResults.Any())
            {
                m_controller.DisplayReferenceResults(referenceResults);
            }
        }

        private FileEditorCursorPosition GetCursorPosition()
        {
            // Offset from the start of the line
            int charPositionInLine = Editor.Caret.Position - Editor.Lines.Current.Range.Start;
            var cursorPosition = new FileEditorCursorPosition(Editor.GetCurrentLine(), m_controller.CurrentLineNumber, charPositionInLine);
            return cursorPosition;
        }

        private void GoBackClick(object sender, EventArgs e)
        {
            GoBackTo();
        }

        private void GoBackTo()
        {
            m_controller.GoBack();
        }

        private void GoForwardClick(object sender, EventArgs e)
        {
            GoForwardTo();
        }

        private void GoForwardTo()
        {
            m_controller.GoForward();
        }

        /// <summary>
        /// Handles navigation buttons on the mouse
        /// </summary>
        protected override void Editor_Click(object sender, EventArgs e)
        {
            // Only mouse clicks carry a button. Other click sources are ignored entirely and are
            // not passed to the base handler.
            var mouseArgs = e as MouseEventArgs;
            if(mouseArgs == null)
            {
                return;
            }

            switch(mouseArgs.Button)
            {
                case MouseButtons.XButton1:
                {
                    GoBackTo();
                    break;
                }

                case MouseButtons.XButton2:
                {
                    GoForwardTo();
                    break;
                }

                default:
                {
                    base.Editor_Click(sender, e);
                    break;
                }
            }
        }

        /// <summary>
        /// Restore the context menu when the goto definition menu closes.
        /// </summary>
        private void m_contextMenuDefinitionOptions_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Restores the base menu that GotoCurrentDefinition replaced, so the next right-click
            // shows the normal menu.
            ContextMenuStrip = m_contextMenuStrip;
        }

        private void SetupGotoMenu(ToolStripItemCollection items, IEnumerable<GotoDefinitionTarget> targets)
        {
            // Clear any existing items
            foreach(ToolStripItem item in items.OfType<ToolStripItem>().ToList())
            {
                item.Dispose();
            }

            // Files paths are sorted in windows-different from filenames as D:\test\config_variables.xj would be greater than d:\test\functions.xj
            var menuItems = targets.Select(t => (target: t, location: GetLocation(t))) 
                .OrderBy(t => t.location.FileName, PathUtils.PathComparer)
                .Select(item =>
                    {
                        var menuItem = new ToolStripMenuItem(item.location.FileName) {Tag = item.target};
                        menuItem.Click += GotoDefinitionClick;
                        return menuItem;
                    }).ToArray();

            items.AddRange(menuItems);
        }

        /// <summary>
        /// Handles auto-complete suggestion population
        /// </summary>
        /// <param name="text">Current highlighted text/word</param>
        /// <param name="completionList">List of completion suggestions</param>
        /// <returns></returns>
        protected override bool HandleAutoComplete(string text, ref IEnumerable<string> completionList)
        {
            // Returning completion list from controller - not all suggestions will pass exact matching at the start of the spelling,
            // as hideContentsBecauseAllMatched causes no suggestions to be displayed if the user has typed exactly the same
            // as an autocompletion suggestion and the autocompletion suggestions is the only suggestion. The following
            // returns suggestions that do not exactly match the typed text in the editor.
            IEnumerable<string> ac = m_controller.GetAutoCompleteSuggestions(m_controller.CurrentLineNumber, text);
            // null means autocomplete is not handled here and the base behaviour applies. An empty
            // result means handled, and the list for "" is shown again instead.
            if(ac == null)
            {
                return false;
            }
            else
            {
                if(ac.Any())
                {
                    completionList = ac;
                    return true;
                }
                else
                {
                    // Try return current list (if auto completion popup was displayed before 
                    // another control has shifted focus).
                    completionList = m_controller.GetAutoCompleteSuggestions(m_controller.CurrentLineNumber, "");
                    return true;
                }
            }
        }

        /// <summary>
        /// Setups keyboard shortcuts to navigation events
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The shortcuts are matched exactly, so extra modifiers such as Alt fall through to
            // the base. F12 combinations are consumed here, before the menu ShortcutKeys can fire,
            // so both routes run the same actions.
            switch(keyData)
            {
                case Keys.F12:
                {
                    GotoCurrentDefinition();
                    return true;
                }

                case Keys.F12 | Keys.Shift:
                {
                    GoBackTo();
                    return true;
                }

                case Keys.F12 | Keys.Shift | Keys.Control:
                {
                    GoForwardTo();
                    return true;
                }

                case Keys.F12 | Keys.Control:
                {
                    FindAllReferences();
                    return true;
                }

                default:
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
        }

        /// <summary>
        /// For debugging purposes only, allows access to the controller from a string converter
        /// </summary>
        public override string ToString()
        {
            // Returns the controller's text instead of the control's.
            return m_controller.ToString();
        }

        #endregion
        #region Generated code

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(XJEaseEditor));
            m_contextMenuDefinitionOptions = new ContextMenuStrip(components);
            m_statusBarMerge = new ToolStrip();
            m_toolStripDropDownButtonGoto = new ToolStripDropDownButton();
            m_contextMenuMerge = new ContextMenuStrip(components);
            m_menuOpenKeywordHelp = new ToolStripMenuItem();
            m_menuGotoDefinition = new ToolStripMenuItem();
            m_menuGotoDefinitionMultiple = new ToolStripMenuItem();
            m_menuGoBack = new ToolStripMenuItem();
            m_menuGoForward = new ToolStripMenuItem();
            m_menuFindAllReferences = new ToolStripMenuItem();
            m_gotoSeparator = new ToolStripSeparator();
            m_statusBarMerge.SuspendLayout();
            m_contextMenuMerge.SuspendLayout();
            SuspendLayout();
            // 
            // m_definitionOptions
            // 
            m_contextMenuDefinitionOptions.Name = "m_definitionOptions";
            m_contextMenuDefinitionOptions.Size = new Size(61, 4);
            m_contextMenuDefinitionOptions.Closed += new ToolStripDropDownClosedEventHandler(m_contextMenuDefinitionOptions_Closed);
            // 
            // m_statusBarMerge
            //
            m_statusBarMerge.Items.AddRange(new ToolStripItem[] {
            m_toolStripDropDownButtonGoto});
            m_statusBarMerge.Location = new Point(0, 0);
            m_statusBarMerge.Name = "m_statusBarMerge";
            m_statusBarMerge.Size = new Size(479, 25);
            m_statusBarMerge.TabIndex = 2;
            m_statusBarMerge.Text = "toolStrip1";
            m_statusBarMerge.Visible = false;
            // 
            // m_toolStripDropDownButtonGoto
            // 
            m_toolStripDropDownButtonGoto.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.goto_code;
            m_toolStripDropDownButtonGoto.ImageTransparentColor = Color.Magenta;
            m_toolStripDropDownButtonGoto.MergeAction = MergeAction.Insert;
            m_toolStripDropDownButtonGoto.MergeIndex = 0;
            m_toolStripDropDownButtonGoto.Name = "m_toolStripDropDownButtonGoto";
            m_toolStripDropDownButtonGoto.Size = new Size(83, 22);
            m_toolStripDropDownButtonGoto.Text = "Function";
            m_toolStripDropDownButtonGoto.Visible = false;
            m_toolStripDropDownButtonGoto.DropDownOpening += new EventHandler(GotoDefinition_Opening);
            // 
            // m_contextMenuMerge
            // 
            m_contextMenuMerge.Items.AddRange(new ToolStripItem[] {
            m_menuOpenKeywordHelp,
            m_menuGotoDefinition,
            m_menuGotoDefinitionMultiple,
            m_menuGoBack,
            m_menuGoForward,
            m_menuFindAllReferences,
            m_gotoSeparator});
            m_contextMenuMerge.Name = "m_contextMenuMerge";
            m_contextMenuMerge.Size = new Size(227, 142);
            // 
            // m_menuOpenKeywordHelp
            // 
            m_menuOpenKeywordHelp.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.goto_code;
            m_menuOpenKeywordHelp.MergeAction = MergeAction.Insert;
            m_menuOpenKeywordHelp.MergeIndex = 0;
            m_menuOpenKeywordHelp.Name = "m_menuOpenKeywordHelp";
            m_menuOpenKeywordHelp.ShortcutKeyDisplayString = "F1";
            m_menuOpenKeywordHelp.Size = new Size(226, 22);
            m_menuOpenKeywordHelp.Text = "Open Help for ";
            m_menuOpenKeywordHelp.Click += new EventHandler(KeywordHelpClick);
            //
            // m_menuGotoDefinition
            //
            m_menuGotoDefinition.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.goto_code;
            m_menuGotoDefinition.MergeAction = MergeAction.Insert;
            m_menuGotoDefinition.MergeIndex = 1;
            m_menuGotoDefinition.Name = "m_menuGotoDefinition";
            m_menuGotoDefinition.ShortcutKeyDisplayString = "F12";
            m_menuGotoDefinition.Size = new Size(226, 22);
            m_menuGotoDefinition.Text = "&Go To Definition";
            m_menuGotoDefinition.ToolTipText = "Go to the definition of this function";
            m_menuGotoDefinition.Visible = false;
            m_menuGotoDefinition.Click += new EventHandler(GotoDefinitionClick);
            //
            // m_menuGotoDefinitionMultiple
            //
            m_menuGotoDefinitionMultiple.Image = global::MELMELIA.DeveloperCommon.Properties.Resources.goto_code;
            m_menuGotoDefinitionMultiple.MergeAction = MergeAction.Insert;
            m_menuGotoDefinitionMultiple.MergeIndex = 2;
            m_menuGotoDefinitionMultiple.Name = "m_menuGotoDefinitionMultiple";
            m_menuGotoDefinitionMultiple.ShortcutKeyDisplayString = "";
            m_menuGotoDefinitionMultiple.Size = new Size(226, 22);
            m_menuGotoDefinitionMultiple.Text = "&Go To Definition in File";
            m_menuGotoDefinitionMultiple.Visible = false;
            // 
            // m_menuGoBack
            // 
            m_menuGoBack.Image = (Image)resources.GetObject("m_menuGoBack.Image");
            m_menuGoBack.MergeAction = MergeAction.Insert;
            m_menuGoBack.MergeIndex = 3;
            m_menuGoBack.Name = "m_menuGoBack";
            m_menuGoBack.ShortcutKeyDisplayString = "";
            m_menuGoBack.ShortcutKeys = Keys.F12 | Keys.Shift;
            m_menuGoBack.Size = new Size(226, 22);
            m_menuGoBack.Text = "Go &Back";
            m_menuGoBack.ToolTipText = "Go back to the previous location";
            m_menuGoBack.Click += new EventHandler(GoBackClick);
            //
            // m_menuGoForward
            //
            m_menuGoForward.Image = (Image)resources.GetObject("m_menuGoForward.Image");
            m_menuGoForward.MergeAction = MergeAction.Insert;
            m_menuGoForward.MergeIndex = 4;
            m_menuGoForward.Name = "m_menuGoForward";
            m_menuGoForward.ShortcutKeys = Keys.F12 | Keys.Shift | Keys.Control;
            m_menuGoForward.Size = new Size(226, 22);
            m_menuGoForward.Text = "Go For&ward";
            m_menuGoForward.Click += new EventHandler(GoForwardClick);
            // 
            // m_menuFindAllReferences
            // 
            m_menuFindAllReferences.MergeAction = MergeAction.Insert;
            m_menuFindAllReferences.MergeIndex = 2;
            m_menuFindAllReferences.Name = "m_menuFindAllReferences";
            m_menuFindAllReferences.ShortcutKeyDisplayString = "";
            m_menuFindAllReferences.ShortcutKeys = Keys.F12 | Keys.Control;
            m_menuFindAllReferences.Size = new Size(226, 22);
            m_menuFindAllReferences.Text = "&Find All References";
            m_menuFindAllReferences.Visible = false;
            m_menuFindAllReferences.Click += new EventHandler(FindAllReferencesClick);
            // 
            // m_gotoSeparator
            // 
            m_gotoSeparator.MergeAction = MergeAction.Insert;
            m_gotoSeparator.MergeIndex = 4;
            m_gotoSeparator.Name = "m_gotoSeparator";
            m_gotoSeparator.Size = new Size(223, 6);
            m_gotoSeparator.Visible = false;
            // 
            // XJEaseEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(m_statusBarMerge);
            Name = "XJEaseEditor";
            m_statusBarMerge.ResumeLayout(false);
            m_statusBarMerge.PerformLayout();
            m_contextMenuMerge.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        /// <summary>
        /// Gets the file location for a <see cref="GotoDefinitionTarget"/>
        /// </summary>
        /// <param name="target">Target to get location from</param>
        /// <returns>The file location</returns>
        private static FileLocation GetLocation(GotoDefinitionTarget target)
        {
            switch(target)
            {
                case GotoDefinitionTarget.CodeLocation codeLocation:
                {
                    return codeLocation.Location;
                }

                case GotoDefinitionTarget.Bus bus:
                {
                    // Bus and config-variable targets carry only a device file name, so their
                    // location has no position in the file.
                    return new FileLocation(bus.DeviceFilename);
                }

                case GotoDefinitionTarget.ConfigVariable configVariable:
                {
                    return new FileLocation(configVariable.DeviceFilename);
                }

                default:
                {
                    return FileLocation.Empty;
                }
            }
        }
    }
}
