namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Puts a fixed prefix (e.g. "Debug Connection Test Message Box") before the titles of the dialogs a
    /// script shows, so the user sees which part of the application asks.
    /// </summary>
    public class TitleFormatter
    {
        /// <summary>Leaves titles as they are.</summary>
        public static readonly TitleFormatter Default = new TitleFormatter(null);

        private readonly string m_prefix;

        public TitleFormatter(string prefix)
        {
            m_prefix = prefix;
        }

        public string FormatTitle(string title)
        {
            if (string.IsNullOrEmpty(m_prefix))
                return title;
            return string.IsNullOrEmpty(title) ? m_prefix : m_prefix + " - " + title;
        }
    }
}
