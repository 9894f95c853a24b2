/*
 * Implements the HTML and plain output displayer interfaces with members that do nothing. Callers
 * can send, replace, cut or format output without any effect.
 */
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output {
  internal class NullHtmlOutputDisplayer : IHtmlOutputDisplayer, IOutputDisplayer {
    public string LastLine { get { return ""; } }

    public void AppendText(OutputTextType type, OutputFormatSettings format,
                           string text) { }

    public void CutOffText(int count) { }

    public void ReplaceText(int offset, string text,
                            OutputFormatSettings format) { }

    /// <summary>
    /// Returns an already completed task, so callers that await a clear continue at once.
    /// </summary>
    public Task ClearAsync() { return Task.CompletedTask; }

    public void Beep() { }

    public void FormattedOutput(IHtmlFormatter formatter) { }

    public void FormattedOutput(string element, int lines, bool inline) { }

    public void Stop() { }

    public void AddSnippet(SnippetEntry snippet) { }
  }
}
