/*
 * An in-memory IAppsCommonSettings whose Save does nothing, so every settings object keeps its
 * default-constructed values unless changed in memory, and message boxes go to a
 * NullMessageBoxManager.
 */
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.Controls.MsgBox;
using MELMELIA.AppsCommon.Settings;


namespace MELMELIA.AppsCommon
{
    public class NullAppsCommonSettings : IAppsCommonSettings
    {
        public void Save()
        {
        }

        public XJEaseSettings XJEaseSettings { get; } = new XJEaseSettings();

        public ApplicationOptionSettings Options { get; } = new ApplicationOptionSettings();

        public LayoutViewerSettings LayoutViewerSettings { get; set; } = new LayoutViewerSettings();

        public IMessageBoxManager MessageBoxes { get; } = new NullMessageBoxManager();

        public CommonEditorSettings CommonEditorSettings { get; set; } = new CommonEditorSettings();
    }
}
