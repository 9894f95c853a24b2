using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ScintillaNet;
using MELMELIA.Controls.FileEditors;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    [Lifetime(Lifetime.SingleInstance)]
    public class NoProjectXJEaseEditorController : IXJEaseEditorController
    {
        public event EventHandler? RefreshEditor;
        public int CurrentLineNumber => 0;
        public MelmeliaFile? GotoLocationFile { get; set; }
        public MelmeliaFileType? GotoLocationFileType { get; set; }

        public void SetIdentity(MelmeliaFile identity, Func<IEnumerable<MelmeliaFile>>? getMainFiles)
        {
        }

        public void SetInterface(IXJEaseEditorScintillaInterface scintillaInterface)
        {
        }

        public void UpdateLineOffset(int offset)
        {
        }

        public void ToggleBreakpoint(ScintillaLineNumber lineNum)
        {
        }

        public void BeforeTextDelete(TextModifiedEventArgs args)
        {
        }

        public void ReconcileBreakpoints(TextModifiedEventArgs e)
        {
        }

        public void PopulateGotoDropDown(ToolStripDropDownButton dropDown, EventHandler onClick)
        {
        }

        /// <summary>
        /// Callers get None, the same value ToGotoDefinitionTarget gives a symbol with no location.
        /// </summary>
        public GotoDefinitionTarget FindDefinition(FileEditorCursorPosition cursor) => GotoDefinitionTarget.None;

        /// <summary>
        /// Returns null rather than an empty sequence, so callers must handle null.
        /// </summary>
        public IEnumerable<string>? GetAutoCompleteSuggestions(int currentLineNumber, string text) => null;

        public void GotoDefinition(int curLineNum, GotoDefinitionTarget target, bool allowPrompts = true)
        {
        }

        public void GoBack()
        {
        }

        public void GoForward()
        {
        }

        /// <summary>
        /// An empty sequence, so reference display code has nothing to show.
        /// </summary>
        public IEnumerable<FindInFilesSearchResult> FindReferences(FileEditorCursorPosition cursorPosition) =>
            Enumerable.Empty<FindInFilesSearchResult>();

        public void DisplayReferenceResults(IEnumerable<FindInFilesSearchResult> results)
        {
        }

        public void AddTextToBeginningOfDocument(string textToAdd)
        {
        }
    }
}
