/*
 * Declares an output display that appends, replaces and cuts off text, clears itself
 * asynchronously, beeps and reports its last line. The HTML variant adds snippets, formatted
 * output from a formatter or from an element with a line count and inline flag, and Stop.
 */
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
	public interface IOutputDisplayer
	{
		string LastLine { get; }

		void AppendText(OutputTextType type, OutputFormatSettings format, string text);

		void ReplaceText(int offset, string text, OutputFormatSettings format);

		void CutOffText(int count);

		Task ClearAsync();

		void Beep();
	}

	public interface IHtmlOutputDisplayer : IOutputDisplayer
	{
		void AddSnippet(SnippetEntry snippet);

		void FormattedOutput(IHtmlFormatter formatter);

		void FormattedOutput(string element, int lines, bool inline);

		void Stop();
	}
}
