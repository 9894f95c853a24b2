/*
 * Holds one item of test detail either as a formatter or as text with format settings, set by the
 * chosen constructor, and answers HTML, plain text and line count from whichever is present.
 */
namespace MELMELIA.Runtime.Output
{
    public class TestDetailText
    {
        public readonly IHtmlFormatter HtmlFormatter;
        public readonly OutputFormatSettings OutputFormat;
        public readonly string OutputFormatText;

        public string HtmlContent
        {
            get
            {
                // The constructor swaps a null format for Empty, so this path always has settings
                // to build the span.
                if(HtmlFormatter == null)
                    return OutputFormat.CreateSpan(OutputFormatText);

                return HtmlFormatter.HtmlContent;
            }
        }

        public string PlainContent
        {
            get
            {
                if(HtmlFormatter == null)
                    return OutputFormatText;

                return HtmlFormatter.PlainContent;
            }
        }

        public int HtmlLines
        {
            get
            {
                if(HtmlFormatter != null)
                    return HtmlFormatter.HtmlLines;

                // Text without a formatter always counts as one line.
                return 1;
            }
        }

        public TestDetailText(OutputFormatSettings format, string text)
        {
            HtmlFormatter = null;
            OutputFormat = format ?? OutputFormatSettings.Empty;
            OutputFormatText = text;
        }

        public TestDetailText(IHtmlFormatter formatter)
        {
            OutputFormat = null;
            OutputFormatText = null;
            HtmlFormatter = formatter;
        }

        public override string ToString()
        {
            if(HtmlFormatter == null)
            {
                // Reference comparison with Empty drops the format suffix for text that was given
                // no format.
                if(ReferenceEquals(OutputFormat, OutputFormatSettings.Empty))
                    return OutputFormatText;

                return string.Format("{0} ({1})", OutputFormatText, OutputFormat);
            }

            return string.Format("{{Formatter: {0}}}", HtmlFormatter.GetType().Name);
        }
    }
}
