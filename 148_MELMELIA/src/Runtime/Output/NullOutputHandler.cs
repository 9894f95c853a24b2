/*
 * Discards all output: each IOutputHandler member is an empty explicit implementation, and
 * Instance provides one shared handler.
 */
namespace MELMELIA.Runtime.Output
{
    public sealed class NullOutputHandler : IOutputHandler
    {
        #region IOutputHandler Members

        void IOutputHandler.TextOutput(OutputTextType type, OutputFormatSettings format, string text) { }
        void IOutputHandler.FormattedOutput(IHtmlFormatter formatter) { }
        void IOutputHandler.Stop() { }

        #endregion

        public static NullOutputHandler Instance = new NullOutputHandler();
    }
}
