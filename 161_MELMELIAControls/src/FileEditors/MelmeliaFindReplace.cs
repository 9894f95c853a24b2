/*
 * Extends the Scintilla find/replace component with a custom dialog, a find-all over the current
 * document, and a cache of the latest find-in-document, find-in-project and find-references
 * results, each paired with the search text that produced it. Project-wide searches are not run
 * here. The dialog's find-in-project click raises FindInProjectSearchInitiated with the shared
 * model, and a subscriber hands the results back through DisplayResults, which caches them and
 * raises the internal result events. Edits in the attached editor set a dirty flag and mark cached
 * results for the current file as modified. SetCurrentDocumentInfo supplies the document and
 * result type that FindAllInCurrentDocument stamps on its result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ScintillaNet;
using ScintillaNet.Find;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Settings;
using MELMELIA.IO;


namespace MELMELIA.Controls.FileEditors
{
	public class MelmeliaFindReplace : FindReplace
	{
		/// <summary>
		/// Set by CreateWindow and set back to null by DialogClosed, so most uses guard it with a
		/// null check.
		/// </summary>
		private MelmeliaFindReplaceDialog m_dialog;
		private readonly SearchModel m_searchModel;
		/// <summary>
		/// Snapshot of the search model taken at the last find-all. Together with the dirty flag
		/// below, it lets FindAllInCurrentDocument skip a search that would repeat the previous
		/// one.
		/// </summary>
		private SearchModel m_previousSearch;
		private bool m_documentEditedSinceLastSearch;

		/// <summary>
		/// Index of the Scintilla style whose colours are borrowed to paint a selected search
		/// result.
		/// </summary>
		private const int SearchResultStyle = 20;

		private readonly IMainForm m_form;
		private readonly IFormLayoutSettings m_formLayoutSettings;

		/// <summary>
		/// Each cache pairs the search text with its results, and Item2 stays null until the
		/// matching search has run.
		/// </summary>
		private (string, IEnumerable<FindInFilesSearchResult>) m_recentFindInProjectResults;
		private (string, IEnumerable<FindInFilesSearchResult>) m_recentFindReferencesResults;
		private (string, FindInFilesSearchResult) m_recentFindInDocumentResult;

		public event EventHandler<FindReplaceDialogModel> FindInProjectSearchInitiated;
		public event EventHandler<FindInFilesResultEventArgs> SearchResultClicked;
		internal event EventHandler<IEnumerable<FindInFilesSearchResult>> FindInAllFilesResultsFound;
		internal event EventHandler<IEnumerable<FindInFilesSearchResult>> FindReferencesResultsFound;
		internal event EventHandler<string> CurrentDocumentChanged;

		public bool ProjectScope { get; protected set; } = true;

		public MelmeliaFindReplace()
			:this(mruFind: Enumerable.Empty<string>(), mruReplace: Enumerable.Empty<string>(), form: null, settings: new NullFormLayoutSettings())
		{

		}

		public MelmeliaFindReplace(IEnumerable<string> mruFind, IEnumerable<string> mruReplace, IMainForm form,
								IFormLayoutSettings settings)
				: base(null, mruFind, mruReplace)
		{
			m_searchModel = new SearchModel(this.m_model);
			m_form = form;
			m_formLayoutSettings = settings;
		}

		/// <summary>
		/// Uses exact, case-sensitive path comparison. Every cached result whose file matches one
		/// of the given paths gets ModifiedSinceSearch set. The distinct matching paths are then
		/// passed to the open dialog, if any, so it can mark those tree nodes stale.
		/// </summary>
		public void CheckForModifiedDocumentInResults(IEnumerable<string> relativePathsOfModifiedFiles)
		{
			IEnumerable<string> MarkResultsInCollectionAsModified(IEnumerable<FindInFilesSearchResult> results)
			{
				var modified = new List<string>();
				foreach (var result in results ?? Enumerable.Empty<FindInFilesSearchResult>())
				{
					if (relativePathsOfModifiedFiles.Any(f => f == result?.File?.ProjectFileName))
					{
						result.ModifiedSinceSearch = true;
						modified.Add(result.File.ProjectFileName);
					}
				}
				return modified;
			}

			// The single document result is wrapped in an array and may be null, which the
			// null-conditional lookup above tolerates. Distinct collapses repeats. For example, an
			// edited file A that appears in both the document and the project results yields ["A",
			// "A"], which becomes ["A"].
			IEnumerable<string> modifiedFilesInResults =
				MarkResultsInCollectionAsModified(results: new[]
				                                          {
					                                          m_recentFindInDocumentResult.Item2
				                                          }
				                                          .Concat(m_recentFindInProjectResults.Item2 ?? Enumerable.Empty<FindInFilesSearchResult>())
				                                          .Concat(m_recentFindReferencesResults.Item2 ?? Enumerable.Empty<FindInFilesSearchResult>())
					)
					.Distinct().ToList();

			if (modifiedFilesInResults.Any() && m_dialog != null)
			{
				m_dialog.MarkTreeNodesAsStale(modifiedFilesInResults);
			}
		}

		/// <summary>
		/// Handlers are detached from the old editor before the base swaps it and attached to the
		/// new one afterwards. This way the old editor stops reporting edits and repeated calls
		/// never subscribe twice.
		/// </summary>
		public override void SetScintilla(Scintilla scintilla)
		{

			if (this.Scintilla != null)
			{
				this.Scintilla.TextDeleted -= this.Scintilla_DocumentTextChanged;
				this.Scintilla.TextInserted -= this.Scintilla_DocumentTextChanged;
			}

			base.SetScintilla(scintilla);

			if (this.Scintilla != null)
			{
				this.Scintilla.TextDeleted += this.Scintilla_DocumentTextChanged;
				this.Scintilla.TextInserted += this.Scintilla_DocumentTextChanged;
			}
		}

		/// <summary>
		/// The column is the caret offset minus the start of the current line. A caret at 105 on a
		/// line starting at 100 gives column 5.
		/// </summary>
		public string GetWordUnderCaret()
		{
			FileEditorCursorPosition pos = new FileEditorCursorPosition(Scintilla.GetCurrentLine(), Scintilla.Caret.LineNumber,
				 Scintilla.Caret.Position - Scintilla.Lines.Current.Range.Start);
			return pos.CurrentWord;
		}

		/// <summary>
		/// Does nothing when the explorer is not in project scope. Otherwise it opens the window
		/// and hands the current selection to the dialog as the starting search range.
		/// </summary>
		public override void ShowFindInProject()
		{
			if(!ProjectScope)
				return;
			base.ShowWindow();
			Range selectionRange = Scintilla.Selection.Range;
			m_dialog.ShowFindProject(selectionRange);
		}

		/// <summary>
		/// After the base selects the range, focus goes back to the dialog and the selection is
		/// recoloured in the search-result style.
		/// </summary>
		public override void DisplayAndSelectSearchResultRange(Range range)
		{
			base.DisplayAndSelectSearchResultRange(range);
			m_dialog?.Focus();
			HighlightSelectionAsSearchResult();
		}
		/// <summary>
		/// Sets the editor's selection colours from the search-result style, so they apply to every
		/// later selection until something resets them.
		/// </summary>
		internal void HighlightSelectionAsSearchResult()
		{
			var style = Scintilla.Styles[SearchResultStyle];
			Scintilla.NativeInterface.SetSelBack(true, ColorTranslator.ToWin32(style.BackColor));
			Scintilla.NativeInterface.SetSelFore(true, ColorTranslator.ToWin32(style.ForeColor));
		}

		/// <summary>
		/// Returns null when the text is unedited and the search model equals the last snapshot,
		/// and also when FindAll reports an error. The flag is cleared and the snapshot taken
		/// before searching, so a failing search is not retried until the text or the search
		/// changes.
		/// </summary>
		internal FindInFilesSearchResult FindAllInCurrentDocument()
		{
			if (!m_documentEditedSinceLastSearch && m_searchModel.Equals(m_previousSearch))
			{
				return null;
			}
			m_documentEditedSinceLastSearch = false;

			m_previousSearch = m_searchModel.Clone();
			var matches = FindAll(out var error);
			if (!string.IsNullOrEmpty(error))
			{
				return null;
			}

			// Converts zero-based Scintilla line indexes to displayed numbers. With a display
			// offset of 0, line index 4 is shown as 5.
			var lineNumberOffset = Scintilla.LineNumberDisplayOffset + 1;
			var matchLocations = new List<MatchLocation>();
			foreach (var foundRange in matches)
			{
				// The in-line index is measured from the start of the match's first line: a match
				// at 112 on a line starting at 100 gives 12. Only the first line's text is kept,
				// even for a match that spans several lines.
				matchLocations.Add(new MatchLocation(startEnd: (foundRange.StartingLine.Number + lineNumberOffset, foundRange.EndingLine.Number + lineNumberOffset),
					startIndexInLine: foundRange.Start - foundRange.StartingLine.StartPosition, length: foundRange.Length,
					line: foundRange.StartingLine.Text));
			}

			var result = new FindInFilesSearchResult(m_searchModel.CurrentDocument, m_model.FindText, isDisplayFile: true,
					 m_searchModel.CurrentDocumentFileType, editorLineNumberForBracket: lineNumberOffset);
			result.MatchesInFile.AddRange(matchLocations);
			// This result is cached so that a reopened dialog can restore it and later edits can
			// mark it modified.
			m_recentFindInDocumentResult = (m_searchModel.Model.FindText, result);
			return result;
		}

		/// <summary>
		/// The dialog is built with the shared model and the cached results are restored into it.
		/// CurrentDocumentChanged is then raised so listeners learn which document the new dialog
		/// should show.
		/// </summary>
		protected override IFindReplaceDialog CreateWindow()
		{
			m_dialog = new MelmeliaFindReplaceDialog(this, this.m_model, m_form, m_formLayoutSettings);
			m_dialog.FindInProjectClick += this.Dialog_FindInAllFilesClick;
			// This adds whatever handlers SearchResultClicked holds at this moment, because
			// delegates are immutable. Handlers subscribed later reach only dialogs created
			// afterwards.
			m_dialog.ResultClick += this.SearchResultClicked;
			m_dialog.RestorePreviousResults(m_recentFindInDocumentResult, m_recentFindInProjectResults, m_recentFindReferencesResults);
			this.CurrentDocumentChanged?.Invoke(this, m_searchModel.CurrentDocument?.ProjectFileName);
			return m_dialog;
		}

		/// <summary>
		/// The snapshot is cleared so that the first find-all after reopening always runs.
		/// </summary>
		protected override void DialogClosed(object sender, EventArgs e)
		{
			base.DialogClosed(sender,e);
			m_dialog = null;
			m_previousSearch = null;
		}

		/// <summary>
		/// Builds a warning that differs for references and project searches. It lists one error
		/// per line and shows the message through DialogBoxHelper.
		/// </summary>
		private void DisplaySearchError(IEnumerable<string> errors, bool references, string searchTerm)
		{
			string title = references ? "Error(s) Finding References" : "Error(s) Finding in Project";
			string displayType = "The following errors occurred when trying to find";
			if (references)
			{
				displayType += " references for '" + searchTerm + "':" + Environment.NewLine;
			}

			else
			{
				displayType += " '" + searchTerm + "' in the project:" + Environment.NewLine;
			}
			string errorMsg = displayType + string.Join(Environment.NewLine, errors);

			DialogBoxHelper.Show(() => System.Windows.Forms.MessageBox.Show(errorMsg,
			                                                                title, System.Windows.Forms.MessageBoxButtons.OK,
			                                                                System.Windows.Forms.MessageBoxIcon.Warning), PopupWindowType.Info);
		}

		/// <summary>
		/// Passes the shared find/replace model to subscribers, which run the search and return
		/// results through DisplayResults.
		/// </summary>
		private void Dialog_FindInAllFilesClick(object sender, EventArgs e)
		{
			this.FindInProjectSearchInitiated?.Invoke(this, m_model);
		}

		/// <summary>
		/// Edits count only while a current document is set. They force the next find-all to run
		/// and mark that file's cached results as modified.
		/// </summary>
		private void Scintilla_DocumentTextChanged(object sender, EventArgs e)
		{
			var fileName = this.m_searchModel.CurrentDocument?.ProjectFileName;
			if ( fileName != null)
			{
				m_documentEditedSinceLastSearch = true;
				this.CheckForModifiedDocumentInResults(new []{fileName});
			}
		}

		/// <summary>
		/// Caches the results under the current search text and raises the matching internal event.
		/// Any errors are reported afterwards, and `errors` must not be null because Any is called
		/// on it.
		/// </summary>
		public void DisplayResults(IEnumerable<FindInFilesSearchResult> results, IEnumerable<string> errors, bool references = false)
		{
			base.ShowWindow();
			if (references)
			{
				m_recentFindReferencesResults = (m_searchModel.Model.FindText, results);
				this.FindReferencesResultsFound?.Invoke(this, results);
			}
			else
			{
				m_recentFindInProjectResults = (m_searchModel.Model.FindText, results);
				this.FindInAllFilesResultsFound?.Invoke(this, results);
			}
			if (errors.Any())
			{
				DisplaySearchError(errors, references, m_model.FindText);
			}
		}

		/// <summary>
		/// Clears any items from the treeview which have been displayed when previewing library file contents.
		/// </summary>
		public void ClearLibraryFilePreviewResults()
		{
			m_dialog?.ClearLibraryFilePreviewResults();
		}

		/// <summary>
		/// The dialog is closed before base disposal so it does not outlive the component.
		/// </summary>
		public override void Dispose()
		{
			m_dialog?.Close();
			base.Dispose();
		}

		/// <summary>
		/// A null file or type maps to Unknown. PartData and Device files count as test-device
		/// files only when includeAsTestDeviceFile is true, and are Unknown otherwise.
		/// </summary>
		public void SetCurrentDocumentInfo(MelmeliaFile file, bool includeAsTestDeviceFile)
		{
			ResultType fileType = file?.Type == null ? ResultType.Unknown :
					 file.Type == MelmeliaFileType.JTAGFile ? ResultType.CircuitCodeFile :
					 file.Type == MelmeliaFileType.BSDLFile ? ResultType.BSDLFile :
					 file.Type == MelmeliaFileType.TestDevice ? ResultType.TestDeviceFile :
					 file.Type == MelmeliaFileType.PartData ? includeAsTestDeviceFile ? ResultType.TestDeviceFile : ResultType.Unknown :
					 file.Type == MelmeliaFileType.Device ? includeAsTestDeviceFile ? ResultType.TestDeviceFile : ResultType.Unknown :
					 file.Type == MelmeliaFileType.ElementLibrary ? ResultType.XJEaseLibraryFile :
					 ResultType.Unknown;
			m_searchModel.CurrentDocument = file;
			m_searchModel.CurrentDocumentFileType = fileType;
			CurrentDocumentChanged?.Invoke(this, file?.ProjectFileName);
		}
	}
}
