using System.Collections.Generic;
using ScintillaNet.Find;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// What a search looks for (the find settings of the dialog) and in which document, so that a
    /// search can tell whether it is the same as the one before.
    /// </summary>
    public class SearchModel
    {
        public SearchModel(FindReplaceDialogModel model)
        {
            Model = model;
        }

        public FindReplaceDialogModel Model { get; }

        public MelmeliaFile CurrentDocument { get; set; }

        public ResultType CurrentDocumentFileType { get; set; }

        /// <summary>A copy of the settings as they are now, which later changes to the dialog leave alone.</summary>
        public SearchModel Clone()
        {
            var model = new FindReplaceDialogModel
            {
                FindText = Model.FindText,
                ReplaceText = Model.ReplaceText,
                MatchCase = Model.MatchCase,
                WholeWord = Model.WholeWord,
                WordStart = Model.WordStart,
                UseRegularExpression = Model.UseRegularExpression,
                SearchUp = Model.SearchUp,
                SearchSelection = Model.SearchSelection,
                SearchRange = Model.SearchRange,
            };
            return new SearchModel(model) { CurrentDocument = CurrentDocument, CurrentDocumentFileType = CurrentDocumentFileType };
        }

        /// <summary>The same text, options and document: the search would find the same matches.</summary>
        public override bool Equals(object obj)
        {
            return obj is SearchModel other
                && other.Model.FindText == Model.FindText
                && other.Model.MatchCase == Model.MatchCase
                && other.Model.WholeWord == Model.WholeWord
                && other.Model.WordStart == Model.WordStart
                && other.Model.UseRegularExpression == Model.UseRegularExpression
                && other.Model.SearchSelection == Model.SearchSelection
                && Equals(other.CurrentDocument?.ProjectFileName, CurrentDocument?.ProjectFileName)
                && other.CurrentDocumentFileType == CurrentDocumentFileType;
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(Model.FindText, Model.MatchCase, Model.WholeWord, Model.UseRegularExpression, CurrentDocument?.ProjectFileName);
        }
    }

    /// <summary>
    /// The matches of one search in one file. A file changed after the search is marked, so its
    /// results can be shown as stale.
    /// </summary>
    public class FindInFilesSearchResult
    {
        public FindInFilesSearchResult(MelmeliaFile file, string searchQuery, bool isDisplayFile, ResultType fileType, int editorLineNumberForBracket = 0)
        {
            File = file;
            SearchQuery = searchQuery;
            IsDisplayFile = isDisplayFile;
            FileType = fileType;
            EditorLineNumberForBracket = editorLineNumberForBracket;
        }

        public MelmeliaFile File { get; }

        public string SearchQuery { get; }

        /// <summary>True for the document shown in the editor (its matches carry the editor's line numbers).</summary>
        public bool IsDisplayFile { get; }

        public ResultType FileType { get; }

        /// <summary>The offset from the file's line numbers to those the editor shows.</summary>
        public int EditorLineNumberForBracket { get; }

        /// <summary>The lines of the file's preamble, which the editor does not show.</summary>
        public int PreambleLength { get; set; }

        public List<MatchLocation> MatchesInFile { get; } = new List<MatchLocation>();

        public bool ModifiedSinceSearch { get; set; }
    }
}
