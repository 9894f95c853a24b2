using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ScintillaNet;
using MELMELIA.Controls.FileEditors;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
	/// <summary>
	/// What the XJEase code editor asks of the file it edits: its identity, breakpoints kept in step with the
	/// text, go-to-definition and references, auto-completion and navigation back and forth.
	/// </summary>
	public interface IXJEaseEditorController
	{
		/// <summary>Raised when the editor should show the file again.</summary>
		event EventHandler? RefreshEditor;

		int CurrentLineNumber { get; }
		MelmeliaFile? GotoLocationFile { get; set; }
		MelmeliaFileType? GotoLocationFileType { get; set; }

		void SetIdentity(MelmeliaFile identity, Func<IEnumerable<MelmeliaFile>>? getMainFiles);
		void SetInterface(IXJEaseEditorScintillaInterface scintillaInterface);
		void UpdateLineOffset(int offset);
		void ToggleBreakpoint(ScintillaLineNumber lineNum);
		void BeforeTextDelete(TextModifiedEventArgs args);
		void ReconcileBreakpoints(TextModifiedEventArgs e);
		void PopulateGotoDropDown(ToolStripDropDownButton dropDown, EventHandler onClick);
		GotoDefinitionTarget FindDefinition(FileEditorCursorPosition cursor);

		/// <summary>Null when there is nothing to suggest.</summary>
		IEnumerable<string>? GetAutoCompleteSuggestions(int currentLineNumber, string text);

		void GotoDefinition(int curLineNum, GotoDefinitionTarget target, bool allowPrompts = true);
		void GoBack();
		void GoForward();
		IEnumerable<FindInFilesSearchResult> FindReferences(FileEditorCursorPosition cursorPosition);
		void DisplayReferenceResults(IEnumerable<FindInFilesSearchResult> results);
		void AddTextToBeginningOfDocument(string textToAdd);
	}

	/// <summary>Opens the XJEase help at a topic or at the page of a language keyword.</summary>
	public interface IXJEaseKeywordHelp
	{
		void GotoXJEase(string topic);
		void DisplayXJEaseKeyword(string keyword);
	}
}
