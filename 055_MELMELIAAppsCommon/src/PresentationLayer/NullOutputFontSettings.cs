using MELMELIA.AppsCommon.Settings;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>Default output fonts, kept only in memory (for the designer's options pages).</summary>
    internal class NullOutputFontSettings : IOutputFontSettings
    {
        public FontSettings TestOutputSettings { get; set; } = new FontSettings();

        public FontSettings LogFileViewerSettings { get; set; } = new FontSettings();
    }
}
