/*
 * Base for handlers that only take plain text: formatted output is reduced to its plain content,
 * sent as text when inline or else as an initial paragraph, with no format.
 */
namespace MELMELIA.Runtime.Output
{
    public abstract class PlainTextOutputHandler : IOutputHandler
    {
        public abstract void TextOutput(OutputTextType type, OutputFormatSettings format, string text);

        public virtual void FormattedOutput(IHtmlFormatter formatter)
        {
            var type = formatter.Inline ? OutputTextType.Text : OutputTextType.InitialParagraph;
            TextOutput(type, null, formatter.PlainContent);
        }

        public virtual void Stop()
        {
        }
    }
}
