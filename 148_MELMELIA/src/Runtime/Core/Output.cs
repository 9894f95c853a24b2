using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Runtime.Output
{
    /// <summary>The kinds of text a test run writes; each handler decides where each kind goes.</summary>
    public enum OutputTextType
    {
        Normal,
        Text,
        UserText,
        Error,
        Warning,
        Note,
        Message,
        Detail,
        Debug,
        DebugMessage,
        Log,
        InitialParagraph,
        ConnectionTestResults,
        RESULTSUMMARYPREVIEW,

        // Names other parts use for the values above
        LOG = Log,
    }

    /// <summary>Receives the output of a test run: plain text by kind, and formatted (HTML) reports.</summary>
    public interface IOutputHandler
    {
        void TextOutput(OutputTextType type, OutputFormatSettings format, string text);
        void FormattedOutput(IHtmlFormatter formatter);
        void Stop();
    }

    /// <summary>A report that can be shown as plain text or as HTML, with the circuit elements it names.</summary>
    public interface IHtmlFormatter
    {
        /// <summary>True if the report runs on in the text; false if it starts a paragraph.</summary>
        bool Inline { get; }
        string PlainContent { get; }
        string HtmlContent { get; }
        int HtmlLines { get; }
        IEnumerable<DeviceDescriptor> CircuitElementDevices { get; }
        IEnumerable<PinDescriptor> CircuitElementPins { get; }
        IEnumerable<NetDescriptor> CircuitElementNets { get; }
        string ExtraXml { get; }
        IEnumerable<SnippetEntry> Snippets { get; }
    }

    /// <summary>Makes the HTML lines of a snippet when it is first shown.</summary>
    public delegate IEnumerable<string> HtmlSnippetGenerator();
}
