/*
 * Shared application settings. XJEase settings and options are read-only, layout viewer and editor
 * settings can be replaced, and Save stores them.
 */
using MELMELIA.Common;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    public interface IAppsCommonSettings
    {
        void Save();

        XJEaseSettings XJEaseSettings { get; }

        ApplicationOptionSettings Options { get; }

        LayoutViewerSettings LayoutViewerSettings { get; set; }

        CommonEditorSettings CommonEditorSettings { get; set; }
    }
}
