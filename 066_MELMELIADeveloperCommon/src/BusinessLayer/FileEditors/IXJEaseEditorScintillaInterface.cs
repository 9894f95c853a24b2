using System.Windows.Forms;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    /// <summary>The XJEase editor's text control as the debugger sees it: lines, breakpoints and execution markers.</summary>
    public interface IXJEaseEditorScintillaInterface
    {
        int LineCount { get; }
        ScintillaLineNumber CurrentLineNumber { get; }
        int GetLineStartPosition(ScintillaLineNumber lineNum);
        int GetLineEndPosition(ScintillaLineNumber lineNum);
        IWin32Window DialogParent { get; }
        void AddExecutionMarker(ScintillaLineNumber lineNum);
        bool ClearDebuggingMarkers();
        bool AddBreakpoint(ScintillaLineNumber lineNum);
        bool RemoveBreakpoint(ScintillaLineNumber lineNum);
        IEnumerable<ScintillaLineNumber> BreakpointLineNumbers { get; }
        ScintillaLineNumber? GetCurrentBreakpointMarkerLineNumber(ScintillaLineNumber lineSet);
        void AddFrameLine(ScintillaLineNumber lineNum);
        bool RemoveFrameLine();
        void SetRuntimeRunningFunction(bool runningFunction);
        event EventHandler StopDebugging;
    }
}
