/*
 * Single-instance holder of application-wide settings that loads four settings objects from files
 * in the AppsCommon settings folder when constructed, and writes all four back on Save. Each file
 * handle is opened once and kept in a field, so Save writes to the same files that were read.
 * Options is autowired only after it has been loaded, so its post-wire hook passes the loaded BSDL
 * path to the library controller.
 */
using MELMELIA.DI;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    [Lifetime(Lifetime.SingleInstance)]
    [SettingsFolderId(FolderId.AppsCommon)]
    public class AppsCommonSettings : IAppsCommonSettings
    {
        public XJEaseSettings XJEaseSettings { get; }

        public ApplicationOptionSettings Options { get; }

        public LayoutViewerSettings LayoutViewerSettings { get; set; }

        public CommonEditorSettings CommonEditorSettings { get; set; } = new CommonEditorSettings();

        public AppsCommonSettings(ISettingsStoreFolder settingsFolder, IAutowirer autoWirer)
        {
            m_settingsFolder = settingsFolder;
            m_xjeaseSettingsFile = settingsFolder.OpenFile<XJEaseSettings>(SettingsFile.Xjease);
            // When Load returns null, a default instance is used, so the property is never null
            // after construction.
            XJEaseSettings = m_xjeaseSettingsFile.Load() ?? new XJEaseSettings();

            m_optionsFile = settingsFolder.OpenFile<ApplicationOptionSettings>(SettingsFile.Options);
            Options = m_optionsFile.Load() ?? new ApplicationOptionSettings();

            m_layoutViewerFile = settingsFolder.OpenFile<LayoutViewerSettings>(SettingsFile.LayoutViewer);
            LayoutViewerSettings = m_layoutViewerFile.Load() ?? new LayoutViewerSettings();

            m_editorFile = settingsFolder.OpenFile<CommonEditorSettings>(SettingsFile.EditorCommon);
            // Uses LoadSettings<T> instead of Load with a null fallback; this assignment replaces
            // the instance created by the property initializer.
            CommonEditorSettings = m_editorFile.LoadSettings<CommonEditorSettings>();

            // Must come after Options is assigned, otherwise the wired object would be a different
            // instance from the one exposed and saved.
            autoWirer.Wire(Options);
        }

        public void Save()
        {
            // Writes whatever objects the properties hold now, so a LayoutViewerSettings or
            // CommonEditorSettings replaced through its setter is the one persisted.
            m_xjeaseSettingsFile.Save(XJEaseSettings);
            m_optionsFile.Save(Options);
            m_layoutViewerFile.Save(LayoutViewerSettings);
            m_editorFile.Save(CommonEditorSettings);
        }

        private readonly ISettingsStoreFolder m_settingsFolder;
        private readonly ISettingsFile<XJEaseSettings> m_xjeaseSettingsFile;
        private readonly ISettingsFile<ApplicationOptionSettings> m_optionsFile;
        private readonly ISettingsFile<LayoutViewerSettings>      m_layoutViewerFile;
        private readonly ISettingsFile<CommonEditorSettings> m_editorFile;
    }
}
