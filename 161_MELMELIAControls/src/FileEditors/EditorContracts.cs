using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.Settings;
using MELMELIA.Docking;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>A document shown in a file editor, identified by its key.</summary>
    public interface IDocument
    {
        string Key { get; }

        string DisplayName { get; }

        void OnApplicationSettingsChanged();
    }

    /// <summary>A document whose text the user can change and save.</summary>
    public interface IEditableDocument
    {
        bool Modified { get; }

        bool Save(out string error);
    }

    /// <summary>The clipboard commands of a text editor.</summary>
    public interface IEditor
    {
        void Cut();

        void Copy();

        void Paste();

        void Delete();
    }

    /// <summary>The undo history of a text editor.</summary>
    public interface IUndo
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        void Undo();

        void Redo();
    }

    /// <summary>
    /// Keeps a file editor's open documents and runs its open, save and close prompts, and the
    /// menu merging the editor window hands it.
    /// </summary>
    public interface IFileEditorController
    {
        MELMELIA.Collections.CaselessStringKeyCollection<DocumentBase> OpenDocuments { get; }

        Action UpdateToolBarsAndMenus { get; set; }

        Action MergeToolStrips { get; set; }

        Action RevertMerges { get; set; }

        Action<IDocument> DocumentPropertiesChanged { get; set; }

        void CloseAllFilesWithoutSaving(bool canCancel);

        void CloseFiles(ICollection<DocumentBase> docs, bool canCancel, bool closeViews, bool newDocumentInProgress);

        bool SaveAllFiles(bool allowCancel, out bool fileSaved);

        void CloseAllModifiedFiles();

        DocumentBase ShowDocument(DockPanel panel, DocumentBase doc, bool showOnScreen);

        void LoadDocking(DockPanelSettings dps, DockPanel dockPanel, ExplorerBase explorer);
    }

    /// <summary>Asks the user whether to save the modified files.</summary>
    public interface IModifiedFilesController
    {
        /// <returns>Yes to save, No to discard, anything else (allowed only with allowCancel) to cancel.</returns>
        DialogResult PromptUserToSaveChanges(string description, bool allowCancel, IEnumerable<string> filesWhichHaveBeenModified);
    }

    internal static class DockContentExtensions
    {
        /// <summary>Takes the window off its dock panel, so that it can be docked again from scratch.</summary>
        public static void UnDock(this DockContent content)
        {
            content.DockPanel = null;
        }
    }

    /// <summary>The window holding the documents of a file editor.</summary>
    public interface IFileEditor
    {
        DocumentBase ShowDocument(DocumentBase doc, bool showOnScreen);
    }

    /// <summary>The kind of file a find-in-files result comes from.</summary>
    public enum ResultType
    {
        Unknown,
        CircuitCodeFile,
        BSDLFile,
        TestDeviceFile,
        XJEaseLibraryFile,
        Condition,
    }

    /// <summary>
    /// Where a search match lies: its line range, its column and length in the first line, and
    /// that line as shown in the results (without leading white space), with the part to
    /// highlight.
    /// </summary>
    public class MatchLocation
    {
        public MatchLocation()
        {
            FindResultTextToDisplay = string.Empty;
        }

        public MatchLocation((int, int) startEnd, int startIndexInLine, int length, string line)
        {
            LineRange = startEnd;
            ColumnNumber = startIndexInLine;
            Length = length;

            line ??= string.Empty;
            string shown = line.TrimStart();
            FindResultTextToDisplay = shown.TrimEnd();
            HighlightColumnNumber = Math.Max(0, startIndexInLine - (line.Length - shown.Length));
            HighlightLength = Math.Max(0, Math.Min(length, FindResultTextToDisplay.Length - HighlightColumnNumber));
        }

        public (int, int) LineRange { get; }

        public int ColumnNumber { get; }

        public int Length { get; }

        public string FindResultTextToDisplay { get; }

        public int HighlightColumnNumber { get; }

        public int HighlightLength { get; }
    }
}

namespace MELMELIA.Controls.FileEditors.Highlighter
{
    /// <summary>Colours and folds the text of one language for <see cref="ContainerLexer"/>.</summary>
    public interface ILanguageLexer
    {
        void SetKeywords(Func<int, string> listToKeywords);

        IEnumerable<Token> Colour(byte[] text, int initStyle, bool initLineStart);

        IEnumerable<LineInfo> Fold(byte[] text, int initLine, int initLevel, IEnumerable<Token> tokens);
    }
}
