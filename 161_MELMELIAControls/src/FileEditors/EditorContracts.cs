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
