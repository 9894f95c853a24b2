using System.Text;

using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;

using ScintillaNet;

using MELMELIA.AppsCommon.PresentationLayer.Controls;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers {
	public class DiffViewerControlController {

		private DiffViewerControl m_view;

		private string m_currentText;
		private string m_newText;
		private string m_currentHeading;
		private string m_newHeading;

		private Scintilla CurrentFileEditor => m_view.CurrentFileEditor;
		private Scintilla NewFileEditor => m_view.NewFileEditor;

		private StringBuilder m_currentBuilder = new StringBuilder();
		private StringBuilder m_newBuilder = new StringBuilder();

		public DiffViewerControlController(DiffViewerControl diffViewerControl) {
			m_view = diffViewerControl;
			m_view.UpdateDiff += UpdateDiff;
		}

		public void SetFiles(string curFileContents, string newFileContents, DiffType diffType) {

			CurrentFileEditor.Text = curFileContents;
			// The text is read back from the editor, so later diffs use whatever the editor stored
			// rather than the raw argument.
			m_currentText = CurrentFileEditor.Text;
			NewFileEditor.Text = newFileContents;
			m_newText = NewFileEditor.Text;

			DiffFiles(diffType);
		}

		public void SetHeadings(string curHeading, string newHeading) {
			m_view.CurrentHeading.Text = curHeading;
			m_view.NewHeading.Text = newHeading;
			m_currentHeading = curHeading;
			m_newHeading = newHeading;
		}

		private void DiffFiles(DiffType diffType) {
			// The editors must be writable while their text and markers are replaced; read-only is
			// restored at the end.
			SetEditorsReadOnly(false);
			m_currentBuilder.Clear();
			m_newBuilder.Clear();

			m_view.SetNewFileDisplayState(diffType);
			m_view.SetScrollbars(diffType);

			switch (diffType) {
				case DiffType.SideBySide:
					m_view.SetSplitterDistance();
					SideBySideDiff();
					break;
				default:
					OverUnderDiff();
					break;
			}

			SetScrollingWidths();
			FormatLineNumbers();

			SetEditorsReadOnly(true);
		}

		private void SetEditorsReadOnly(bool readOnly) {
			CurrentFileEditor.IsReadOnly = NewFileEditor.IsReadOnly = readOnly;
		}

		/// <summary>
		/// Process the diff model when displaying full file of current and new versions side by side
		/// </summary>
		private void SideBySideDiff() {
			// If either text is empty no diff is built and the editors are left blank after the
			// builders were cleared.
			if (!string.IsNullOrEmpty(m_currentText) && !string.IsNullOrEmpty(m_newText)) {
				var sideBySideDiffBuilder = new SideBySideDiffBuilder(new Differ());
				var diffModel = sideBySideDiffBuilder.BuildDiffModel(m_currentText, m_newText, m_view.IgnoreWhitespace);

				// build file contents
				for (int i = 0; i < diffModel.OldText.Lines.Count; i++) {
					m_currentBuilder.AppendLine(diffModel.OldText.Lines[i].Text);
					m_newBuilder.AppendLine(diffModel.NewText.Lines[i].Text);
				}

				CurrentFileEditor.Text = m_currentBuilder.ToString();
				NewFileEditor.Text = m_newBuilder.ToString();

				// highlight any differences between files
				for (int i = 0; i < diffModel.OldText.Lines.Count; i++) {
					// A line counts as modified if either side reports it, and then word-level
					// differences are marked in both editors.
					if (diffModel.OldText.Lines[i].Type == ChangeType.Modified || diffModel.NewText.Lines[i].Type == ChangeType.Modified) {
						HighlightLine(i, ChangeType.Modified, true);
						HighlightDiffSubPieces(diffModel.OldText.Lines[i].SubPieces, i, CurrentFileEditor);
						HighlightDiffSubPieces(diffModel.NewText.Lines[i].SubPieces, i, NewFileEditor);
					} else if (diffModel.OldText.Lines[i].Type == ChangeType.Deleted) {
						HighlightLine(i, ChangeType.Deleted, true);
					} else if (diffModel.OldText.Lines[i].Type == ChangeType.Imaginary && diffModel.NewText.Lines[i].Type == ChangeType.Inserted) {
						HighlightLine(i, ChangeType.Inserted, true);
					}
				}
			}
		}

		/// <summary>
		/// Process the diff model when showing full file of current version only but with inserted and deleted lines highlighted
		/// </summary>
		private void OverUnderDiff() {
			if (!string.IsNullOrEmpty(m_currentText) && !string.IsNullOrEmpty(m_newText)) {
				var inlineDiffBuilder = new InlineDiffBuilder(new Differ());
				var diffModel = inlineDiffBuilder.BuildDiffModel(m_currentText, m_newText, m_view.IgnoreWhitespace);

				// build file contents
				for (int i = 0; i < diffModel.Lines.Count; i++) {
					m_currentBuilder.AppendLine(diffModel.Lines[i].Text);
				}

				CurrentFileEditor.Text = m_currentBuilder.ToString();

				// Highlight any differences between the files
				for (int i = 0; i < diffModel.Lines.Count; i++) {
					if (diffModel.Lines[i].Type == ChangeType.Modified) {
						HighlightLine(i, ChangeType.Modified, false);
						HighlightDiffSubPieces(diffModel.Lines[i].SubPieces, i, CurrentFileEditor);
					} else if (diffModel.Lines[i].Type == ChangeType.Deleted) {
						HighlightLine(i, ChangeType.Deleted, false);
					} else if (diffModel.Lines[i].Type == ChangeType.Inserted) {
						HighlightLine(i, ChangeType.Inserted, false);
					}
				}
			}
		}

		private void HighlightLine(int lineNum, ChangeType changeType, bool highlightBoth) {
			// The marker index is the ChangeType value, so the editor's markers must be set up in
			// that numbering.
			CurrentFileEditor.Markers[(int)changeType].AddInstanceTo(lineNum);
			if (highlightBoth) {
				NewFileEditor.Markers[(int)changeType].AddInstanceTo(lineNum);
			}
		}

		/// <summary>
		/// Work out which areas of the file contents differ (subpieces)
		/// </summary>
		/// <param name="subPieces">List of subpieces</param>
		/// <param name="lineIndex">The index of the line containing the subpiece</param>
		/// <param name="editor">The editor that displays the subpiece</param>
		private void HighlightDiffSubPieces(System.Collections.Generic.List<DiffPiece> subPieces, int lineIndex, Scintilla editor) {
			// Offset within the line is advanced only by pieces that have a position; pieces
			// without one are not present in this side's text and take no space. For example,
			// pieces "ab" unchanged and "cd" inserted mark "cd" from column 2 to 4.
			int startIndex = 0;
			foreach (var subPiece in subPieces) {
				if (subPiece.Type == ChangeType.Deleted || subPiece.Type == ChangeType.Inserted) {
					if (subPiece.Position != null) {
						Line line = editor.Lines[lineIndex];
						int linestart = line.StartPosition + startIndex;
						// Indicator 4 is the style used for changed words.
						editor.GetRange(linestart, linestart + subPiece.Text.Length).SetIndicator(4);
					}
				}
				if (subPiece.Position != null) {
					startIndex += subPiece.Text.Length;
				}
			}
		}

		/// <summary>
		/// Set the line number margin width so that it fits the number of lines in the file
		/// </summary>
		private void FormatLineNumbers() {
			// The margin is sized from the digit string of the line count, so 1000 lines measures
			// "1000" plus 3 pixels of padding.
			int width = System.Windows.Forms.TextRenderer.MeasureText(CurrentFileEditor.Lines.Count.ToString(), CurrentFileEditor.Font).Width + 3;
			CurrentFileEditor.Margins[0].Width = width;
		}

		/// <summary>
		/// Set the horizonal width of the scrollbars so that they're the width of the longest line + 2 pixels, otherwise the horizontal scrollbar
		/// won't appear as it would otherwise be based on the width of the editor window
		/// </summary>
		private void SetScrollingWidths() {
			int maxLength = 0;
			string longestLineString = "";
			for (int i = 0; i < CurrentFileEditor.Lines.Count; ++i) {
				if (CurrentFileEditor.Lines[i].Length > maxLength) {
					maxLength = CurrentFileEditor.Lines[i].Length;
					longestLineString = CurrentFileEditor.Lines[i].Text;
				}
			}
			int stringWidth = System.Windows.Forms.TextRenderer.MeasureText(longestLineString, CurrentFileEditor.Font).Width + 2;

			CurrentFileEditor.Scrolling.HorizontalWidth = stringWidth;
			NewFileEditor.Scrolling.HorizontalWidth = stringWidth;
		}

		private void UpdateDiff(object sender, System.EventArgs e) {
			// The first visible line is saved because rebuilding the text resets scrolling; both
			// editors are then returned to it so they stay in step.
			int currentLine = CurrentFileEditor.Lines.FirstVisibleIndex;
			DiffFiles(m_view.CurrentDiffType);

			switch (m_view.CurrentDiffType) {
				case DiffType.SideBySide:
					m_view.CurrentHeading.Text = m_currentHeading;
					m_view.NewHeading.Text = m_newHeading;
					break;
				default:
					// In the merged view only the current heading is shown, so it names both
					// versions.
					m_view.CurrentHeading.Text = "Difference between " + m_currentHeading + " and " + m_newHeading;
					break;
			}

			CurrentFileEditor.Lines.FirstVisibleIndex = currentLine;
			NewFileEditor.Lines.FirstVisibleIndex = currentLine;
		}
	}
}
