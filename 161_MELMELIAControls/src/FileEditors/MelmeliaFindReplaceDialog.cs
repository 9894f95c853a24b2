/*
 * Runs a modeless find-and-replace window for a Scintilla editor and forwards the actual searching
 * to a MelmeliaFindReplace parent. The constructor loads a shared FindReplaceDialogModel,
 * subscribes to the parent's events and arranges the controls; after that, every option control
 * writes its state straight into that model. The action buttons check for non-empty find text,
 * refresh the MRU lists through the parent, and raise events that the parent handles. Results come
 * back as FindInFilesSearchResult collections and appear in one of three result trees, each
 * reached through its tab's Tag. The find combo box and the options panel are moved between the
 * Find and Replace tabs whenever the selected tab changes.
 */
using ScintillaNet;
using ScintillaNet.Find;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls.FileEditor.Editors;
using MELMELIA.Controls.Forms;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Settings;
using MELMELIA.Controls.TreeList;
using MELMELIA.Help;
using MELMELIA.Win32;

#nullable enable

namespace MELMELIA.Controls.FileEditors
{
	/// <summary>
	/// The Find and Replace Dialog.
	/// </summary>
	[HelpTopic(@"TestCodeEditor/findreplacedialog.html")]
	public class MelmeliaFindReplaceDialog : XJForm, IFindReplaceDialog
	{
        /// <summary>
        /// The dialog calls this parent for searches, MRU updates and the word under the caret; it
        /// subscribes to the parent's events in the constructor and unsubscribes in Dispose.
        /// </summary>
        private readonly MelmeliaFindReplace m_parent;
		// We could try to find the main form via "FindForm()" but that can fail e.g. if a custom button is shown.
		private readonly Form m_mainForm;
        /// <summary>
        /// Shared with the parent, which reads it to search; the check box, radio button and combo
        /// box handlers keep it in step with the UI.
        /// </summary>
        private FindReplaceDialogModel m_model;
		/// <summary>
		/// The tab that currently holds comboBoxFind and panelOptions; SwitchControls uses its Name
		/// to find the panels those controls must be taken out of. It starts as tpgFind because the
		/// designer places both controls there.
		/// </summary>
		private TabPage m_currentTabPage;
		/// <summary>
		/// The match-count text from the last current-document find. ParentSearchInformationChanged
		/// puts it in front of incoming status text; it is empty after a find with no matches.
		/// </summary>
		private string m_currentResultInfo;
		/// <summary>
		/// Assigning this field directly skips the property setter's button, owner and visibility
		/// updates.
		/// </summary>
		public Scintilla m_scintilla;

		private IContainer components;
		private Label lblReplace;
		private Label lblFindR;
		private Label label1;
		private GroupBox grpOptionsF;
		private GroupBox groupBox1;
		private SplitContainer splitContainer1;
		private TabControl m_resultsTypeTabControl;
		private TabPage m_tabPageFindInProjectResults;
		private MelmeliaFindReplaceResultsTree m_treeListFindInProjectFilesResults;
		private TabPage m_tabPageFindReferencesResults;
		private MelmeliaFindReplaceResultsTree m_treeListFindReferencesResults;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel2;
		private Button m_buttonPreviousResult;
		private Button m_buttonNextResult;
		private TabPage tpgFind;
		private TabPage tpgReplace;
		private TabControl tabAll;
		private Button btnFindNextReplace;
		private Button btnClear;
		private Button btnMarkAll;
		private StatusStrip statusStrip;
		private ComboBox comboBoxReplace;
		private Button btnReplace;
		private Button btnReplaceAll;
		private ToolStripStatusLabel lblStatus;
		private CheckBox chkSearchSelection;
		private Panel pnlStandardOptionsF;
		private CheckBox chkWordStart;
		private CheckBox chkWholeWord;
		private CheckBox chkMatchCase;
		private ComboBox comboBoxFind;
		private CheckBox chkUseRegularExpression;
		private Button btnFindNext;
		private Panel panel1;
		private RadioButton radioButtonSearchDown;
		private RadioButton radioButtonSearchUp;
		private Panel panelFindtpgFind;
		private Panel panelFindtpgReplace;
		private Panel panelOptions;
		private Panel panelOptionstpgFind;
		private Panel panelOptionstpgReplace;
		private TabPage m_tabPageCurrentDocumentResults;
		private MelmeliaFindReplaceResultsTree m_treelistCurrentDocumentResults;
		private GroupBox m_searchContextGroupBox;
		private RadioButton m_radioButtonAllProjectFiles;
		private RadioButton m_radioButtonCurrentDocument;
		private Panel panel3;

		/// <summary>
		/// Relies on the Tags set in the constructor. The current-document tab is never removed in
		/// this class, so SelectedTab always has a value.
		/// </summary>
		private MelmeliaFindReplaceResultsTree VisibleTree => m_resultsTypeTabControl.SelectedTab.Tag as MelmeliaFindReplaceResultsTree;

		public event EventHandler MarkAllClick;

        public event EventHandler FindNextClick;

        public event EventHandler ClearClick;

        public event EventHandler ReplaceAllClick;

        public event EventHandler ReplaceClick;

        public event EventHandler FindInProjectClick;

		/// <summary>
		/// Raised only when a match row (one tagged with FindInFilesResultEventArgs) becomes
		/// selected in any of the three trees.
		/// </summary>
		internal event EventHandler<FindInFilesResultEventArgs> ResultClick;

		public MelmeliaFindReplaceDialog(MelmeliaFindReplace parent, FindReplaceDialogModel model, IMainForm mainForm, IFormLayoutSettings settings) : base(settings)
		{
			InitializeComponent();
			m_currentTabPage = tpgFind;

			m_parent = parent;
			// The model is set before SetControls so the option controls already show the model's
			// state when the panels are rearranged.
			SetModel(model);
			SubscribeToParentEvents();
			SetControls();
            
			// If mainForm is not a Form this is null, and the dialog then has no fallback owner.
			m_mainForm = mainForm as Form;
			base.Owner = m_mainForm;

			// Assign each ListView to the corresponding tab page for easy binding between them later in code
			m_tabPageCurrentDocumentResults.Tag = m_treelistCurrentDocumentResults;
			m_tabPageFindInProjectResults.Tag = m_treeListFindInProjectFilesResults;
			m_tabPageFindReferencesResults.Tag = m_treeListFindReferencesResults;

			// Remove two of the result tabs by default
			m_resultsTypeTabControl.TabPages.Remove(m_tabPageFindInProjectResults);
			// These tabs come back only when ShowFindInFilesResults or ShowReferencesResults
			// receives results.
			m_resultsTypeTabControl.TabPages.Remove(m_tabPageFindReferencesResults);

		}

		public Scintilla Scintilla
		{
			get { return m_scintilla; }
			set
			{
				// True when an editor was attached before this assignment; this decides whether
				// the dialog may be activated below.
				bool hadOwner = m_scintilla != null;
				m_scintilla = value;
                // Find-side buttons need an editor; the replace buttons on the next line also need
                // one that is writable.
                btnClear.Enabled = btnMarkAll.Enabled = btnFindNext.Enabled = btnFindNextReplace.Enabled = m_scintilla != null;
                btnReplace.Enabled = btnReplaceAll.Enabled = m_scintilla != null && !m_scintilla.IsReadOnly;

				if (value != null)
				{
					// Owner is cleared before the new owner is worked out.
					base.Owner = null;

					// Walks up to the editor's top-level control and then along the Owner chain to
					// the root form. For example, an editor in a floating form owned by the main
					// window gives the main window, so the dialog stays above that whole window
					// hierarchy.
					Control control = value;
					while (control.Parent != null)
					{
						control = control.Parent;
					}

					Form form = control as Form;
					while (form?.Owner != null)
					{
						form = form.Owner;
					}

					base.Owner = form;
				}
				else
				{
					// Reverts to the main form when the editor is detached.
					base.Owner = null;
					base.Owner = m_mainForm;
				}

				// With move, size and Z-order all suppressed, the call's only remaining effect is
				// activation. NOACTIVATE is added when the dialog is being switched between
				// editors while hidden, so it does not take focus. Reading Handle also creates the
				// window handle if it does not exist yet.
				var flags = SetWindowPosFlags.NOMOVE | SetWindowPosFlags.NOSIZE | SetWindowPosFlags.NOZORDER;
				if (hadOwner && !Visible)
				{
					flags |= SetWindowPosFlags.NOACTIVATE;
				}
				User.SetWindowPos(Handle, IntPtr.Zero, Left, Top, Width, Height, flags);

				// Any assignment shows the dialog, including assigning null.
				Visible = true;
            }
		}

		/// <summary>
		/// Resets the scope to the current document. This must happen before SetState, which checks
		/// the scope when the selection spans several lines.
		/// </summary>
		public void ShowFind(Range selRange)
		{
            tabAll.SelectedTab = tpgFind;
            m_resultsTypeTabControl.SelectTab(m_tabPageCurrentDocumentResults);
			m_radioButtonCurrentDocument.Checked = true;
			SetState(selRange);
            comboBoxFind.Focus();
		}

		/// <summary>
		/// The scope is left as it is; if the tab actually changes, SetControls forces the
		/// current-document scope.
		/// </summary>
		public void ShowReplace(Range selRange)
		{
			tabAll.SelectedTab = tpgReplace;
			SetState(selRange);
            comboBoxFind.Focus();
		}

		/// <summary>
		/// The project results tab is selected only if earlier project results have already added
		/// it. The project scope is checked before SetState so a multi-line selection fills in its
		/// first line instead of turning on search-in-selection.
		/// </summary>
		public void ShowFindProject(Range selRange)
		{
			tabAll.SelectedTab = tpgFind;
			if (m_resultsTypeTabControl.TabPages.Contains(m_tabPageFindInProjectResults))
			{
				m_resultsTypeTabControl.SelectTab(m_tabPageFindInProjectResults);
			}
			m_radioButtonAllProjectFiles.Checked = true;
			SetState(selRange);
			comboBoxFind.Focus();
		}

		/// <summary>
		/// Checks only the first item's text for the word "Library" to decide whether to clear the
		/// current-document tree.
		/// </summary>
		public void ClearLibraryFilePreviewResults()
		{
			// Discover whether the results are library file attached and if so, close them
			if (m_treelistCurrentDocumentResults.Items.Any() &&
				m_treelistCurrentDocumentResults.Items[0].Text.Contains("Library"))
			{
				m_treelistCurrentDocumentResults.Items.Clear();
			}
		}

		/// <summary>
		/// Each restore sets m_model.FindText first because the Show methods read it for the tab
		/// title. When several sets are restored, the model ends with the last one's text, and the
		/// last tab shown stays selected. A current-document result is restored even when it has
		/// zero matches; the other two sets must be non-empty.
		/// </summary>
		public void RestorePreviousResults((string searchText, FindInFilesSearchResult? results) currentDocumentResults,
			(string searchText, IEnumerable<FindInFilesSearchResult>? results) findInProjectResults,
			(string searchText, IEnumerable<FindInFilesSearchResult>? results) findReferencesResults)
		{
			if (currentDocumentResults.results != null)
			{
				m_model.FindText = currentDocumentResults.searchText;
				ShowCurrentDocumentResults(currentDocumentResults.results);
			}
			if (findInProjectResults.results != null && findInProjectResults.results.Any())
			{
				m_model.FindText = findInProjectResults.searchText;
				ShowFindInFilesResults(this, findInProjectResults.results);
			}
			if (findReferencesResults.results != null && findReferencesResults.results.Any())
			{
				m_model.FindText = findReferencesResults.searchText;
				ShowReferencesResults(this, findReferencesResults.results);
			}
		}

		/// <summary>
		/// Method to mark tree nodes that have one of the filenames in 'fileNames' as stale. When a result is
		/// right clicked in the find tree, we update the file and then use this function to mark the
		/// tree node as stale, so that the user knows that pressing "next result" will do a new find
		/// for the results.
		/// </summary>
		/// <param name="fileNames">The filenames that we want to mark as stale, if they are in the tree.</param>
		public void MarkTreeNodesAsStale(IEnumerable<string> fileNames)
		{
			// If we are calling this function from some context other than the UI thread, execute it again on
			// the UI thread, so that the results in the tree are updated.
			if (InvokeRequired)
			{
				// BeginInvoke queues the call and returns at once, so the marking happens later on
				// the UI thread.
				BeginInvoke(new Action(() => MarkTreeNodesAsStale(fileNames)));
				return;
			}
			// Every tree is checked, including those whose tabs are not currently shown.
			var trees = new[] { m_treelistCurrentDocumentResults, m_treeListFindInProjectFilesResults, m_treeListFindReferencesResults };
			foreach(var tree in trees)
			{
				MarkTreeAsStale(tree);
			}

			void MarkTreeAsStale(MelmeliaFindReplaceResultsTree tree)
			{
				var anyResultsStale = false;
				// Iterates over a snapshot of the items. Only file-level rows carry a
				// FindInFilesSearchResult Tag; their subnodes carry FindInFilesResultEventArgs.
				foreach (ListViewItem item in tree.Items.ToList())
				{
					var itemTag = item.Tag;
					// File names are compared by exact, case-sensitive string equality.
					if (itemTag is FindInFilesSearchResult result && fileNames.Any(f => f == result.File.FileName))
					{
						anyResultsStale = true;
						result.ModifiedSinceSearch = true;
						var itemAsTreeListItem = item as TreeListItem;
						foreach (TreeListItem subnode in itemAsTreeListItem.SubNodes)
						{
							var subnodeTag = subnode.Tag as FindInFilesResultEventArgs;
							subnodeTag.ModifiedSinceSearch = true;
						}
					}
				}
				if (anyResultsStale)
				{
					// Repaints only when something was marked, so trees with no changes are not
					// redrawn.
					tree.Refresh();
				}
			}
		}

		/// <summary>
		/// Ensure the controls reflect the selected pane.
		/// </summary>
		private void SetControls()
		{
			if (tabAll.SelectedTab == tpgFind)
			{
				// On the Find tab, the project scope can be chosen only if the parent reports a
				// project; the current scope then decides whether the direction options are
				// enabled.
				m_radioButtonAllProjectFiles.Enabled = m_parent.ProjectScope;
				SetCurrentDocumentSearchOptionsEnabledState(m_radioButtonCurrentDocument.Checked);
				AcceptButton = btnFindNext;
			}
			else if (tabAll.SelectedTab == tpgReplace)
			{
				// This is just to make sure everything is in a consistent state.
				m_radioButtonCurrentDocument.Checked = true;
				// Replace works only on the current document, so the project scope is turned off
				// while this tab is shown.
				m_radioButtonAllProjectFiles.Enabled = false;
				SetCurrentDocumentSearchOptionsEnabledState(true);
				AcceptButton = btnReplace;
			}

            // Runs for both tabs, including the first call from the constructor, where it moves
            // comboBoxFind from directly on tpgFind into panelFindtpgFind.
            SwitchControls(tabAll.SelectedTab);
		}

		private void SwitchControls(TabPage selectedTab)
		{
			// Switch controls from parent panel or the form depending on the selected tab.
			Controls.Remove(comboBoxFind);
			// The host panels are looked up by name as "panelFind"/"panelOptions" + the tab's
			// Name, such as panelFindtpgReplace. A renamed tab or panel makes the string indexer
			// return null and this line throw.
			m_currentTabPage.Controls["panelFind" + m_currentTabPage.Name].Controls.Remove(comboBoxFind);
            selectedTab.Controls["panelFind" + selectedTab.Name].Controls.Add(comboBoxFind);
			comboBoxFind.Dock = DockStyle.Fill;
			comboBoxFind.BringToFront();

			Controls.Remove(panelOptions);
			m_currentTabPage.Controls["panelOptions" + m_currentTabPage.Name].Controls.Remove(panelOptions);
			selectedTab.Controls["panelOptions" + selectedTab.Name].Controls.Add(panelOptions);
			panelOptions.Dock = DockStyle.Fill;
			panelOptions.BringToFront();

			// Must be updated after the move so the next switch removes the controls from the
			// panels they are in now.
			m_currentTabPage = selectedTab;
			comboBoxFind.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			// components is always created in InitializeComponent, so on disposal the parent
			// events are always released. Focus then returns to the owner window.
			if (disposing && (components != null))
			{
				components.Dispose();
				UnsubscribeFromParentEvents();
				Owner?.Focus();
			}
			base.Dispose(disposing);
		}

		private void SubscribeToParentEvents()
		{
			// FindInAllFilesResultsFound and FindReferencesResultsFound are the only way project
			// and reference results reach this dialog.
			m_parent.SearchInformationChanged += ParentSearchInformationChanged;
			m_parent.FindInAllFilesResultsFound += ShowFindInFilesResults;
			m_parent.FindReferencesResultsFound += ShowReferencesResults;
			m_parent.CurrentDocumentChanged += CurrentDocumentChanged;
		}

		private void UnsubscribeFromParentEvents()
		{
			m_parent.SearchInformationChanged -= ParentSearchInformationChanged;
			m_parent.FindInAllFilesResultsFound -= ShowFindInFilesResults;
			m_parent.FindReferencesResultsFound -= ShowReferencesResults;
			m_parent.CurrentDocumentChanged -= CurrentDocumentChanged;
		}

		private void ShowCurrentDocumentResults(FindInFilesSearchResult result)
		{
			// The tree gets the full search text; only the tab title is shortened. For example, a
			// 35-character query shows its first 30 characters followed by "…".
			m_resultsTypeTabControl.SelectTab(m_tabPageCurrentDocumentResults);
			string searchText = m_model.FindText;
			m_treelistCurrentDocumentResults.DisplayResults(new[] { result }, searchText);
			if (searchText.Length > 30)
			{
				searchText = searchText.Substring(0, 30) + "…";
			}
			m_tabPageCurrentDocumentResults.Text = $"Find '{searchText}'";

			int numMatches = result.MatchesInFile.Count;
			string filename = Path.GetFileName(result.File.FileName);
			// With no matches the stored info is cleared, so later parent status text is shown on
			// its own. Otherwise the text is, for example, "1 match found" or "3 matches found".
			if (numMatches == 0)
			{
				m_currentResultInfo = "";
				lblStatus.Text = $"'{searchText}' could not be found in {filename}";
			}
			else
			{
				m_currentResultInfo = $"{numMatches} match{(numMatches == 1 ? "" : "es")} found";
				lblStatus.Text = m_currentResultInfo;
			}

			SetNextPreviousResultButtonState(numMatches);
		}

		private void ShowFindInFilesResults(object sender, IEnumerable<FindInFilesSearchResult> results)
		{
			// The project tab is added on first use and stays afterwards. This method does not
			// clear the tree; btnFindNext_Click clears it before raising FindInProjectClick.
			if (!m_resultsTypeTabControl.TabPages.Contains(m_tabPageFindInProjectResults))
			{
				m_resultsTypeTabControl.TabPages.Add(m_tabPageFindInProjectResults);
			}
			m_resultsTypeTabControl.SelectTab(m_tabPageFindInProjectResults);
			DisplayFindInProjectResults(results);
		}

		private void ShowReferencesResults(object sender, IEnumerable<FindInFilesSearchResult> results)
		{
			if (!m_resultsTypeTabControl.TabPages.Contains(m_tabPageFindReferencesResults))
			{
				m_resultsTypeTabControl.TabPages.Add(m_tabPageFindReferencesResults);
			}
			// Reference results always replace the previous ones.
			m_treeListFindReferencesResults.Items.Clear();
			m_resultsTypeTabControl.SelectTab(m_tabPageFindReferencesResults);
			DisplayReferenceResults(results);
		}

		private void DisplayFindInProjectResults(IEnumerable<FindInFilesSearchResult> results)
		{
			string searchText = m_model.FindText;
			m_treeListFindInProjectFilesResults.DisplayResults(results, searchText);
			if (searchText.Length > 30)
			{
				searchText = searchText.Substring(0, 30) + "…";
			}
			m_tabPageFindInProjectResults.Text = $"Find '{searchText}' in Project";
			// Called explicitly because SelectTab has already fired the tab-change handler before
			// the new results were loaded.
			DisplayNumResults();
		}

		private void DisplayReferenceResults(IEnumerable<FindInFilesSearchResult> results)
		{
			// The title uses the query stored in the results, not the model's find text; First
			// throws if the sequence is empty.
			var searchText = results.First().SearchQuery;
			m_treeListFindReferencesResults.DisplayResults(results, searchText);
			if (searchText.Length > 30)
			{
				searchText = searchText.Substring(0, 30) + "…";
			}
			m_tabPageFindReferencesResults.Text = $"'{searchText}' References";
			DisplayNumResults();

		}

		private void DisplayNumResults()
		{
			// Reads whichever tree is visible, so callers must select the tab first. For example,
			// 1 result in 2 files gives "1 match found in 2 files".
			int numResults = VisibleTree.ResultsCount;
			int numFiles = VisibleTree.FilesWithResultsCount;

			lblStatus.Text = $"{numResults} match{((numResults == 1) ? "" : "es")} found in {numFiles} file{((numFiles == 1) ? "" : "s")}";

			SetNextPreviousResultButtonState(numResults);
		}

		private void SetNextPreviousResultButtonState(int numResults)
		{
			// Both navigation buttons are enabled together, and only when there is at least one
			// result.
			m_buttonNextResult.Enabled = m_buttonPreviousResult.Enabled = (numResults > 0);
		}

		private void CurrentDocumentChanged(object sender, string filename)
		{
			// Update the title to show the new filename.
			Text = string.IsNullOrEmpty(filename)
				? "Find and Replace"
				: @"Find and Replace - " + filename;
		}

		private void m_treeListResults_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// ItemSelectionChanged also fires for deselection, and file rows carry a different Tag
			// type; both cases are ignored.
			if (!e.IsSelected)
			{
				return;
			}

			if (!(e.Item.Tag is FindInFilesResultEventArgs resultEventArgs))
			{
				return;
			}
			
			ResultClick?.Invoke(this, resultEventArgs);
		}

		private void m_resultsTypeTabControlTabChanged(object sender, EventArgs e)
		{
			DisplayNumResults();
		}

		private void m_buttonNextResult_Click(object sender, EventArgs e)
		{
			// true moves forward and false moves backward through the visible tree's results.
			VisibleTree.SelectNextResult(true);
		}

		private void m_buttonPreviousResult_Click(object sender, EventArgs e)
		{
			VisibleTree.SelectNextResult(false);
		}

		protected override void OnActivated(EventArgs e)
		{
			if (Scintilla != null)
			{
				// Rechecked on each activation because the editor's selection may have changed
				// while the dialog was inactive. Search-in-selection is turned off in the model
				// whenever it is not available.
				if ((Scintilla.Selection.Length > 0) && m_radioButtonCurrentDocument.Checked)
				{
					chkSearchSelection.Enabled = true;
				}
				else
				{
					chkSearchSelection.Enabled = false;
					SetSearchSelection(false);
				}
				m_model.SearchRange = null;
			}
			base.OnActivated(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (Scintilla != null)
			{
				// KeyPreview is set, so the form sees keys first. A key that matches one of the
				// editor's bindings for these find commands is passed to the editor, so its find
				// shortcuts still work while the dialog has focus.
				var bindableCommands = new List<BindableCommand>
				{
					BindableCommand.FindSelectedBackward,
					BindableCommand.FindSelectedForward,
					BindableCommand.FindIncrementalBackward,
					BindableCommand.FindIncrementalForward,
					BindableCommand.FindBackward,
					BindableCommand.FindForward,
				};

				var keyBinding = new KeyBinding(e.KeyCode, e.Modifiers);
				foreach (var bindableCommand in bindableCommands)
				{
					var scintillaKeyBindings = Scintilla.Commands.GetKeyBindings(bindableCommand);
					if (scintillaKeyBindings.Contains(keyBinding))
					{
						Scintilla.FireKeyDown(e);
						// Stops after the first match so a key is forwarded at most once.
						break;
					}
				}
			}
			// Escape closes the dialog even if the key was also forwarded.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
			base.OnKeyDown(e);
		}

		private void SetModel(FindReplaceDialogModel model)
		{
			// Assigned first because the control assignments below raise handlers that write back
			// into m_model.
			m_model = model;

			comboBoxFind.Text = model.FindText;
			comboBoxReplace.Text = model.ReplaceText;
			// The MRU items are appended, not replaced, which fits this method being called only
			// once, from the constructor.
			comboBoxFind.Items.AddRange(model.MruFind.ToArray());
			comboBoxReplace.Items.AddRange(model.MruReplace.ToArray());

			SetSearchSelection(model.SearchSelection);
			chkUseRegularExpression.Checked = model.UseRegularExpression;
			chkMatchCase.Checked = model.MatchCase;
			chkWholeWord.Checked = model.WholeWord;
			chkWordStart.Checked = model.WordStart;
			// When SearchUp is false, Down stays checked from the designer default.
			radioButtonSearchUp.Checked = model.SearchUp;
		}

		private void chkRegularExpression_CheckedChanged(object sender, EventArgs e)
		{
			// Regular expressions disable whole-word and word-start, but their check marks and
			// model values are left unchanged.
			chkWholeWord.Enabled = chkWordStart.Enabled = !chkUseRegularExpression.Checked;
			m_model.UseRegularExpression = chkUseRegularExpression.Checked;
		}

		internal void SetSearchSelection(bool check)
		{
			// Updates the model directly as well, so the value holds even if the checkbox's
			// CheckedChanged does not fire because its state did not change.
			m_model.SearchSelection = chkSearchSelection.Checked = check;
		}

		private void chkSearchSelection_CheckedChanged(object sender, EventArgs e)
		{
			m_model.SearchSelection = chkSearchSelection.Checked;
		}

		private void chkMatchCase_CheckedChanged(object sender, EventArgs e)
		{
			m_model.MatchCase = chkMatchCase.Checked;
		}

		private void chkWholeWord_CheckedChanged(object sender, EventArgs e)
		{
			m_model.WholeWord = chkWholeWord.Checked;
			// Whole word and word start exclude each other: checking whole word clears and
			// disables word start.
			chkWordStart.Enabled = !m_model.WholeWord;
			if (m_model.WholeWord)
			{
				chkWordStart.Checked = false;
			}
		}

		private void chkWordStart_CheckedChanged(object sender, EventArgs e)
		{
			m_model.WordStart = chkWordStart.Checked;
		}

		private void comboBoxFind_TextChanged(object sender, EventArgs e)
		{
			ValidateComboBoxText(comboBoxFind);
			m_model.FindText = comboBoxFind.Text;
		}

		private void comboBoxReplace_TextChanged(object sender, EventArgs e)
		{
			ValidateComboBoxText(comboBoxReplace);
			m_model.ReplaceText = comboBoxReplace.Text;
		}

		private void ValidateComboBoxText(ComboBox comboBox)
		{
			var invalidChars = new[] { '\r'.ToString(), '\n'.ToString() };

			// copy paste will not work with invalid characters, trim the text down to the first character before the new line
			if (invalidChars.Any(ic => comboBox.Text.Contains(ic)))
			{
				// Keeps the text before the first CR or LF; for example "abc\r\ndef" becomes
				// "abc", and text that starts with a newline becomes empty. Setting Text raises
				// TextChanged again, but that second pass finds no newline and stops.
				comboBox.Text = comboBox.Text.Split(invalidChars, StringSplitOptions.None)[0];
			}
		}

		private void radioButtonSearchUp_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio handlers store the Up button's state, so the model is correct whichever
			// handler runs last.
			m_model.SearchUp = radioButtonSearchUp.Checked;
		}

		private void radioButtonSearchDown_CheckedChanged(object sender, EventArgs e)
		{
			m_model.SearchUp = radioButtonSearchUp.Checked;
		}

		/// <summary>
		/// Tries vertical moves first, towards the side the dialog's centre already lies on, then
		/// the opposite side, then horizontal moves the same way. If every attempt still overlaps
		/// the selection, the dialog stays where it is.
		/// </summary>
		public void MoveFormAwayFromSelection()
		{
			if (!Visible)
			{
				return;
			}

			// Get the rectangle containing the selection text.
			// If the editor is split then we need to consider the position of the selection
			// within the Scintilla control.
			var selectionRectangle = GetRectangleFromSelection();

			// If the selection doesn't intersect with the dialog then there's no need to attempt to move it.
			var formRect = new Rectangle(Location, Size);
			if (!formRect.IntersectsWith(selectionRectangle))
			{
				return;
			}

			Point newLocation = Location;

			// The local functions share and change newLocation, so horizontal attempts keep the Y
			// of the last vertical attempt.
			bool StillCoveringSelection() => new Rectangle(newLocation, Size).IntersectsWith(selectionRectangle);

			Point MoveUp()
			{
				// Leaves a gap of two current-line heights. Example: selection top 400, height 470
				// and line height 16 give Y = 400 - 470 - 32 = -102, which is clamped to 0.
				newLocation = new Point(newLocation.X, selectionRectangle.Top - Height - Scintilla.Lines.Current.Height * 2);
				newLocation.Y = Math.Max(newLocation.Y, 0);

				return newLocation;
			}

			Point MoveDown()
			{
				newLocation = new Point(newLocation.X, selectionRectangle.Bottom + Scintilla.Lines.Current.Height * 2);
				// Clamped so the bottom edge stays within the virtual screen height; horizontal
				// moves use a 25-pixel gap and are clamped the same way.
				newLocation.Y = Math.Min(newLocation.Y, SystemInformation.VirtualScreen.Height - Height);

				return newLocation;
			}

			Point MoveLeft()
			{
				newLocation = new Point(selectionRectangle.Left - Width - 25, newLocation.Y);
				newLocation.X = Math.Max(newLocation.X, 0);

				return newLocation;
			}

			Point MoveRight()
			{
				newLocation = new Point(selectionRectangle.Right + 25, newLocation.Y);
				newLocation.X = Math.Min(newLocation.X, SystemInformation.VirtualScreen.Width - Width);

				return newLocation;
			}

			// Compares vertical centres. Example: a dialog at Y 300 with height 470 has its centre
			// at 535; a selection at 400 with height 20 has its centre at 410, so the dialog tries
			// moving down first.
			if (Location.Y + Height / 2 < selectionRectangle.Top + selectionRectangle.Height / 2)
			{
				newLocation = MoveUp();
				if (StillCoveringSelection())
				{
					newLocation = MoveDown();
				}
			}
			else
			{
				newLocation = MoveDown();
				if (StillCoveringSelection())
				{
					newLocation = MoveUp();
				}
			}

			if (!StillCoveringSelection())
			{
				Location = newLocation;
				return;
			}

			if (Location.X + Width / 2 < selectionRectangle.Left + selectionRectangle.Width / 2)
			{
				newLocation = MoveLeft();
				if (StillCoveringSelection())
				{
					newLocation = MoveRight();
				}
			}
			else
			{
				newLocation = MoveRight();
				if (StillCoveringSelection())
				{
					newLocation = MoveLeft();
				}
			}

			if (!StillCoveringSelection())
			{
				Location = newLocation;
				return;
			}
		}

		/// <summary>
		/// Returns the selection's screen rectangle. For a single-line selection it runs from start
		/// to end and is as tall as the end line.
		/// </summary>
		private Rectangle GetRectangleFromSelection()
		{
			var start = Scintilla.Selection.Start;
			var end = Scintilla.Selection.End;
			var docStartLine = Scintilla.Lines.FromPosition(start);
			var docEndLine = Scintilla.Lines.FromPosition(end);
			var startPosition = start;
			var endPosition = end;
			if (Scintilla.Selection.Text.Contains(Scintilla.EndOfLine.EolString))
			{
				Line longestLine = null;
				for (var i = docStartLine.Number; i < docEndLine.Number; i++)
				{
					if (Scintilla.Lines[i].Text.Length > (longestLine?.Text.Length ?? 0))
					{
						longestLine = Scintilla.Lines[i];
					}
				}

				if (docEndLine.SelectionEndPosition - docEndLine.StartPosition > longestLine.Text.Length)
				{
					longestLine = docEndLine;
				}

				endPosition = longestLine.SelectionEndPosition;
				startPosition = Scintilla.Lines[docStartLine.Number + 1].StartPosition;
			}

			var topLeft = new Point(Scintilla.PointXFromPosition(startPosition),
									Scintilla.PointYFromPosition(startPosition));
			topLeft = Scintilla.PointToScreen(topLeft);

			var bottomRight = new Point(Scintilla.PointXFromPosition(endPosition),
										Scintilla.PointYFromPosition(endPosition));
			bottomRight = Scintilla.PointToScreen(bottomRight);

			var originalTopLeft = new Point(Scintilla.PointXFromPosition(start),
											Scintilla.PointYFromPosition(start));
			originalTopLeft = Scintilla.PointToScreen(originalTopLeft);

			var originalBottomRight = new Point(Scintilla.PointXFromPosition(end),
												Scintilla.PointYFromPosition(end) + docEndLine.Height);
			originalBottomRight = Scintilla.PointToScreen(originalBottomRight);

			return new Rectangle(topLeft.X,
								originalTopLeft.Y,
								bottomRight.X - topLeft.X,
								originalBottomRight.Y - originalTopLeft.Y);
		}

		private void SetState(Range selRange)
		{
			// Resets search-in-selection, then turns it on only for a multi-line selection in the
			// current-document scope.
			SetSearchSelection(false);

			if (selRange.IsMultiLine)
			{
				if (m_radioButtonCurrentDocument.Checked)
				{
					SetSearchSelection(true);
				}
				else
				{
					// For the project scope, only the first line of a multi-line selection becomes
					// the query.
					comboBoxFind.Text = selRange.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None)[0];
				}
			}
			else
			{
				if (selRange.Length > 0)
				{
					comboBoxFind.Text = selRange.Text;
				}
				else
				{
					// With an empty selection, the word under the caret is used.
					comboBoxFind.Text = m_parent.GetWordUnderCaret();
				}
			}
            comboBoxFind.Select();
			// Selecting all of the text means typing replaces the prefilled query.
			comboBoxFind.SelectAll();
		}

		private void ParentSearchInformationChanged(string txt)
		{
			if (string.IsNullOrEmpty(m_currentResultInfo))
			{
				lblStatus.Text = txt ?? "";
			}
			else
			{
				// For example, info "3 matches found" and text "X" give "3 matches found - X";
				// empty text shows the info alone.
				lblStatus.Text = string.IsNullOrEmpty(txt) ? m_currentResultInfo : m_currentResultInfo + " - " + txt;
			}
		}

		private void tabAll_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetControls();
		}

        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            // Empty find text is ignored. The MRU list is updated before the event so the current
            // text is saved first.
            if (comboBoxFind.Text == string.Empty)
            {
                return;
            }

            UpdateFindMru();
            lblStatus.Text = string.Empty;
            MarkAllClick?.Invoke(this, new EventArgs());
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearClick?.Invoke(this, new EventArgs());
        }

        private void btnReplaceNext_Click(object sender, EventArgs e)
        {
            if (comboBoxFind.Text == string.Empty)
            {
                return;
            }

            UpdateFindMru();
            UpdateReplaceMru();
            lblStatus.Text = string.Empty;
            ReplaceClick?.Invoke(this, new EventArgs());
			// Moves the dialog clear of the selection in case the parent's replace moved or
			// selected text underneath it.
			MoveFormAwayFromSelection();
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (comboBoxFind.Text == string.Empty)
            {
                return;
            }

            UpdateFindMru();
            UpdateReplaceMru();
            lblStatus.Text = string.Empty;
            ReplaceAllClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Shared with btnFindNextReplace on the Replace tab.
        /// </summary>
        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (comboBoxFind.Text == string.Empty)
            {
                return;
            }

            UpdateFindMru();
            lblStatus.Text = string.Empty;

            if (m_radioButtonCurrentDocument.Checked)
			{
				FindNextClick?.Invoke(this, new EventArgs());
				MoveFormAwayFromSelection();
				// The current-document tree is left unchanged when the parent returns no full
				// result.
				m_parent.HighlightSelectionAsSearchResult();
				m_resultsTypeTabControl.SelectTab(m_tabPageCurrentDocumentResults);
				// This needs to run after the "Find Next" because it could try to find the results after the selection.
				var result = m_parent.FindAllInCurrentDocument();
				if (result == null)
				{
					return;
				}
				m_treelistCurrentDocumentResults.Items.Clear();
				ShowCurrentDocumentResults(result);
				m_treelistCurrentDocumentResults.ExpandAllNodes();
			}
			else
            {
				// Project results arrive later through FindInAllFilesResultsFound, which
				// ShowFindInFilesResults handles.
				m_treeListFindInProjectFilesResults.Items.Clear();
				FindInProjectClick?.Invoke(this, new EventArgs());
			}
		}

		private void UpdateFindMru()
		{
			// The parent updates the model's MRU list; the combo box items are then rebuilt from
			// that list.
			m_parent.UpdateFindMru();
			comboBoxFind.Items.Clear();
			comboBoxFind.Items.AddRange(m_model.MruFind.ToArray());
		}

		private void UpdateReplaceMru()
		{
			m_parent.UpdateReplaceMru();
			comboBoxReplace.Items.Clear();
			comboBoxReplace.Items.AddRange(m_model.MruReplace.ToArray());
		}

		/// <summary>
		/// Wired only to the current-document radio button, but CheckedChanged fires on both check
		/// and uncheck, so either scope change runs this.
		/// </summary>
		private void SearchContextRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (m_radioButtonAllProjectFiles.Checked)
			{
				chkSearchSelection.Checked = false;
			}
			SetCurrentDocumentSearchOptionsEnabledState(m_radioButtonCurrentDocument.Checked);
			btnFindNext.Text = m_radioButtonCurrentDocument.Checked ? "Find &Next" : "Find &All";
		}

		private void SetCurrentDocumentSearchOptionsEnabledState(bool enabled)
		{
			groupBox1.Enabled = enabled;
			// On a null editor the lifted comparison is false, so the checkbox stays disabled.
			chkSearchSelection.Enabled = enabled && (Scintilla?.Selection.Length > 0);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Handled here, before ordinary key processing, and returning true stops any further
			// handling. Alt+E works only while the Replace tab is shown.
			if (keyData == (Keys.Alt | Keys.F))
			{
				comboBoxFind.Focus();
				return true;
			}
			if (keyData == (Keys.Alt | Keys.E) && tabAll.SelectedTab == tpgReplace)
			{
				comboBoxReplace.Focus();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Designer layout. Initial Checked values are set before the handlers are attached, so no
		/// model writes happen before SetModel. All three result trees share one selection handler,
		/// and the project radio button has no handler of its own.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			lblReplace = new Label();
			lblFindR = new Label();
			label1 = new Label();
			grpOptionsF = new GroupBox();
			pnlStandardOptionsF = new Panel();
			chkUseRegularExpression = new CheckBox();
			chkWordStart = new CheckBox();
			chkWholeWord = new CheckBox();
			chkSearchSelection = new CheckBox();
			chkMatchCase = new CheckBox();
			groupBox1 = new GroupBox();
			panel1 = new Panel();
			radioButtonSearchDown = new RadioButton();
			radioButtonSearchUp = new RadioButton();
			btnClear = new Button();
			btnMarkAll = new Button();
			tabAll = new TabControl();
			tpgFind = new TabPage();
			panelOptionstpgFind = new Panel();
			panelOptions = new Panel();
			m_searchContextGroupBox = new GroupBox();
			m_radioButtonAllProjectFiles = new RadioButton();
			m_radioButtonCurrentDocument = new RadioButton();
			panel3 = new Panel();
			panelFindtpgFind = new Panel();
			comboBoxFind = new ComboBox();
			btnFindNext = new Button();
			tpgReplace = new TabPage();
			panelOptionstpgReplace = new Panel();
			panelFindtpgReplace = new Panel();
			btnReplaceAll = new Button();
			btnFindNextReplace = new Button();
			comboBoxReplace = new ComboBox();
			btnReplace = new Button();
			statusStrip = new StatusStrip();
			lblStatus = new ToolStripStatusLabel();
			splitContainer1 = new SplitContainer();
			tableLayoutPanel1 = new TableLayoutPanel();
			m_resultsTypeTabControl = new TabControl();
			m_tabPageCurrentDocumentResults = new TabPage();
			m_treelistCurrentDocumentResults = new MelmeliaFindReplaceResultsTree();
			m_tabPageFindInProjectResults = new TabPage();
			m_treeListFindInProjectFilesResults = new MelmeliaFindReplaceResultsTree();
			m_tabPageFindReferencesResults = new TabPage();
			m_treeListFindReferencesResults = new MelmeliaFindReplaceResultsTree();
			panel2 = new Panel();
			m_buttonPreviousResult = new Button();
			m_buttonNextResult = new Button();
			grpOptionsF.SuspendLayout();
			pnlStandardOptionsF.SuspendLayout();
			groupBox1.SuspendLayout();
			panel1.SuspendLayout();
			tabAll.SuspendLayout();
			tpgFind.SuspendLayout();
			panelOptionstpgFind.SuspendLayout();
			panelOptions.SuspendLayout();
			m_searchContextGroupBox.SuspendLayout();
			panel3.SuspendLayout();
			tpgReplace.SuspendLayout();
			statusStrip.SuspendLayout();
			((ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			m_resultsTypeTabControl.SuspendLayout();
			m_tabPageCurrentDocumentResults.SuspendLayout();
			m_tabPageFindInProjectResults.SuspendLayout();
			m_tabPageFindReferencesResults.SuspendLayout();
			panel2.SuspendLayout();
			SuspendLayout();
			// 
			// lblReplace
			// 
			lblReplace.AutoSize = true;
			lblReplace.BackColor = Color.Transparent;
			lblReplace.Location = new Point(9, 31);
			lblReplace.Name = "lblReplace";
			lblReplace.Size = new Size(45, 13);
			lblReplace.TabIndex = 2;
			lblReplace.Text = "Replac&e";
			// 
			// lblFindR
			// 
			lblFindR.AutoSize = true;
			lblFindR.BackColor = Color.Transparent;
			lblFindR.Location = new Point(9, 7);
			lblFindR.Name = "lblFindR";
			lblFindR.Size = new Size(27, 13);
			lblFindR.TabIndex = 14;
			lblFindR.Text = "&Find";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.BackColor = Color.Transparent;
			label1.Location = new Point(9, 9);
			label1.Name = "label1";
			label1.Size = new Size(27, 13);
			label1.TabIndex = 15;
			label1.Text = "&Find";
			// 
			// grpOptionsF
			// 
			grpOptionsF.BackColor = Color.Transparent;
			grpOptionsF.Controls.Add(pnlStandardOptionsF);
			grpOptionsF.Location = new Point(0, 0);
			grpOptionsF.Name = "grpOptionsF";
			grpOptionsF.Size = new Size(250, 76);
			grpOptionsF.TabIndex = 13;
			grpOptionsF.TabStop = false;
			grpOptionsF.Text = "Options";
			// 
			// pnlStandardOptionsF
			// 
			pnlStandardOptionsF.Controls.Add(chkUseRegularExpression);
			pnlStandardOptionsF.Controls.Add(chkWordStart);
			pnlStandardOptionsF.Controls.Add(chkWholeWord);
			pnlStandardOptionsF.Controls.Add(chkSearchSelection);
			pnlStandardOptionsF.Controls.Add(chkMatchCase);
			pnlStandardOptionsF.Dock = DockStyle.Fill;
			pnlStandardOptionsF.Location = new Point(3, 17);
			pnlStandardOptionsF.Name = "pnlStandardOptionsF";
			pnlStandardOptionsF.Size = new Size(244, 56);
			pnlStandardOptionsF.TabIndex = 0;
			// 
			// chkUseRegularExpression
			// 
			chkUseRegularExpression.AutoSize = true;
			chkUseRegularExpression.BackColor = Color.Transparent;
			chkUseRegularExpression.Location = new Point(3, 3);
			chkUseRegularExpression.Name = "chkUseRegularExpression";
			chkUseRegularExpression.Size = new Size(139, 17);
			chkUseRegularExpression.TabIndex = 0;
			chkUseRegularExpression.Text = "Use Regular E&xpression";
			chkUseRegularExpression.UseVisualStyleBackColor = false;
			chkUseRegularExpression.CheckedChanged += chkRegularExpression_CheckedChanged;
			// 
			// chkWordStart
			// 
			chkWordStart.AutoSize = true;
			chkWordStart.Location = new Point(148, 37);
			chkWordStart.Name = "chkWordStart";
			chkWordStart.Size = new Size(80, 17);
			chkWordStart.TabIndex = 4;
			chkWordStart.Text = "Starts &With";
			chkWordStart.UseVisualStyleBackColor = true;
			chkWordStart.CheckedChanged += chkWordStart_CheckedChanged;
			// 
			// chkWholeWord
			// 
			chkWholeWord.AutoSize = true;
			chkWholeWord.Location = new Point(148, 20);
			chkWholeWord.Name = "chkWholeWord";
			chkWholeWord.Size = new Size(85, 17);
			chkWholeWord.TabIndex = 3;
			chkWholeWord.Text = "W&hole Word";
			chkWholeWord.UseVisualStyleBackColor = true;
			chkWholeWord.CheckedChanged += chkWholeWord_CheckedChanged;
			// 
			// chkSearchSelection
			// 
			chkSearchSelection.AutoSize = true;
			chkSearchSelection.BackColor = Color.Transparent;
			chkSearchSelection.Location = new Point(3, 20);
			chkSearchSelection.Name = "chkSearchSelection";
			chkSearchSelection.Size = new Size(116, 17);
			chkSearchSelection.TabIndex = 1;
			chkSearchSelection.Text = "Search in &Selection";
			chkSearchSelection.UseVisualStyleBackColor = false;
			chkSearchSelection.CheckedChanged += chkSearchSelection_CheckedChanged;
			// 
			// chkMatchCase
			// 
			chkMatchCase.AutoSize = true;
			chkMatchCase.Location = new Point(148, 3);
			chkMatchCase.Name = "chkMatchCase";
			chkMatchCase.Size = new Size(82, 17);
			chkMatchCase.TabIndex = 2;
			chkMatchCase.Text = "Match &Case";
			chkMatchCase.UseVisualStyleBackColor = true;
			chkMatchCase.CheckedChanged += chkMatchCase_CheckedChanged;
			// 
			// groupBox1
			// 
			groupBox1.BackColor = Color.Transparent;
			groupBox1.Controls.Add(panel1);
			groupBox1.Location = new Point(258, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(109, 76);
			groupBox1.TabIndex = 14;
			groupBox1.TabStop = false;
			groupBox1.Text = "Search Direction";
			// 
			// panel1
			// 
			panel1.Controls.Add(radioButtonSearchDown);
			panel1.Controls.Add(radioButtonSearchUp);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(3, 17);
			panel1.Name = "panel1";
			panel1.Padding = new Padding(0, 0, 3, 0);
			panel1.Size = new Size(103, 56);
			panel1.TabIndex = 0;
			// 
			// radioButtonSearchDown
			// 
			radioButtonSearchDown.AutoSize = true;
			radioButtonSearchDown.Checked = true;
			radioButtonSearchDown.Location = new Point(4, 25);
			radioButtonSearchDown.Name = "radioButtonSearchDown";
			radioButtonSearchDown.Size = new Size(52, 17);
			radioButtonSearchDown.TabIndex = 1;
			radioButtonSearchDown.TabStop = true;
			radioButtonSearchDown.Text = "&Down";
			radioButtonSearchDown.UseVisualStyleBackColor = true;
			radioButtonSearchDown.CheckedChanged += radioButtonSearchDown_CheckedChanged;
			// 
			// radioButtonSearchUp
			// 
			radioButtonSearchUp.AutoSize = true;
			radioButtonSearchUp.Location = new Point(4, 4);
			radioButtonSearchUp.Name = "radioButtonSearchUp";
			radioButtonSearchUp.Size = new Size(38, 17);
			radioButtonSearchUp.TabIndex = 0;
			radioButtonSearchUp.Text = "&Up";
			radioButtonSearchUp.UseVisualStyleBackColor = true;
			radioButtonSearchUp.CheckedChanged += radioButtonSearchUp_CheckedChanged;
			// 
			// btnClear
			// 
			btnClear.Location = new Point(4, 176);
			btnClear.Name = "btnClear";
			btnClear.Size = new Size(88, 23);
			btnClear.TabIndex = 4;
			btnClear.Text = "C&lear";
			btnClear.UseVisualStyleBackColor = true;
			btnClear.Click += btnClear_Click;
			// 
			// btnMarkAll
			// 
			btnMarkAll.Location = new Point(98, 176);
			btnMarkAll.Name = "btnMarkAll";
			btnMarkAll.Size = new Size(88, 23);
			btnMarkAll.TabIndex = 3;
			btnMarkAll.Text = "Mark &All";
			btnMarkAll.UseVisualStyleBackColor = true;
			btnMarkAll.Click += btnMarkAll_Click;
			// 
			// tabAll
			// 
			tabAll.Controls.Add(tpgFind);
			tabAll.Controls.Add(tpgReplace);
			tabAll.Dock = DockStyle.Fill;
			tabAll.Location = new Point(0, 0);
			tabAll.Name = "tabAll";
			tabAll.SelectedIndex = 0;
			tabAll.Size = new Size(384, 232);
			tabAll.TabIndex = 0;
			tabAll.TabStop = false;
			tabAll.SelectedIndexChanged += tabAll_SelectedIndexChanged;
			// 
			// tpgFind
			// 
			tpgFind.Controls.Add(panelOptionstpgFind);
			tpgFind.Controls.Add(panelFindtpgFind);
			tpgFind.Controls.Add(comboBoxFind);
			tpgFind.Controls.Add(btnClear);
			tpgFind.Controls.Add(label1);
			tpgFind.Controls.Add(btnMarkAll);
			tpgFind.Controls.Add(btnFindNext);
			tpgFind.Location = new Point(4, 22);
			tpgFind.Name = "tpgFind";
			tpgFind.Padding = new Padding(3);
			tpgFind.Size = new Size(376, 206);
			tpgFind.TabIndex = 0;
			tpgFind.Text = "Find";
			tpgFind.UseVisualStyleBackColor = true;
			// 
			// panelOptionstpgFind
			// 
			panelOptionstpgFind.Controls.Add(panelOptions);
			panelOptionstpgFind.Location = new Point(3, 40);
			panelOptionstpgFind.Name = "panelOptionstpgFind";
			panelOptionstpgFind.Size = new Size(367, 120);
			panelOptionstpgFind.TabIndex = 2;
			// 
			// panelOptions
			// 
			panelOptions.Controls.Add(m_searchContextGroupBox);
			panelOptions.Controls.Add(panel3);
			panelOptions.Dock = DockStyle.Fill;
			panelOptions.Location = new Point(0, 0);
			panelOptions.Name = "panelOptions";
			panelOptions.Size = new Size(367, 120);
			panelOptions.TabIndex = 17;
			// 
			// m_searchContextGroupBox
			// 
			m_searchContextGroupBox.Controls.Add(m_radioButtonAllProjectFiles);
			m_searchContextGroupBox.Controls.Add(m_radioButtonCurrentDocument);
			m_searchContextGroupBox.Dock = DockStyle.Top;
			m_searchContextGroupBox.Location = new Point(0, 0);
			m_searchContextGroupBox.Name = "m_searchContextGroupBox";
			m_searchContextGroupBox.Size = new Size(367, 39);
			m_searchContextGroupBox.TabIndex = 16;
			m_searchContextGroupBox.TabStop = false;
			m_searchContextGroupBox.Text = "Search in...";
			// 
			// m_radioButtonAllProjectFiles
			// 
			m_radioButtonAllProjectFiles.AutoSize = true;
			m_radioButtonAllProjectFiles.Location = new Point(151, 16);
			m_radioButtonAllProjectFiles.Name = "m_radioButtonAllProjectFiles";
			m_radioButtonAllProjectFiles.Size = new Size(95, 17);
			m_radioButtonAllProjectFiles.TabIndex = 1;
			m_radioButtonAllProjectFiles.Text = "All &project files";
			m_radioButtonAllProjectFiles.UseVisualStyleBackColor = true;
			// 
			// m_radioButtonCurrentDocument
			// 
			m_radioButtonCurrentDocument.AutoSize = true;
			m_radioButtonCurrentDocument.Checked = true;
			m_radioButtonCurrentDocument.Location = new Point(9, 16);
			m_radioButtonCurrentDocument.Name = "m_radioButtonCurrentDocument";
			m_radioButtonCurrentDocument.Size = new Size(112, 17);
			m_radioButtonCurrentDocument.TabIndex = 0;
			m_radioButtonCurrentDocument.TabStop = true;
			m_radioButtonCurrentDocument.Text = "Curren&t document";
			m_radioButtonCurrentDocument.UseVisualStyleBackColor = true;
			m_radioButtonCurrentDocument.CheckedChanged += SearchContextRadioButton_CheckedChanged;
			// 
			// panel3
			// 
			panel3.Controls.Add(groupBox1);
			panel3.Controls.Add(grpOptionsF);
			panel3.Dock = DockStyle.Bottom;
			panel3.Location = new Point(0, 44);
			panel3.Name = "panel3";
			panel3.Size = new Size(367, 76);
			panel3.TabIndex = 18;
			// 
			// panelFindtpgFind
			// 
			panelFindtpgFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			panelFindtpgFind.Location = new Point(42, 5);
			panelFindtpgFind.Name = "panelFindtpgFind";
			panelFindtpgFind.Size = new Size(329, 21);
			panelFindtpgFind.TabIndex = 0;
			// 
			// comboBoxFind
			// 
			comboBoxFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxFind.FormattingEnabled = true;
			comboBoxFind.Location = new Point(348, 3);
			comboBoxFind.Name = "comboBoxFind";
			comboBoxFind.Size = new Size(309, 21);
			comboBoxFind.TabIndex = 15;
			comboBoxFind.TextChanged += comboBoxFind_TextChanged;
			// 
			// btnFindNext
			// 
			btnFindNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnFindNext.Location = new Point(261, 176);
			btnFindNext.Name = "btnFindNext";
			btnFindNext.Size = new Size(111, 23);
			btnFindNext.TabIndex = 1;
			btnFindNext.Text = "Find &Next";
			btnFindNext.UseVisualStyleBackColor = true;
			btnFindNext.Click += btnFindNext_Click;
			// 
			// tpgReplace
			// 
			tpgReplace.Controls.Add(panelOptionstpgReplace);
			tpgReplace.Controls.Add(panelFindtpgReplace);
			tpgReplace.Controls.Add(btnReplaceAll);
			tpgReplace.Controls.Add(lblFindR);
			tpgReplace.Controls.Add(btnFindNextReplace);
			tpgReplace.Controls.Add(comboBoxReplace);
			tpgReplace.Controls.Add(lblReplace);
			tpgReplace.Controls.Add(btnReplace);
			tpgReplace.Location = new Point(4, 22);
			tpgReplace.Name = "tpgReplace";
			tpgReplace.Padding = new Padding(3);
			tpgReplace.Size = new Size(376, 206);
			tpgReplace.TabIndex = 1;
			tpgReplace.Text = "Replace";
			tpgReplace.UseVisualStyleBackColor = true;
			// 
			// panelOptionstpgReplace
			// 
			panelOptionstpgReplace.Location = new Point(3, 50);
			panelOptionstpgReplace.Name = "panelOptionstpgReplace";
			panelOptionstpgReplace.Size = new Size(367, 120);
			panelOptionstpgReplace.TabIndex = 5;
			// 
			// panelFindtpgReplace
			// 
			panelFindtpgReplace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			panelFindtpgReplace.Location = new Point(59, 3);
			panelFindtpgReplace.Name = "panelFindtpgReplace";
			panelFindtpgReplace.Size = new Size(309, 21);
			panelFindtpgReplace.TabIndex = 0;
			// 
			// btnReplaceAll
			// 
			btnReplaceAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnReplaceAll.Location = new Point(146, 176);
			btnReplaceAll.Name = "btnReplaceAll";
			btnReplaceAll.Size = new Size(107, 23);
			btnReplaceAll.TabIndex = 3;
			btnReplaceAll.Text = "Replace &All";
			btnReplaceAll.UseVisualStyleBackColor = true;
			btnReplaceAll.Click += btnReplaceAll_Click;
			// 
			// btnFindNextReplace
			// 
			btnFindNextReplace.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnFindNextReplace.Location = new Point(34, 176);
			btnFindNextReplace.Name = "btnFindNextReplace";
			btnFindNextReplace.Size = new Size(107, 23);
			btnFindNextReplace.TabIndex = 4;
			btnFindNextReplace.Text = "Find &Next";
			btnFindNextReplace.UseVisualStyleBackColor = true;
			btnFindNextReplace.Click += btnFindNext_Click;
			// 
			// comboBoxReplace
			// 
			comboBoxReplace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxReplace.FormattingEnabled = true;
			comboBoxReplace.Location = new Point(59, 28);
			comboBoxReplace.Name = "comboBoxReplace";
			comboBoxReplace.Size = new Size(309, 21);
			comboBoxReplace.TabIndex = 1;
			comboBoxReplace.TextChanged += comboBoxReplace_TextChanged;
			// 
			// btnReplace
			// 
			btnReplace.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnReplace.Location = new Point(259, 176);
			btnReplace.Name = "btnReplace";
			btnReplace.Size = new Size(107, 23);
			btnReplace.TabIndex = 2;
			btnReplace.Text = "&Replace";
			btnReplace.UseVisualStyleBackColor = true;
			btnReplace.Click += btnReplaceNext_Click;
			// 
			// statusStrip
			// 
			statusStrip.Items.AddRange(new ToolStripItem[] { lblStatus });
			statusStrip.Location = new Point(0, 409);
			statusStrip.Name = "statusStrip";
			statusStrip.Size = new Size(384, 22);
			statusStrip.TabIndex = 1;
			statusStrip.Text = "xxx";
			// 
			// lblStatus
			// 
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new Size(39, 17);
			lblStatus.Text = "Ready";
			lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			lblStatus.Spring = true;
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.FixedPanel = FixedPanel.Panel1;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Orientation = Orientation.Horizontal;
			splitContainer1.Panel1.Controls.Add(tabAll);
			splitContainer1.Panel2.Controls.Add(tableLayoutPanel1);
			splitContainer1.Size = new Size(384, 409);
			splitContainer1.SplitterDistance = 232;
			splitContainer1.TabIndex = 2;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(m_resultsTypeTabControl, 0, 0);
			tableLayoutPanel1.Controls.Add(panel2, 0, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			tableLayoutPanel1.Size = new Size(384, 173);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// m_resultsTypeTabControl
			// 
			m_resultsTypeTabControl.Controls.Add(m_tabPageCurrentDocumentResults);
			m_resultsTypeTabControl.Controls.Add(m_tabPageFindInProjectResults);
			m_resultsTypeTabControl.Controls.Add(m_tabPageFindReferencesResults);
			m_resultsTypeTabControl.Dock = DockStyle.Fill;
			m_resultsTypeTabControl.Location = new Point(3, 3);
			m_resultsTypeTabControl.Name = "m_resultsTypeTabControl";
			m_resultsTypeTabControl.SelectedIndex = 0;
			m_resultsTypeTabControl.Size = new Size(378, 132);
			m_resultsTypeTabControl.TabIndex = 0;
			m_resultsTypeTabControl.SelectedIndexChanged += m_resultsTypeTabControlTabChanged;
			// 
			// m_tabPageCurrentDocumentResults
			// 
			m_tabPageCurrentDocumentResults.Controls.Add(m_treelistCurrentDocumentResults);
			m_tabPageCurrentDocumentResults.Location = new Point(4, 22);
			m_tabPageCurrentDocumentResults.Name = "m_tabPageCurrentDocumentResults";
			m_tabPageCurrentDocumentResults.Size = new Size(370, 106);
			m_tabPageCurrentDocumentResults.TabIndex = 2;
			m_tabPageCurrentDocumentResults.Text = "Find Results";
			m_tabPageCurrentDocumentResults.UseVisualStyleBackColor = true;
			// 
			// m_treelistCurrentDocumentResults
			// 
			m_treelistCurrentDocumentResults.AutoGrowAllColumns = false;
			m_treelistCurrentDocumentResults.Cursor = Cursors.Default;
			m_treelistCurrentDocumentResults.CursorState = Lists.MELMELIAListView.ListViewCursorState.Default;
			m_treelistCurrentDocumentResults.Dock = DockStyle.Fill;
			m_treelistCurrentDocumentResults.FirstClickedItem = null;
			m_treelistCurrentDocumentResults.FullRowSelect = true;
			m_treelistCurrentDocumentResults.HideSelection = false;
			m_treelistCurrentDocumentResults.LastClickedItem = null;
			m_treelistCurrentDocumentResults.Location = new Point(0, 0);
			m_treelistCurrentDocumentResults.MultiSelect = false;
			m_treelistCurrentDocumentResults.Name = "m_treelistCurrentDocumentResults";
			m_treelistCurrentDocumentResults.OwnerDraw = true;
			m_treelistCurrentDocumentResults.ShowItemToolTips = true;
			m_treelistCurrentDocumentResults.Size = new Size(370, 106);
			m_treelistCurrentDocumentResults.TabIndex = 0;
			m_treelistCurrentDocumentResults.UseCompatibleStateImageBehavior = false;
			m_treelistCurrentDocumentResults.View = View.Details;
			m_treelistCurrentDocumentResults.ItemSelectionChanged += m_treeListResults_ItemSelectionChanged;
			// 
			// m_tabPageFindInProjectResults
			// 
			m_tabPageFindInProjectResults.Controls.Add(m_treeListFindInProjectFilesResults);
			m_tabPageFindInProjectResults.Location = new Point(4, 22);
			m_tabPageFindInProjectResults.Name = "m_tabPageFindInProjectResults";
			m_tabPageFindInProjectResults.Padding = new Padding(3);
			m_tabPageFindInProjectResults.Size = new Size(370, 106);
			m_tabPageFindInProjectResults.TabIndex = 0;
			m_tabPageFindInProjectResults.Text = "Find in Project Results";
			m_tabPageFindInProjectResults.UseVisualStyleBackColor = true;
			// 
			// m_treeListFindInProjectFilesResults
			// 
			m_treeListFindInProjectFilesResults.AutoGrowAllColumns = false;
			m_treeListFindInProjectFilesResults.Cursor = Cursors.Default;
			m_treeListFindInProjectFilesResults.CursorState = Lists.MELMELIAListView.ListViewCursorState.Default;
			m_treeListFindInProjectFilesResults.Dock = DockStyle.Fill;
			m_treeListFindInProjectFilesResults.FirstClickedItem = null;
			m_treeListFindInProjectFilesResults.FullRowSelect = true;
			m_treeListFindInProjectFilesResults.HideSelection = false;
			m_treeListFindInProjectFilesResults.LastClickedItem = null;
			m_treeListFindInProjectFilesResults.Location = new Point(3, 3);
			m_treeListFindInProjectFilesResults.MultiSelect = false;
			m_treeListFindInProjectFilesResults.Name = "m_treeListFindInProjectFilesResults";
			m_treeListFindInProjectFilesResults.OwnerDraw = true;
			m_treeListFindInProjectFilesResults.ShowItemToolTips = true;
			m_treeListFindInProjectFilesResults.Size = new Size(364, 100);
			m_treeListFindInProjectFilesResults.TabIndex = 0;
			m_treeListFindInProjectFilesResults.UseCompatibleStateImageBehavior = false;
			m_treeListFindInProjectFilesResults.View = View.Details;
			m_treeListFindInProjectFilesResults.ItemSelectionChanged += m_treeListResults_ItemSelectionChanged;
			// 
			// m_tabPageFindReferencesResults
			// 
			m_tabPageFindReferencesResults.Controls.Add(m_treeListFindReferencesResults);
			m_tabPageFindReferencesResults.Location = new Point(4, 22);
			m_tabPageFindReferencesResults.Name = "m_tabPageFindReferencesResults";
			m_tabPageFindReferencesResults.Padding = new Padding(3);
			m_tabPageFindReferencesResults.Size = new Size(370, 106);
			m_tabPageFindReferencesResults.TabIndex = 1;
			m_tabPageFindReferencesResults.Text = "Find References Results";
			m_tabPageFindReferencesResults.UseVisualStyleBackColor = true;
			// 
			// m_treeListFindReferencesResults
			// 
			m_treeListFindReferencesResults.AutoGrowAllColumns = false;
			m_treeListFindReferencesResults.Cursor = Cursors.Default;
			m_treeListFindReferencesResults.CursorState = Lists.MELMELIAListView.ListViewCursorState.Default;
			m_treeListFindReferencesResults.Dock = DockStyle.Fill;
			m_treeListFindReferencesResults.FirstClickedItem = null;
			m_treeListFindReferencesResults.FullRowSelect = true;
			m_treeListFindReferencesResults.HideSelection = false;
			m_treeListFindReferencesResults.LastClickedItem = null;
			m_treeListFindReferencesResults.Location = new Point(3, 3);
			m_treeListFindReferencesResults.MultiSelect = false;
			m_treeListFindReferencesResults.Name = "m_treeListFindReferencesResults";
			m_treeListFindReferencesResults.OwnerDraw = true;
			m_treeListFindReferencesResults.ShowItemToolTips = true;
			m_treeListFindReferencesResults.Size = new Size(364, 100);
			m_treeListFindReferencesResults.TabIndex = 0;
			m_treeListFindReferencesResults.UseCompatibleStateImageBehavior = false;
			m_treeListFindReferencesResults.View = View.Details;
			m_treeListFindReferencesResults.ItemSelectionChanged += m_treeListResults_ItemSelectionChanged;
			// 
			// panel2
			// 
			panel2.Controls.Add(m_buttonPreviousResult);
			panel2.Controls.Add(m_buttonNextResult);
			panel2.Dock = DockStyle.Fill;
			panel2.Location = new Point(3, 141);
			panel2.Name = "panel2";
			panel2.Size = new Size(378, 29);
			panel2.TabIndex = 1;
			// 
			// m_buttonPreviousResult
			// 
			m_buttonPreviousResult.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonPreviousResult.Location = new Point(185, 1);
			m_buttonPreviousResult.Name = "m_buttonPreviousResult";
			m_buttonPreviousResult.Size = new Size(92, 23);
			m_buttonPreviousResult.TabIndex = 1;
			m_buttonPreviousResult.Text = "Pre&vious Result";
			m_buttonPreviousResult.UseVisualStyleBackColor = true;
			m_buttonPreviousResult.Enabled = false;
			m_buttonPreviousResult.Click += m_buttonPreviousResult_Click;
			// 
			// m_buttonNextResult
			// 
			m_buttonNextResult.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonNextResult.Location = new Point(283, 1);
			m_buttonNextResult.Name = "m_buttonNextResult";
			m_buttonNextResult.Size = new Size(92, 23);
			m_buttonNextResult.TabIndex = 0;
			m_buttonNextResult.Text = "Next &Result";
			m_buttonNextResult.UseVisualStyleBackColor = true;
			m_buttonNextResult.Enabled = false;
			m_buttonNextResult.Click += m_buttonNextResult_Click;
			// 
			// MelmeliaFindReplaceDialog
			// 
			AcceptButton = btnFindNext;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(384, 431);
			Controls.Add(splitContainer1);
			Controls.Add(statusStrip);
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(400, 470);
			Name = "MelmeliaFindReplaceDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Find and Replace";
			grpOptionsF.ResumeLayout(false);
			pnlStandardOptionsF.ResumeLayout(false);
			pnlStandardOptionsF.PerformLayout();
			groupBox1.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			tabAll.ResumeLayout(false);
			tpgFind.ResumeLayout(false);
			tpgFind.PerformLayout();
			panelOptionstpgFind.ResumeLayout(false);
			panelOptions.ResumeLayout(false);
			m_searchContextGroupBox.ResumeLayout(false);
			m_searchContextGroupBox.PerformLayout();
			panel3.ResumeLayout(false);
			tpgReplace.ResumeLayout(false);
			tpgReplace.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			m_resultsTypeTabControl.ResumeLayout(false);
			m_tabPageCurrentDocumentResults.ResumeLayout(false);
			m_tabPageFindInProjectResults.ResumeLayout(false);
			m_tabPageFindReferencesResults.ResumeLayout(false);
			panel2.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The interface members forward to the Form's own members.
		/// </summary>
		bool IFindReplaceDialog.Visible => Visible;

		event FormClosedEventHandler IFindReplaceDialog.FormClosed
		{
			add { FormClosed += value; }
			remove { FormClosed -= value; }
		}

		void IFindReplaceDialog.Show()
		{
			Show();
		}

		/// <summary>
		/// Closing a modeless form also disposes it, which releases the parent subscriptions in
		/// Dispose.
		/// </summary>
		void IFindReplaceDialog.Close()
		{
			Close();
		}
	}
}
